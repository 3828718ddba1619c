namespace SyraRio.Model
{

	/// <summary>
	/// Типы changeType for PiecesBoardStateChange.
	/// </summary>
	public enum GameStateChangeTypes
	{
		/// <summary>
		/// New game is started
		/// </summary>
		NewGame,

		/// <summary>
		/// Parachute pieces on init board
		/// </summary>
		ParachutePiece,

		/// <summary>
		/// Side to move changed
		/// </summary>
		MoveOfChanged,

		/// <summary>
		/// Обновилась игра не более, чем целиком.
		/// </summary>
		AllUpdated
	}//enum GameStateChangeTypes

}
