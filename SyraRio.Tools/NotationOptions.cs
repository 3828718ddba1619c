/*
 * Holds the text used for pieces, castling, move marks, reserves and table column titles, all as
 * public fields that the constructor fills with defaults. NotationHelper's properties read and
 * write these fields directly, and getNotation picks one of them by piece type.
 */
using SyraRio.Model;

namespace SyraRio.Tools
{
    public class NotationOptions
    {
        public string King;
        public string Queen;
        public string Rook;
        public string Knight;
        public string Bishop;
        public string BishopWhite;
        public string BishopBlack;
        public string Pawn;
        public string Pawns;
        public string CastleLong;
        public string CastleShort;
        public string Attack;
        public string Check;
        public string Mate;
        public string MoveEnd;
        public string ReserveBlack;
        public string ReserveWhite;
        public string Attention;
        public string Attention2;
        public string Attention3;
        public string QuestionMark;
        public string TitleReserveBlack;
        public string TitleReserveWhite;
        public string TitleMoveBlack;
        public string TitleMoveWhite;
        public string TitleIndex;
        public string TitleComments;

        public NotationOptions()
        {
            King = "K";
            Queen = "Q";
            Rook = "R";
            Knight = "N";
            Bishop = "B";
            BishopBlack = "Bb";
            BishopWhite = "Bw";
            Pawn = "P";
            Pawns = "PP";
            CastleLong = "0-0-0";
            CastleShort = "0-0";
            Attack = "x";
            Check = "+";
            Mate = "#";
            MoveEnd = "<>";
            ReserveBlack = "Rb";
            ReserveWhite = "Rw";
            // Attention, Attention2, Attention3 and QuestionMark have no NotationHelper property,
            // so they keep these defaults unless set on the object directly.
            Attention = "!";
            Attention2="!!";
            Attention3="!!!";
            QuestionMark="?";
            TitleIndex = "N";
            TitleMoveWhite = "White";
            TitleMoveBlack = "Black";
            TitleReserveWhite = "Reserve White";
            TitleReserveBlack = "Reserve Black";
            TitleComments = "Comments";
        }

        /// <summary>
        /// Only the seven listed piece types map to a field; Bishop and Pawns are never returned
        /// here. Any other PieceType value yields the literal text None.
        /// </summary>
        public string getNotation(PieceType pt)
        {
            string ans;
            switch (pt)
            {
                case PieceType.Pawn: ans = Pawn; break;
                case PieceType.King: ans = King; break;
                case PieceType.Queen: ans = Queen; break;
                case PieceType.Rook: ans = Rook; break;
                case PieceType.Knight: ans = Knight; break;
                case PieceType.BishopBlack: ans = BishopBlack; break;
                case PieceType.BishopWhite: ans = BishopWhite; break;
                default: ans = "None"; break;
            }
            return ans;
        }
    }
}
