namespace SyraRio.Common
{
    /// <summary>
    /// Cell of a board: X is the column, Y the row, both counted from 0.
    /// </summary>
    public struct CellPoint
    {
        public int X;
        public int Y;

        public CellPoint(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static bool operator ==(CellPoint p1, CellPoint p2)
        {
            return (p1.X == p2.X) && (p1.Y == p2.Y);
        }

        public static bool operator !=(CellPoint p1, CellPoint p2)
        {
            return !(p1 == p2);
        }

        public override bool Equals(object obj)
        {
            return (obj is CellPoint) && (this == (CellPoint)obj);
        }

        public override int GetHashCode()
        {
            return X * 31 + Y;
        }

        public override string ToString()
        {
            return string.Format("({0};{1})", X, Y);
        }
    }
}
