namespace SyraRio.Model
{ 
	/// <summary>
	/// AllUpdated carries no specific change, so listeners must recheck every piece position.
	/// </summary>
	public enum BoardStateChangeTypes
	{
		/// <summary>
		/// Фигура добавлена
		/// </summary>
		PutPiece,

		/// <summary>
		/// Фигура удалена
		/// </summary>
		RemovePiece,

		/// <summary>
		/// Фигура перемещена
		/// </summary>
		MovePiece,
		
		/// <summary>
		/// Сделали удар
		/// </summary>
		ProduceAttack,

		/// <summary>
		/// Была произведена очистка доски
		/// </summary>
		ClearBoard,
		
		/// <summary>
		/// Фигура была отмечена как заморозка
		/// </summary>
		FreezePiece,
		
		/// <summary>
		/// Была сделана рокировка
		/// </summary>
		Castle,

		/// <summary>
		/// Изменения доски не определены.
		/// Следует полностью перепроверить положение фигур.
		/// Возможно переместилась вся доска.
		/// </summary>
		AllUpdated

		
	}//enum BoardStateChangeTypes
}
