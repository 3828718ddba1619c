namespace SyraRio.Common
{
    /// <summary>
    /// How a reserve control lays out its 8 by 2 cells.
    /// </summary>
    public enum ReserveOrientation
    {
        Horizontal,
        Vertical
    }
}
