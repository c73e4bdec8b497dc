/*
 * Drives the lobby for a two-player Photon game: the player enters a name and connects, then
 * creates a room or joins one by name or at random, and once the room holds two players the client
 * loads LoadingSceneMulti. Only one instance survives scene loads, because any later copy destroys
 * itself in Start. The panels follow the connection steps: PlayerPanel for the name, RoomPanel
 * after the lobby join and WaitingRoomPanel inside a room. The object destroys itself on flag
 * events, when a player quits, and on disconnects once the scene has changed.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerManager : Photon.PunBehaviour
{
    #region Public Variables

    /// <summary>
    /// Set by the first instance in Start; a later copy finds it non-null and destroys itself.
    /// </summary>
    public static MultiplayerManager Instance { get; set; }

    public GameObject PlayerPanel;
    public GameObject RoomPanel;
    public GameObject WaitingRoomPanel;
    public GameObject Keyboard;

    public Transform PlayerButtons;
    public Button CreateRoomButton;
    public Button LeaveRoomButton;
    public Button JoinRandomButton;

    public Text ConnectionStatusText;
    public Text PlayerNameText;

    #endregion Public Variables

    /// <summary>
    /// This client's version number. Players are separated by their client version.
    /// </summary>

    #region Private Variables

    private string gameVersion = "1.0v";

    /// <summary>
    /// change scene to mainmenu when dc happened
    /// </summary>
    private bool isChangedScene;

    private bool isConnecting;
    /// <summary>
    /// Holds the last state shown, so Update rewrites the status text only when the state changes.
    /// </summary>
    private ClientState _clientStateCache;

    /// <summary>
    /// Caps the room size and is also the player count at which a full room starts the scene load.
    /// </summary>
    private byte _maxPlayers = 2;

    #endregion Private Variables

    /// <summary>
    /// Subscribed in Awake, so even a copy that Start destroys registers briefly; OnDestroy removes
    /// the handlers.
    /// </summary>
    private void Awake()
    {
        Flag.OnFlagCaptured += OnFlagCapturedAndReachedGoal;
        Flag.OnFlagReachedGoal += OnFlagCapturedAndReachedGoal;
        InGameMenu.OnQuitPlayer += OnPlayerQuit;
        PlayManager.OnQuitPlayer += OnPlayerQuit;
    }

    private void Start()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            // With autoJoinLobby a successful connect enters the lobby and fires OnJoinedLobby;
            // automaticallySyncScene lets PhotonNetwork.LoadLevel carry the scene switch to the
            // other player.
            PhotonNetwork.autoJoinLobby = true;
            PhotonNetwork.automaticallySyncScene = true;

            Keyboard.SetActive(false);
            RoomPanel.SetActive(false);
            WaitingRoomPanel.SetActive(false);
            // Shows the saved name, or Player1 when none is stored.
            PlayerNameText.text = PlayerPrefs.GetString("PlayerName", "Player1");
            isChangedScene = false;
            Instance = this;
        }
    }

    private void OnDestroy()
    {
        Flag.OnFlagCaptured -= OnFlagCapturedAndReachedGoal;
        Flag.OnFlagReachedGoal -= OnFlagCapturedAndReachedGoal;
        InGameMenu.OnQuitPlayer -= OnPlayerQuit;
        PlayManager.OnQuitPlayer -= OnPlayerQuit;
    }

    private void Update()
    {
        if (_clientStateCache != PhotonNetwork.connectionStateDetailed)
        {
            _clientStateCache = PhotonNetwork.connectionStateDetailed;
            ConnectionStatusText.text = _clientStateCache.ToString();
        }
    }

    #region Private Methods

    private void OnFlagCapturedAndReachedGoal(bool flagTeam)
    {
        Destroy(gameObject);
    }

    private void OnPlayerQuit()
    {
        // DestroyImmediate removes the object at once rather than at the end of the frame, unlike
        // the flag handler.
        DestroyImmediate(gameObject);
    }

    #endregion Private Methods

    #region Public Methods

    public void OnInputPanelClick()
    {
        // The keyboard and the player buttons are always set to opposite states, so each click
        // swaps which one is visible.
        if (!Keyboard.activeSelf)
        {
            Keyboard.SetActive(true);
            foreach (Transform button in PlayerButtons)
                button.gameObject.SetActive(false);
        }
        else
        {
            Keyboard.SetActive(false);
            foreach (Transform button in PlayerButtons)
                button.gameObject.SetActive(true);
        }
    }

    public void Connect()
    {
        // The typed name is saved only when it differs from the stored one and is not empty.
        if (PlayerNameText.text != PlayerPrefs.GetString("PlayerName", "Player1") && (PlayerNameText.text != string.Empty))
        {
            PlayerPrefs.SetString("PlayerName", PlayerNameText.text);
        }

        // When already connected the room panel appears at once; otherwise connecting starts, and
        // OnJoinedLobby swaps the panels after the automatic lobby join.
        if (PhotonNetwork.connectedAndReady)
        {
            PlayerPanel.SetActive(false);
            RoomPanel.SetActive(true);
        }
        else
        {
            // #Critical, we must first and foremost connect to Photon Online Server.
            PhotonNetwork.ConnectUsingSettings(gameVersion);
        }
        // The network name is set on both paths, even when it is empty, because the check above
        // covers only saving.
        PhotonNetwork.playerName = PlayerNameText.text;
    }

    // Leave lobby and go back to player panel
    public void LeaveLobby()
    {
        if (PhotonNetwork.inRoom)
        {
            PhotonNetwork.LeaveRoom();
        }

        if (PhotonNetwork.insideLobby)
        {
            PhotonNetwork.LeaveLobby();
        }

        RoomPanel.SetActive(false);
        WaitingRoomPanel.SetActive(false);
        PlayerPanel.SetActive(true);
    }

    //Go back to mainmenu
    public void BackToMainMenu()
    {
        // This flag makes OnDisconnectedFromPhoton take its destroy path as well.
        isChangedScene = true;
        PhotonNetwork.Disconnect();
        Destroy(gameObject);
        SceneLoaderManager.Instance.Reset();
    }

    public void CreateRoom()
    {
        // For the default name this creates a room called Player1's Room.
        PhotonNetwork.CreateRoom(PhotonNetwork.playerName + "'s Room", new RoomOptions { MaxPlayers = _maxPlayers }, null);
    }

    public void LeaveRoom()
    {
        PhotonNetwork.LeaveRoom();
        WaitingRoomPanel.SetActive(false);
        RoomPanel.SetActive(true);
    }

    public void JoinRandom()
    {
        // When no open room with this cap exists, this fails into OnPhotonRandomJoinFailed, which
        // creates one.
        PhotonNetwork.JoinRandomRoom(null, _maxPlayers);
    }

    public void JoinRoom(RoomInfo room)
    {
        PhotonNetwork.JoinRoom(room.Name);
    }

    #endregion Public Methods

    #region Photon Methods

    public override void OnJoinedLobby()
    {
        Debug.Log("join lobby");


        //Connected to master server then move from player panel to roompanel
        PlayerPanel.SetActive(false);
        RoomPanel.SetActive(true);
    }

    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        Debug.Log("random join failed");

        //On join failed then create room using random name
        var roomOptions = new RoomOptions();
        roomOptions.MaxPlayers = _maxPlayers;
        // A null name lets the server assign the room name, unlike CreateRoom, which uses the
        // player's name.
        PhotonNetwork.CreateRoom(null, roomOptions, null);
    }

    public override void OnDisconnectedFromPhoton()
    {
        Debug.Log("disconnected");
        // A disconnect destroys this object only once isChangedScene is set; before that the
        // object stays.
        if (isChangedScene)
        {
            Destroy(gameObject);
        }
        if (!SceneLoaderManager.Instance.IsSceneListNull())
        {
            SceneLoaderManager.Instance.Reset();
        }
    }

    public override void OnJoinedRoom()
    {
        RoomPanel.SetActive(false);
        WaitingRoomPanel.SetActive(true);

        // The player who fills the room starts the load here; the player already inside does the
        // same in OnPhotonPlayerConnected.
        if (PhotonNetwork.room.PlayerCount == _maxPlayers)
        {
            isChangedScene = true;
            SceneLoaderManager.Instance.MoveToNextScene(false);
            PhotonNetwork.LoadLevel("LoadingSceneMulti");
        }
    }

    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        Debug.Log("new player connected" + newPlayer.NickName);

        if (PhotonNetwork.room.PlayerCount == _maxPlayers)
        {
            isChangedScene = true;
            SceneLoaderManager.Instance.MoveToNextScene(false);
            PhotonNetwork.LoadLevel("LoadingSceneMulti");
        }
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        // Applies the same cleanup as OnDisconnectedFromPhoton when the other player leaves.
        if (isChangedScene)
        {
            Destroy(gameObject);
        }
        if (!SceneLoaderManager.Instance.IsSceneListNull())
        {
            SceneLoaderManager.Instance.Reset();
        }
    }

    #endregion Photon Methods
}
