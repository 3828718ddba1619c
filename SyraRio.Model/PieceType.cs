/*
 * Lists the kinds of chess piece, with two separate bishop values.
 */
namespace SyraRio.Model
{
    public enum PieceType
    {
        /// <summary>
        /// None is zero, so unset PieceType fields default to it.
        /// </summary>
        None,
        Pawn,
        King,
        Queen,
        Rook,
        Knight,
        BishopWhite,
        BishopBlack
    }
}
