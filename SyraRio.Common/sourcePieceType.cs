namespace SyraRio.Common
{
    /// <summary>
    /// Where a dragged piece comes from.
    /// </summary>
    public enum sourcePieceType
    {
        /// <summary>
        /// A piece already standing on the main board.
        /// </summary>
        SPT_MainBoard,

        /// <summary>
        /// A piece from White's reserve.
        /// </summary>
        pieceTakenByWhite,

        /// <summary>
        /// A piece from Black's reserve.
        /// </summary>
        pieceTakenByBlack
    }
}
