/*
 * Drives the multiplayer matchmaking flow on Photon. Connect selects the multiplayer scene
 * sequence, then either joins a random room or connects first. The Photon callbacks chain from the
 * master connection to a random join, room creation when that fails, and finally a level load once
 * the room holds maxPlayerPerRoom players. The object persists across scene loads and tears itself
 * down when a flag event, a quit or a disconnect ends the match, resetting SceneLoaderManager when
 * a sequence is active. Feedback is appended line by line to a UI Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConnectionManager : Photon.PunBehaviour {

    public Text feedBack;
    public Button connectButton;
    /// <summary>
    /// Set by Connect so OnConnectedToMaster joins a room only after an explicit request; each
    /// teardown path clears it.
    /// </summary>
    private bool isConnecting;

    /// <summary>
    /// Room capacity used for both joining and creating rooms, and the count that triggers the
    /// level load; with 2, the second arrival starts the match.
    /// </summary>
    public byte maxPlayerPerRoom = 2;

    /// <summary>
    /// Passed to ConnectUsingSettings; Photon only matches clients that connect with the same
    /// version string.
    /// </summary>
    private string gameVersion = "0.1v";

    


    private void Awake()
    {
        PhotonNetwork.autoJoinLobby = false;
        // Lets the master client's LoadLevel move every client in the room to the same scene.
        PhotonNetwork.automaticallySyncScene = true;
    }

    private void Start()
    {
        // Keeps this object alive through the loading and game scenes so its Photon callbacks and
        // teardown keep running.
        DontDestroyOnLoad(gameObject);
        Flag.OnFlagCaptured += OnFlagCapturedAndReachedGoal;
        Flag.OnFlagReachedGoal += OnFlagCapturedAndReachedGoal;
        InGameMenu.OnQuitPlayer += OnPlayerQuit;
        PlayManager.OnQuitPlayer += OnPlayerQuit;
    }

    private void OnDestroy()
    {
        // The events are static, so without unsubscribing they would keep calling into a destroyed
        // object.
        Flag.OnFlagCaptured -= OnFlagCapturedAndReachedGoal;
        Flag.OnFlagReachedGoal -= OnFlagCapturedAndReachedGoal;
        InGameMenu.OnQuitPlayer -= OnPlayerQuit;
        PlayManager.OnQuitPlayer -= OnPlayerQuit;
    }

    private void OnFlagCapturedAndReachedGoal(bool flagTeam)
    {
        Destroy(gameObject);
        
    }

    void OnPlayerQuit()
    {
        DestroyImmediate(gameObject);
    }

    void LogFeedback(string feeds)
    {
        feedBack.text += System.Environment.NewLine + feeds;
    }

    public void Connect()
    {
        isConnecting = true;
        // The sequence is selected before connecting, so SceneLoaderManager has an enumerator when
        // later scenes read the current scene or a teardown checks IsSceneListNull.
        SceneLoaderManager.Instance.SelectMultiPlayer();
        if (PhotonNetwork.connected)
        {
            LogFeedback("Connected to Photon Server. Now joining random room...");
            PhotonNetwork.JoinRandomRoom(null, maxPlayerPerRoom);
        }
        else
        {
            LogFeedback("Not connected to Photon Server. Now Connecting...");
            // Once the connection completes, OnConnectedToMaster continues the flow.
            PhotonNetwork.ConnectUsingSettings(gameVersion);
        }
    }
    
    public void Disconnect()
    {
        if (PhotonNetwork.inRoom)
        {
            PhotonNetwork.LeaveRoom();
        }
        PhotonNetwork.Disconnect();
    }

    public void OnClickInputPanel()
    {

    }

    public void OnEndEdit()
    {
        Debug.Log("end edit");
    }

    public void OnValueChange()
    {
        Debug.Log("value changed");
    }

    #region PunBehaviorOverride

    public override void OnConnectedToMaster()
    {
        LogFeedback("<Color=Green>OnConnectedToMaster</Color>: Now connected to Photon Server.");

        if (isConnecting)
        {
                LogFeedback("Trying to join random room...");
                PhotonNetwork.JoinRandomRoom();
        }
    }

    public override void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        Debug.Log("create room failed");
        // Reuses the master-connected path, which retries a random join while isConnecting is
        // still true.
        OnConnectedToMaster();
    }

    public override void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        // Any join failure is handled as a random-join failure, so the client creates its own room
        // instead.
        OnPhotonRandomJoinFailed(codeAndMsg);
    }

    //if the room is full the room will create a new room
    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        LogFeedback("<Color=Red>OnPhotonJoinRoomFailed</Color>: No room available, create one.");
        RoomOptions options = new RoomOptions();
        options.MaxPlayers = maxPlayerPerRoom;
        // A null name lets the server generate one; the creator then waits in the room for others.
        PhotonNetwork.CreateRoom(null, options, null);
    }

    public override void OnDisconnectedFromPhoton()
    {
        isConnecting = false;
        Destroy(gameObject);
        if (!SceneLoaderManager.Instance.IsSceneListNull())
        {
            SceneLoaderManager.Instance.Reset();
        }
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        isConnecting = false;
        Destroy(gameObject);
        if (!SceneLoaderManager.Instance.IsSceneListNull())
        {
            SceneLoaderManager.Instance.Reset();
        }
    }
    
    /// <summary>
    /// Same teardown as the disconnect callbacks: clear the flag, destroy this object, and return
    /// to the main menu through Reset when a sequence exists.
    /// </summary>
    void OnFailedToConnect(NetworkConnectionError error)
    {
        isConnecting = false;
        Destroy(gameObject);
        if(!SceneLoaderManager.Instance.IsSceneListNull())
        {
            SceneLoaderManager.Instance.Reset();
        }
    }

    public override void OnJoinedRoom()
    {
        LogFeedback("<Color=Green>OnJoinedRoom</Color>: Joined a room \n Player(s) in the room: " + PhotonNetwork.room.PlayerCount);
        // The joining client sees the full count here, while clients already in the room see it in
        // OnPhotonPlayerConnected. Only the master client issues LoadLevel; the others follow
        // through scene sync.
        if (PhotonNetwork.room.PlayerCount == maxPlayerPerRoom)
        {
            LogFeedback("Game started. Deploy");
            if (PhotonNetwork.isMasterClient)
            {
                PhotonNetwork.LoadLevel("LoadingSceneMulti");
            }
        }
    }

    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        LogFeedback("<Color=Green>OnPlayerConnected</Color>: Joined a room \n Player(s) in the room: " + PhotonNetwork.room.PlayerCount);
        if (PhotonNetwork.room.PlayerCount == maxPlayerPerRoom)
        {
            LogFeedback("Game started");
            if (PhotonNetwork.isMasterClient)
            {
                PhotonNetwork.LoadLevel("LoadingSceneMulti");
            }
        }
    }
    #endregion
}
