// Stand-in for the networking plug-in's turn manager: turns kept in room properties, moves sent as events.
using System.Linq;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public interface IPunTurnManagerCallbacks
{
    void OnTurnBegins(int turn);

    void OnTurnCompleted(int turn);

    void OnPlayerMove(PhotonPlayer player, int turn, object move);

    void OnPlayerFinished(PhotonPlayer player, int turn, object move);

    void OnTurnTimeEnds(int turn);
}

/// <summary>
/// Only these extensions exist; the library's version also offers Room.GetTurn and Room.SetTurn,
/// whose work here is done inside PunTurnManager.Turn.
/// </summary>
public static class TurnExtensions
{
    internal const string TurnKey = "Turn";
    internal const string StartKey = "TStart";
    internal const string FinishedKey = "FinishedTurn";

    public static void SetTimeStart(this Room room)
    {
        room.SetCustomProperties(new Hashtable { [StartKey] = PhotonNetwork.ServerTimestamp });
    }

    public static int GetTimeStart(this Room room) => room?.CustomProperties[StartKey] as int? ?? 0;

    public static int GetFinishedTurn(this PhotonPlayer player) => player.CustomProperties[FinishedKey] as int? ?? 0;
}

public class PunTurnManager : Photon.PunBehaviour
{
    private const byte EventMove = 1;
    private const byte EventFinalMove = 2;

    public float TurnDuration = 20f;
    public IPunTurnManagerCallbacks TurnManagerListener;

    private bool timeEnded;
    private int completedTurn;

    // Setting the turn also sets its start time.
    public int Turn
    {
        get => PhotonNetwork.room?.CustomProperties[TurnExtensions.TurnKey] as int? ?? 0;
        private set => PhotonNetwork.room.SetCustomProperties(new Hashtable
        {
            [TurnExtensions.TurnKey] = value,
            [TurnExtensions.StartKey] = PhotonNetwork.ServerTimestamp
        });
    }

    public float ElapsedTimeInTurn => (PhotonNetwork.ServerTimestamp - PhotonNetwork.room.GetTimeStart()) / 1000f;

    public float RemainingSecondsInTurn => Mathf.Max(0f, TurnDuration - ElapsedTimeInTurn);

    public bool IsOver => RemainingSecondsInTurn <= 0f;

    public bool IsFinishedByMe => Turn > 0 && PhotonNetwork.player.GetFinishedTurn() == Turn;

    public void BeginTurn()
    {
        Turn = Turn + 1;
    }

    // Every player, the sender too, hears of the move; a finished move marks the sender done with the turn,
    // after which the sender has no more moves in it.
    public void SendMove(object move, bool finished)
    {
        if (IsFinishedByMe)
        {
            Debug.LogError("SendMove refused: turn " + Turn + " is finished by this player");
            return;
        }
        if (finished)
            PhotonNetwork.player.SetCustomProperties(new Hashtable { [TurnExtensions.FinishedKey] = Turn }, null, false);
        var content = new Hashtable { ["turn"] = Turn, ["move"] = move };
        PhotonNetwork.RaiseEvent(finished ? EventFinalMove : EventMove, content, true,
            new RaiseEventOptions { Receivers = ReceiverGroup.All });
    }

    private void OnEnable()
    {
        PhotonNetwork.OnEventCall += OnEvent;
    }

    private void OnDisable()
    {
        PhotonNetwork.OnEventCall -= OnEvent;
    }

    private void Update()
    {
        if (Turn > 0 && IsOver && !timeEnded)
        {
            timeEnded = true;
            TurnManagerListener.OnTurnTimeEnds(Turn);
        }
    }

    public override void OnPhotonCustomRoomPropertiesChanged(Hashtable propertiesThatChanged)
    {
        if (propertiesThatChanged.ContainsKey(TurnExtensions.TurnKey))
        {
            timeEnded = false;
            TurnManagerListener.OnTurnBegins((int)propertiesThatChanged[TurnExtensions.TurnKey]);
        }
    }

    private void OnEvent(byte eventCode, object content, int senderId)
    {
        if (eventCode != EventMove && eventCode != EventFinalMove)
            return;
        var data = (Hashtable)content;
        var turn = (int)data["turn"];
        PhotonPlayer sender = PhotonPlayer.Find(senderId);
        if (eventCode == EventMove)
        {
            TurnManagerListener.OnPlayerMove(sender, turn, data["move"]);
            return;
        }
        TurnManagerListener.OnPlayerFinished(sender, turn, data["move"]);
        if (turn == Turn && turn != completedTurn && PhotonNetwork.players.Values.All(p => p.GetFinishedTurn() == turn))
        {
            completedTurn = turn;
            TurnManagerListener.OnTurnCompleted(turn);
        }
    }
}
