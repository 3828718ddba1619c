namespace SyraRio.Model
{
	/// <summary>
	/// состояния доски не связанные с текущим расположением фигур
	/// и не определяемые окончательно путем их анализа.
	/// </summary>
    public enum GameMainStatus
    {
		/// <summary>
		/// Нормальное состояние игры
		/// </summary>
		Normal,
        
		/// <summary>
		/// Шах - Check
		/// </summary>
        Check,

		/// <summary>
		/// Мат - Checkmate status reached - the game is over.
		/// Мат - король оказывается под ударом и нет ни одного легального способа снять удар. 
		/// </summary>
        Checkmate,
        
		/// <summary>
		/// Пат - Stalemate status reached - the game is drawn.
		/// Пат — положение, при котором игрок, ход которого, 
		/// не имеет ни одного легального хода, но его король не под шахом.
		/// </summary>
        Stalemate,

		/// <summary>
        /// Ничья согласно правилу 50 ходов 
		/// </summary>
        Draw50Move,
        
		/// <summary>
		/// Ничья из-за недостаточности (ограниченной) игровой силы. 
		/// </summary>
        DrawInsufficientMaterial,

		/// <summary>
		/// Ничья из-за троекратного (вообще говоря) повторения с одной стороны. 
		/// </summary>
        DrawRepetition
    }//GameMainStatus
}
