/*
 * Connects to Photon and joins or creates a room of up to maxPlayerPerRoom players, reporting each
 * step in a feedback Text. It also attaches a PunTurnManager that reports turn events back to this
 * object. The connect button is hidden while a connection is under way and shown again on
 * disconnect. The turn callbacks are empty, so turns are tracked by the manager but have no effect
 * here.
 */
using UnityEngine;
using UnityEngine.UI;

public class Executor : Photon.PunBehaviour, IPunTurnManagerCallbacks {

    private PunTurnManager turnManager;

    public Text feedBack;
    public Button connectButton;
    private bool isConnecting;

    public byte maxPlayerPerRoom = 2;

    private string gameVersion = "0.1v";




    
	
	void Awake () {
        // Clears any placeholder text so the log starts with the first appended line.
        feedBack.text = string.Empty;
        PhotonNetwork.autoJoinLobby = false;
        PhotonNetwork.automaticallySyncScene = true;
	}

    private void Start()
    {
        // The turn manager is added at runtime and pointed at this object, which implements
        // IPunTurnManagerCallbacks.
        turnManager = gameObject.AddComponent<PunTurnManager>();
        turnManager.TurnManagerListener = this;
        // Turn length in seconds; OnTurnTimeEnds is the callback raised when it runs out.
        turnManager.TurnDuration = 5;
    }


    

    public void Connect()
    {
        isConnecting = true;
        if (PhotonNetwork.connected)
        {
            LogFeedback("Connected to Photon Server. Now joining random room...");
            PhotonNetwork.JoinRandomRoom(null, maxPlayerPerRoom);
        }
        else
        {
            LogFeedback("Not connected to Photon Server. Now Connecting...");
            PhotonNetwork.ConnectUsingSettings(gameVersion);
        }
        // Hidden after either branch to prevent repeat connects; OnDisconnectedFromPhoton shows it
        // again.
        connectButton.gameObject.SetActive(false);
    }

    void LogFeedback(string feeds)
    {
        feedBack.text += System.Environment.NewLine + feeds;
    }



    #region PunBehaviorOverride

    public override void OnConnectedToMaster()
    {
        LogFeedback("<Color=Green>OnConnectedToMaster</Color>: Now connected to Photon Server.");

        // Joins only when Connect started this connection.
        if (isConnecting)
        {
            LogFeedback("Trying to join random room...");
            PhotonNetwork.JoinRandomRoom();
        }
    }

    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        LogFeedback("<Color=Red>OnPhotonJoinRoomFailed</Color>: No room available, create one.");
        RoomOptions options = new RoomOptions();
        options.MaxPlayers = maxPlayerPerRoom;
        // Runs when no open room exists; the creator waits in the new room for the next player.
        PhotonNetwork.CreateRoom(null, options, null);
    }

    public override void OnDisconnectedFromPhoton()
    {
        LogFeedback("<Color=Red>OnDisconnectedFromPhoton</Color>: Disconnected from Photon");
        isConnecting = false;
        connectButton.gameObject.SetActive(true);
    }

    public override void OnJoinedRoom()
    {
        LogFeedback("<Color=Green>OnJoinedRoom</Color>: Joined a room \n Player(s) in the room: " + PhotonNetwork.room.PlayerCount);
    }

    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        LogFeedback("<Color=Green>OnJoinedRoom</Color>: Joined a room \n Player(s) in the room: " + PhotonNetwork.room.PlayerCount);
    }
    #endregion





    #region Turn

    public void OnTurnBegins(int turn)
    {
    }

    public void OnTurnCompleted(int turn)
    {
    }

    public void OnPlayerMove(PhotonPlayer player, int turn, object move)
    {
    }

    public void OnPlayerFinished(PhotonPlayer player, int turn, object move)
    {
    }

    public void OnTurnTimeEnds(int turn)
    {
    }

    #endregion
}
