namespace SyraRio.Model
{
	/// <summary>
	/// Типы действий с фигурами
	/// </summary>
    public enum MoveActionTypes
    {

		/// <summary>
		/// Перемещение фигуры
		/// </summary>
		MovePiece,
		
		/// <summary>
		/// Действие со взятием.
		/// </summary>
		ProduceAttack, 
		
		/// <summary>
		/// Рокировка королем и башней.
		/// </summary>
		Castle,
		
		/// <summary>
		/// Высадка с парашютом
		/// </summary>
		ParachutePieces,
        
		/// <summary>
		/// Трансформация пешки в другую фигуру.
		/// </summary>
        PawnTransformation,

		/// <summary>
		/// Начальная раскладка фигур.
		/// </summary>
		Initializing
    }//enum MoveActionTypes
}
