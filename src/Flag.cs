/*
 * Tracks one team's flag and raises static events, each carrying a team value, when a flag is
 * captured or has held its goal row. A collision either captures the enemy flag or loses this one;
 * goal tracking listens to GameBoardManager.OnPieceMoved from Start until OnDestroy.
 */
using UnityEngine;

public class Flag : GamePieces
{
    public static event FlagEvent OnFlagCaptured;

    public static event FlagEvent OnFlagReachedGoal;

    /// <summary>
    /// 7 for white and 0 otherwise; Start overwrites any inspector value.
    /// </summary>
    public int reachGoal;

    private bool _isGoalReached;

    /// <summary>
    /// Counts piece moves while this flag stands on its goal row; it is reset to 0 when the flag
    /// moves off that row.
    /// </summary>
    private int _turnSurvived;

    private void Start()
    {
        GameBoardManager.OnPieceMoved += OnPieceMove;
        _isGoalReached = false;
        reachGoal = isWhite ? 7 : 0; // if team white then reachgoal is 7 else 0
    }

    private void OnDestroy()
    {
        GameBoardManager.OnPieceMoved -= OnPieceMove;
    }

    //this remove the enemy team
    private void OnTriggerEnter(Collider col)
    {
        Debug.Log(col.tag + "<<collider, base>>" + gameObject.name);
        Debug.Log("current turn: " + GameBoardManager.Instance.IsWhiteTurn + " this piece is" + isWhite);
        //if the collider is a flag
        if (col.tag == "Flag")
        {
            // When two flags meet, only the one whose team has the current turn acts, so the
            // capture happens once.
            if (isWhite == GameBoardManager.Instance.IsWhiteTurn)
            {
                //Base wins by mistake
                Debug.Log("this flag isWHite:" + isWhite + " current turn:" + GameBoardManager.Instance.IsWhiteTurn);

                Arbiter.RemoveObject(!isWhite, col.gameObject);
                Destroy(col.gameObject);
                OnFlagCaptured(!isWhite);
                Debug.Log(isWhite + " wins!!");
                Debug.Log(gameObject.activeSelf + " is active");
            }
        }
        else
        {
            // Any non-flag piece takes this flag: listeners hear that this team's flag is lost,
            // then the flag is removed and destroyed.
            Debug.Log("Flag lost" + isWhite);

            if (OnFlagCaptured != null)
            {
                OnFlagCaptured(isWhite);
            }
            Arbiter.RemoveObject(isWhite, gameObject);
            Destroy(gameObject);
        }
    }

    //independent for each side of the region
    public delegate void FlagEvent(bool flagTeam);

    private void OnPieceMove(GameObject pieceThatMoved)
    {
        if (name == pieceThatMoved.name)
        {
            _isGoalReached = (int)pieceThatMoved.transform.position.z == reachGoal ? true : false;
            if (!_isGoalReached)
                _turnSurvived = 0;
            Debug.Log("is goal reached: " + _isGoalReached + " team: " + isWhite);
        }

        if (_isGoalReached == true)
        {
            _turnSurvived++;
            // Trace: the flag steps onto row 7 and the counter goes from 0 to 1; the next move by
            // any piece makes it 2 and fires the event once.
            if (_turnSurvived == 2)
            {
                Debug.Log("flag reached goal: " + isWhite);
                if (OnFlagReachedGoal != null)
                    OnFlagReachedGoal(isWhite);
            }
        }
    }
}
