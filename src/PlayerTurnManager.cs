/*
 * Runs networked turns through a PunTurnManager that Start adds to this object with a 30-second
 * turn length. After marking the local player ready, it waits for the timer to run out and lets
 * the master client begin turns. Incoming moves are pipe-separated strings routed to HumanPlayer
 * or GameBoardManager. The component removes itself when the game ends or a player quits, and
 * destroys its whole GameObject when a connection is lost.
 */
using System.Collections;
using UnityEngine;

public class PlayerTurnManager : Photon.PunBehaviour, IPunTurnManagerCallbacks, ITurnManager
{
    private PunTurnManager turnManager;

    public int Turn
    {
        get { return turnManager.Turn; }
    }

    /// <summary>
    /// Taken from the HumanPlayer on the same object; it receives summons sent by the other player.
    /// </summary>
    private IRecieveSummon recieve;

    private void Start()
    {
        Flag.OnFlagCaptured += OnFlagCapturedAndReachedGoal;
        Flag.OnFlagReachedGoal += OnFlagCapturedAndReachedGoal;
        InGameMenu.OnQuitPlayer += OnPlayerQuit;

        recieve = base.GetComponent<HumanPlayer>();

        turnManager = gameObject.AddComponent<PunTurnManager>();
        turnManager.TurnManagerListener = this;
        turnManager.TurnDuration = 30f;

        LoadingExtention.SetPlayerReady(PhotonNetwork.player);
        StartCoroutine(PreGameTimer());
    }

    private void OnDestroy()
    {
        Flag.OnFlagCaptured -= OnFlagCapturedAndReachedGoal;
        Flag.OnFlagReachedGoal -= OnFlagCapturedAndReachedGoal;
        InGameMenu.OnQuitPlayer -= OnPlayerQuit;
    }

    private IEnumerator PreGameTimer()
    {
        // Waits until the turn manager reports no seconds left, then tries to start a turn; only
        // the master client actually begins it.
        yield return new WaitWhile(() => turnManager.RemainingSecondsInTurn > 0f);
        StartTurn();
    }

    //
    // STARTTURN
    //
    public void StartTurn()
    {
        if (PhotonNetwork.isMasterClient)
        {
            Debug.Log("Turn Begins");
            // BeginTurn advances the turn number shared through the room, so running it on the
            // master alone keeps both clients on one count.
            turnManager.BeginTurn();
        }
    }

    #region Private methods

    private void OnFlagCapturedAndReachedGoal(bool flagTeam)
    {
        Debug.Log("PlayerTurn Destroy");
        // Removes only this component and the turn manager and leaves the GameObject in place;
        // OnPlayerQuit does the same immediately.
        Destroy(GetComponent<PlayerTurnManager>());
        Destroy(turnManager);
    }

    private void OnPlayerQuit()
    {
        Debug.Log("Player quits");
        DestroyImmediate(GetComponent<PlayerTurnManager>());
        DestroyImmediate(turnManager);
    }

    #endregion Private methods

    #region IPunTurnManagerCallbacks

    public void OnTurnBegins(int turn)
    {
        Debug.Log("GameStarted");
    }

    public void OnTurnCompleted(int turn)
    {
        Debug.Log("turn finished " + turn);
        Debug.Log("getTurn" + PhotonNetwork.player.GetFinishedTurn());

        if (turnManager.Turn > 0)
            StartTurn();
    }

    public void OnPlayerMove(PhotonPlayer player, int turn, object move)
    {
        Debug.Log(player.IsLocal + " , " + turn + " " + player);
        // For example, Select|3|4 selects the piece at 3, 4, and Summon|1|2|5 passes 1, 2 and 5 to
        // RecieveSummon; int.Parse throws on a malformed field.
        var data = move.ToString().Split('|');
        switch (data[0])
        {
            case "Summon":
                // Summons from the local player are skipped; only the other player's reach
                // RecieveSummon.
                if (!player.IsLocal)
                    recieve.RecieveSummon(int.Parse(data[1]), int.Parse(data[2]), int.Parse(data[3]));
                break;

            case "Select":
                // Selections run on every client, the sender's own included, along with whether
                // the sender is the master client.
                GameBoardManager.Instance.SelectPiece(int.Parse(data[1]), int.Parse(data[2]), player.IsMasterClient);
                break;
        }
    }

    public void OnPlayerFinished(PhotonPlayer player, int turn, object move)
    {
        Debug.Log(player.IsLocal + " , " + turn + " " + player);
        var data = move.ToString().Split('|');
        // A finished move has two fields, so 3|5 calls MovePiece with 3 and 5.
        GameBoardManager.Instance.MovePiece(int.Parse(data[0]), int.Parse(data[1]), player.IsMasterClient);

        if (turnManager.Turn > 0)
            StartTurn();
    }

    public void OnTurnTimeEnds(int turn)
    {
        Debug.Log("timeout");
    }

    #endregion IPunTurnManagerCallbacks

    #region ITurnManager

    public void SendTurnSelect(string select)
    {
        // Passing false keeps the turn open for selections and summons, while SendTurnMove passes
        // true to finish the turn and trigger OnPlayerFinished.
        turnManager.SendMove(select, false);
    }

    public void SendTurnMove(string move)
    {
        turnManager.SendMove(move, true);
    }

    public void SendSummon(string summoning)
    {
        turnManager.SendMove(summoning, false);
    }

    #endregion ITurnManager

    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        Debug.Log(otherPlayer.NickName + "+ got disconnected");
        // All three connection-loss handlers leave any room, reset the scene loader when it holds
        // a list and destroy the whole GameObject.
        if (PhotonNetwork.room != null)
        {
            PhotonNetwork.LeaveRoom();
        }
        if (!SceneLoaderManager.Instance.IsSceneListNull())
        {
            SceneLoaderManager.Instance.Reset();
        }
        Destroy(gameObject);
    }

    public override void OnDisconnectedFromPhoton()
    {
        Debug.Log("You are this connected from master server");
        if (PhotonNetwork.room != null)
        {
            PhotonNetwork.LeaveRoom();
        }
        if (!SceneLoaderManager.Instance.IsSceneListNull())
        {
            SceneLoaderManager.Instance.Reset();
        }
        Destroy(gameObject);
    }

    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        Debug.Log("you cannot established connection to server");
        if (PhotonNetwork.room != null)
        {
            PhotonNetwork.LeaveRoom();
        }
        if (!SceneLoaderManager.Instance.IsSceneListNull())
        {
            SceneLoaderManager.Instance.Reset();
        }
        Destroy(gameObject);
    }
}
