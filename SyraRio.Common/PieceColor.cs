namespace SyraRio.Common
{
    /// <summary>
    /// Colour of a piece, of a side and of a board cell.
    /// </summary>
    public enum PieceColor
    {
        White,
        Black
    }
}
