/*
 * Base class for a board piece that keeps its grid coordinates. It builds three masks over the 9
 * by 8 board from GameBoardManager's grid, each looking only at the four orthogonal neighbours.
 * PossibleMoves marks neighbours that are empty or hold an opposing piece, AttackMoves only
 * opposing ones, and EscapeMoves only empty ones. All three read neighbours relative to CurrentX
 * and CurrentY, so SetPosition must stay in step with the grid.
 */
using UnityEngine;

public abstract class GamePieces : MonoBehaviour
{

    public bool isWhite;

    public int CurrentX { set; get; }
    public int CurrentY { set; get; }

    /// <summary>
    /// Scratch reference reused for each neighbour lookup; after a call it holds the last cell
    /// checked.
    /// </summary>
    GamePieces _gamePiece;

    public void SetPosition(int x, int y)
    {
        CurrentX = x;
        CurrentY = y;
    }

    public bool[,] PossibleMoves()
    {
        // A fresh array each call, sized like ArmyPieces so callers index it with the same
        // coordinates; cells not set stay false.
        bool[,] possibleToMove = new bool[9, 8];

        // The bounds checks keep indexes within 0-8 for x and 0-7 for y. A piece at (8, 0) checks
        // only (8, 1) and (7, 0).
        if(CurrentY<7)
        {
            _gamePiece = GameBoardManager.Instance.ArmyPieces[CurrentX, CurrentY + 1];
            // An empty neighbour and one with a different isWhite both count, so this mask
            // includes captures.
            if(_gamePiece ==null ||_gamePiece.isWhite != isWhite)
            {
                possibleToMove[CurrentX, CurrentY + 1] = true ;
            }
        }
        if(CurrentY>0)
        {
            _gamePiece = GameBoardManager.Instance.ArmyPieces[CurrentX, CurrentY - 1];
            if (_gamePiece == null || _gamePiece.isWhite != isWhite)
            {
                possibleToMove[CurrentX, CurrentY - 1] = true;
            }
        }
        if(CurrentX<8)
        {
            _gamePiece = GameBoardManager.Instance.ArmyPieces[CurrentX +1, CurrentY];
            if (_gamePiece == null ||_gamePiece.isWhite != isWhite)
            {
                possibleToMove[CurrentX + 1, CurrentY] = true;
            }
        }
        if(CurrentX>0)
        {
            _gamePiece = GameBoardManager.Instance.ArmyPieces[CurrentX - 1, CurrentY];
            if (_gamePiece == null ||_gamePiece.isWhite != isWhite)
            {
                possibleToMove[CurrentX - 1, CurrentY] = true;
            }
        }
        return possibleToMove;
    }

    public bool[,] AttackMoves()
    {
        bool[,] possibleToMove = new bool[9, 8];

        if (CurrentY < 7)
        {
            _gamePiece = GameBoardManager.Instance.ArmyPieces[CurrentX, CurrentY + 1];
            // Needs an occupant of the other team, so empty cells are left out.
            if (_gamePiece != null && _gamePiece.isWhite != isWhite)
            {
                possibleToMove[CurrentX, CurrentY + 1] = true;
            }
        }
        if (CurrentY > 0)
        {
            _gamePiece = GameBoardManager.Instance.ArmyPieces[CurrentX, CurrentY - 1];
            if (_gamePiece != null && _gamePiece.isWhite != isWhite)
            {
                possibleToMove[CurrentX, CurrentY - 1] = true;
            }
        }
        if (CurrentX < 8)
        {
            _gamePiece = GameBoardManager.Instance.ArmyPieces[CurrentX + 1, CurrentY];
            if (_gamePiece != null && _gamePiece.isWhite != isWhite)
            {
                possibleToMove[CurrentX + 1, CurrentY] = true;
            }
        }
        if (CurrentX > 0)
        {
            _gamePiece = GameBoardManager.Instance.ArmyPieces[CurrentX - 1, CurrentY];
            if (_gamePiece != null && _gamePiece.isWhite != isWhite)
            {
                possibleToMove[CurrentX - 1, CurrentY] = true;
            }
        }
        return possibleToMove;
    }

    public bool[,] EscapeMoves()
    {
        bool[,] possibleToMove = new bool[9, 8];

        if (CurrentY < 7)
        {
            _gamePiece = GameBoardManager.Instance.ArmyPieces[CurrentX, CurrentY + 1];
            // Any occupant blocks the cell, whatever its team.
            if (_gamePiece == null)
            {
                possibleToMove[CurrentX, CurrentY + 1] = true;
            }
        }
        if (CurrentY > 0)
        {
            _gamePiece = GameBoardManager.Instance.ArmyPieces[CurrentX, CurrentY - 1];
            if (_gamePiece == null)
            {
                possibleToMove[CurrentX, CurrentY - 1] = true;
            }
        }
        if (CurrentX < 8)
        {
            _gamePiece = GameBoardManager.Instance.ArmyPieces[CurrentX + 1, CurrentY];
            if (_gamePiece == null)
            {
                possibleToMove[CurrentX + 1, CurrentY] = true;
            }
        }
        if (CurrentX > 0)
        {
            _gamePiece = GameBoardManager.Instance.ArmyPieces[CurrentX - 1, CurrentY];
            if (_gamePiece == null)
            {
                possibleToMove[CurrentX - 1, CurrentY] = true;
            }
        }
        return possibleToMove;
    }
}
