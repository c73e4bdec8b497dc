/*
 * Keeps the 9 by 8 grid of pieces and runs the turn cycle. Selecting a piece of the side to move
 * computes and highlights its moves. A move to an allowed cell starts a coroutine that walks the
 * piece to the tile center, then updates the grid, flips the turn and raises events. The selected
 * piece, allowed-move array and turn flag carry state from SelectPiece into MovePiece.
 * StopCoroutine interrupts a walk, and ChangeTurn flips the turn only when nothing is moving.
 */
using UnityEngine;
using System.Collections;

public class GameBoardManager : MonoBehaviour
{
    //Board manager singleton instance
    public static GameBoardManager Instance { set; get; }
    /// <summary>
    /// Animator of the walking piece, set inside MoveCoroutine and reused by StopCoroutine to
    /// return the piece to IDLE.
    /// </summary>
    private Animator Anim;
    private const float TILE_SIZE = 1.0f;
    private const float TILE_OFFSET = 0.5f;
    
    private bool _isWhiteTurn;
    /// <summary>
    /// Indexed [x, y] with x from 0 to 8 and y from 0 to 7, the same bounds GamePieces and
    /// BoardHighlight use.
    /// </summary>
    public GamePieces[,] ArmyPieces { set; get; }
    private GamePieces _selectedPiece;
    public bool[,] AllowedMoves { set; get; }

    public Coroutine moveCoroutine;
    private bool _isMoving;

    #region Events
    //Events
    public delegate void TurnChanged(bool currentTurn);
    public delegate void PieceOnMove(GameObject pieceThatMove);
    public delegate void PieceOnSelect(string selectedPieceTag, bool selectedPieceTeam);
    public delegate void PieceOnDeselect();
    public static event TurnChanged OnTurnChanged;
   public static event PieceOnMove OnMovePiece;
    public static event PieceOnMove OnPieceMoved;
    public static event PieceOnSelect OnSelectPiece;
    public static event PieceOnDeselect OnDeselectPiece;
    #endregion
    #region Properties

    public bool IsWhiteTurn
    {
        get { return Instance._isWhiteTurn; }
    }

    public GamePieces SelectedPiece
    {
        get { return _selectedPiece; }
    }

    public bool IsMoving
    {
        get { return _isMoving; }
    }
    #endregion
    private void Awake()
    {
        ArmyPieces = new GamePieces[9, 8];
        _isWhiteTurn = true;
        BasePlayer.parent=this.transform;
    }
    void Start()
    {
        Debug.Log(_isWhiteTurn);
        Instance = this;
        _isMoving = false;
    }

    public void SelectPiece(int x, int y, bool isTeamWhite)
    {
        
        if (ArmyPieces[x, y] == null)
        {
            Debug.Log("null");
            DeselectPiece();
            return;
        }

        // Selection needs the caller's team to be the side to move and the piece to belong to that
        // team; otherwise the previous selection is left as it was.
        if (isTeamWhite == _isWhiteTurn && ArmyPieces[x,y].isWhite==isTeamWhite)
        {
            DeselectPiece();
            Debug.Log("selected "+ isTeamWhite);
            _selectedPiece = ArmyPieces[x, y];
            if (OnSelectPiece != null)
                OnSelectPiece(_selectedPiece.gameObject.tag, _selectedPiece.isWhite);
            Debug.Log(_selectedPiece.gameObject.name + " " + _selectedPiece.isWhite);

            AllowedMoves = ArmyPieces[x, y].PossibleMoves();
            BoardHighlight.Instance.HighlightAllowedMoves(AllowedMoves);
        }
    }
    private void PieceRotation(Vector3 centerPos)
    {
        _selectedPiece.transform.LookAt(centerPos);
        // LookAt can tilt the piece toward the target's height; keeping only the yaw leaves it
        // upright.
        _selectedPiece.transform.rotation = Quaternion.Euler(new Vector3(0, _selectedPiece.transform.eulerAngles.y, 0));
    }
    private void DeselectPiece()
    {
        _selectedPiece = null;
        BoardHighlight.Instance.HideAllHighlights();
        if (OnDeselectPiece != null)
            OnDeselectPiece();
        AllowedMoves = null;
    }

    public void MovePiece(int x, int y,bool isTeamWhite)
    {
        // A move needs an allowed cell and a selected piece of the caller's team. Clearing
        // AllowedMoves right after starting the walk blocks a second move during it. Any other
        // click on an occupied cell is tried as a new selection.
        if(AllowedMoves!=null && AllowedMoves[x,y] && _selectedPiece.isWhite == isTeamWhite)
        {
            Debug.Log("moved");
            PieceRotation(GetTileCenter(x, y));
            Instance.moveCoroutine=StartCoroutine(MoveCoroutine(x, y));
            AllowedMoves = null;
        }
        else
        {
            if (ArmyPieces[x, y])
                SelectPiece(x, y, isTeamWhite);
        }
    }
    private IEnumerator MoveCoroutine(int x, int y)
    {
        _isMoving = true;
        if (OnMovePiece != null)
        {
            OnMovePiece(_selectedPiece.gameObject);
        }

            // Moves at 1.05 units per second; MoveTowards lands exactly on the target, so the loop
            // ends.
            while (_selectedPiece.transform.position != GetTileCenter(x, y))
        {
            _selectedPiece.transform.position = Vector3.MoveTowards(_selectedPiece.transform.position, GetTileCenter(x, y), 1.05f * Time.deltaTime);
            Anim= _selectedPiece.gameObject.GetComponent<Animator>();
            Anim.Play("WALK");
            yield return null;
        }
        Debug.Log("Destination Reached!");
        Anim.Play("IDLE");
        _isMoving = false;
        if (OnPieceMoved != null)
        {
            OnPieceMoved(_selectedPiece.gameObject);
        }
        // The grid changes only after the walk finishes. The old cell is cleared using the piece's
        // stored coordinates before the piece is stored at the new cell and given its new
        // coordinates.
        ArmyPieces[_selectedPiece.CurrentX, _selectedPiece.CurrentY] = null;
        ArmyPieces[x, y] = _selectedPiece;
        ArmyPieces[x, y].SetPosition(x, y);
        Instance._isWhiteTurn = !_isWhiteTurn;

        if (OnTurnChanged != null)
            OnTurnChanged(Instance._isWhiteTurn);
        Debug.Log("GameBoard: " + _isWhiteTurn);
        BoardHighlight.Instance.HideAllHighlights();
        _selectedPiece = null;

    }


    public void StopCoroutine()
    {

        Debug.Log("StopCoroutine()");
        StopCoroutine(moveCoroutine);
        Anim.Play("IDLE");
        _isMoving = false;
        BoardHighlight.Instance.HideAllHighlights();
        Debug.Log("current turn before: " + _isWhiteTurn);

        // With a piece still selected, the interrupted move still flips the turn and raises
        // OnTurnChanged, like a finished move.
        if (_selectedPiece)
        {
            _isWhiteTurn = !IsWhiteTurn;
            if (OnTurnChanged != null)
                OnTurnChanged(Instance._isWhiteTurn);
        }

        Debug.Log("current turn after: " + _isWhiteTurn);
        _selectedPiece = null;
    }

    public void ChangeTurn()
    {
        if (!_isMoving)
        {
            _isWhiteTurn = !_isWhiteTurn;
            DeselectPiece();
            Debug.Log("now turn is: " + _isWhiteTurn);
        }
    }

    public Vector3 GetTileCenter(int x,int y)
    {
        Vector3 origin = Vector3.zero;
        // Tile x maps to world x plus 0.5 and tile y to world z, so (3, 4) gives (3.5, 0.5, 4.5).
        origin.x += (TILE_SIZE * x) + TILE_OFFSET;
        origin.z += (TILE_SIZE * y) + TILE_OFFSET;
        origin.y = 0.5f;
        return origin;
    }
}
