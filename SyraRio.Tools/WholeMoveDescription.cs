/*
 * Holds one numbered row of a move record: white's and black's move text and each side's reserve
 * text. The five-argument constructor fills both halves, while the three-argument one fills only
 * white's and marks the row half filled; black's move and the reserves can be set later from
 * inside the assembly.
 */
using System;

namespace SyraRio.Tools
{
  public class WholeMoveDescription
  {
    string whiteMove;
    string blackMove;
    string whiteReserve;
    string blackReserve;
    int index;

    bool isHalfFilled;

    public string Index
    {
      get
      {
        // An index of 0 is shown as an empty string instead of "0".
        if (index != 0)
          return index.ToString();
        else
          return "";
      }
    }

    public bool IsHalfFilled
    {
      get
      {
        return isHalfFilled;
      }
    }

    public string WhiteMove
    {
      get
      {
        return whiteMove;
      }
    }

    public string BlackMove
    {
      get
      {
        return blackMove;
      }
      internal set { blackMove = value; }
    }

    public string WhiteReserve
    {
      get
      {
        return whiteReserve;
      }
      internal set { whiteReserve = value; }
    }

    public string BlackReserve
    {
      get
      {
        return blackReserve;
      }
      internal set { blackReserve = value; }
    }

    public WholeMoveDescription(int index, string whiteMove, string whiteReserve, string blackMove, string blackReserve)
    {
      this.index = index;
      this.whiteMove = whiteMove;
      this.blackMove = blackMove;
      this.blackReserve = blackReserve;
      this.whiteReserve = whiteReserve;
      isHalfFilled = false;
    }

    /// <summary>
    /// blackMove and blackReserve stay null here until they are assigned through their setters.
    /// </summary>
    public WholeMoveDescription(int index, string whiteMove, string whiteReserve)
    {
      this.index = index;
      this.whiteMove = whiteMove;
      this.whiteReserve = whiteReserve;
      isHalfFilled = true;
    }

    /// <summary>
    /// Only white's move is returned.
    /// </summary>
    public override string ToString()
    {
      return whiteMove;
    }
  }
}
