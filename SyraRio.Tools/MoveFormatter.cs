/*
 * Turns game move actions and reserve contents into short text, using symbols from NotationOptions
 * and a board height for the rank numbers. FormatAction switches on an action's type, casts it to
 * the matching action class and joins piece symbols with cell names. FormatReserveStay tallies a
 * reserve's pieces by kind and lists them. Both share formatPieceName and formatCellPoint, so the
 * vertical size passed to the constructor must match the board for ranks to come out right.
 */
using System.Collections.Generic;
using System.Linq;

namespace SyraRio.Tools
{
  using SyraRio.Common;
  using SyraRio.Model;
  using SyraRio.Model.Pieces;



  public class MoveFormatter
  {
    NotationOptions notationOptions;
    int verticalSize;
    public MoveFormatter(NotationOptions notationOptions, int verticalSize)
    {
      this.notationOptions = notationOptions;
      this.verticalSize = verticalSize;
    }

    private string formatPieceName(PieceType pt)
    {
      return formatPieceName(pt, false);
    }

    /// <summary>
    /// Without the colour flag both bishop kinds collapse to the single Bishop symbol; with it, or
    /// for any other kind, NotationOptions supplies the kind's own notation.
    /// </summary>
    private string formatPieceName(PieceType pt, bool withBishopColor)
    {
      if (!withBishopColor && (pt == PieceType.BishopWhite || pt == PieceType.BishopBlack))
        return notationOptions.Bishop;
      return notationOptions.getNotation(pt);
    }

    /// <summary>
    /// Y counts down from the top row, so the rank is verticalSize minus Y: with verticalSize 8, Y
    /// 0 gives "8" and Y 7 gives "1". X picks a letter from a to h, so it must lie in 0..7.
    /// </summary>
    private string formatCellPoint(CellPoint cp)
    {
      string strVertical = string.Format("{0}", verticalSize - cp.Y);
      return new char[] { 'a', 'b', 'c', 'd', 'e', 'f', 'g', 'h' }[cp.X] + strVertical;
    }

    internal string FormatAction(MoveAction moveAction)
    {
      // Returned unchanged for any action type the switch does not handle.
      string description = "None";
      switch (moveAction.ActionType)
      {
        case MoveActionTypes.MovePiece:
          ActionMovePiece amp = (ActionMovePiece)moveAction;
          // The piece symbol is followed by the two cells joined by "-", such as a symbol then
          // "e2-e4".
          description = string.Format("{0}{1}-{2}", formatPieceName(amp.PieceType), formatCellPoint(amp.From), formatCellPoint(amp.To));
          break;
        case MoveActionTypes.ParachutePieces:
          ActionParachutePieces apb = (ActionParachutePieces)moveAction;
          List<string> list = new List<string>();

          // Pieces other than pawns are listed first, each showing its bishop colour where it has
          // one; pawns are then grouped into one entry.
          foreach (ParachutedPiece pp in apb)
            if (pp.PieceType != PieceType.Pawn)
              list.Add(string.Format("{0}{1}", formatPieceName(pp.PieceType, true), formatCellPoint(pp.PointTo)));

          List<string> pawnList = new List<string>();
          foreach (ParachutedPiece pp in apb)
            if (pp.PieceType == PieceType.Pawn)
              pawnList.Add(formatCellPoint(pp.PointTo));

          // One pawn uses the singular Pawn symbol; two or more use Pawns followed by their
          // comma-joined cells; no pawns adds nothing.
          if (pawnList.Count == 1)
          {
            list.Add(string.Format("{0}{1}", notationOptions.Pawn, pawnList[0]));
          }
          else if (pawnList.Count != 0)
          {
            list.Add(string.Format("{0}{1}", notationOptions.Pawns, string.Join(", ", pawnList.ToArray())));
          }

          description = string.Join(", ", list.ToArray());
          break;
        case MoveActionTypes.ProduceAttack:
          ActionProduceAttack apa = (ActionProduceAttack)moveAction;
          // Index 3 sits between the two cells, so the Attack symbol takes the place of the "-"
          // used for a plain move.
          description = string.Format("{0}{1}{3}{2}", formatPieceName(apa.PieceType), formatCellPoint(apa.From), formatCellPoint(apa.To), notationOptions.Attack);
          break;
        case MoveActionTypes.Castle:
          ActionCastle ac = (ActionCastle)moveAction;
          if (ac.IsLong)
            description = notationOptions.CastleLong;
          else
            description = notationOptions.CastleShort;
          break;
        // The pawn's move is followed by the piece it becomes, as in "Ph7-h8Q", or "Ph7xg8Q" when
        // the pawn captures.
        case MoveActionTypes.PawnTransformation:
          ActionPawnTransformation apt = (ActionPawnTransformation)moveAction;
          description = string.Format("{0}{1}{4}{2}{3}", notationOptions.Pawn, formatCellPoint(apt.From), formatCellPoint(apt.To), formatPieceName(apt.ResultPieceType),
            apt.CapturedPiece == PieceType.None ? "-" : notationOptions.Attack);
          break;
        case MoveActionTypes.Initializing:
          description = "sInitializing";
          break;
      }
      return description;
    }

    internal string FormatReserveStay(Reserve reserve)
    {
      string description;

      // An empty reserve is written as "-".
      if (reserve.aPieces.Count != 0)
      {
        List<string> list = new List<string>();

        int pawnCount = 0, rookCount = 0, knightCount = 0;
        bool hasKing = false, hasQueen = false;
        List<Bishop> blist = new List<Bishop>();
        // Pawns, rooks and knights are counted, a king or queen is only noted as present, and
        // bishops are kept so their count can be checked.
        foreach (Piece p in reserve.aPieces)
        {
          switch (p.pieceType)
          {
            case PieceType.BishopWhite: case PieceType.BishopBlack:
              blist.Add((Bishop)p);
              break;
            case PieceType.Pawn:
              pawnCount++;
              break;
            case PieceType.Rook:
              rookCount++;
              break;
            case PieceType.Knight: knightCount++;
              break;
            case PieceType.King:
              hasKing = true;
              break;
            case PieceType.Queen:
              hasQueen = true;
              break;
          }
        }

        if (hasKing)
        {
          list.Add(notationOptions.King);
        }
        if (hasQueen)
        {
          list.Add(notationOptions.Queen);
        }

        // Rooks and knights are written only for counts of one or two: one gives the bare symbol,
        // two gives "2" plus the symbol, and any other count adds nothing.
        if (rookCount == 1)
          list.Add(notationOptions.Rook);
        else
          if (rookCount == 2)
            list.Add(rookCount.ToString() + notationOptions.Rook);
        if (knightCount == 1)
          list.Add(notationOptions.Knight);
        else
          if (knightCount == 2)
            list.Add(knightCount.ToString() + notationOptions.Knight);

        // Two bishops give "2" plus the Bishop symbol; any other nonzero count writes the first
        // bishop through formatPieceName without the colour flag, which yields the plain Bishop
        // symbol.
        if (blist.Count != 0)
        {
          if (blist.Count == 2)
            list.Add(blist.Count.ToString() + notationOptions.Bishop);
          else
          {
            list.Add(formatPieceName(blist[0].pieceType));
          }
        }

        // Pawns always carry their count, even when there is one, as in "1" plus the Pawn symbol.
        if (pawnCount != 0)
          list.Add(pawnCount.ToString() + notationOptions.Pawn);

        // Entries come out in the order king, queen, rooks, knights, bishops, pawns.
        description = string.Join(", ", list.ToArray());
      }
      else
        description = "-";

      return description;
    }

  }
}
