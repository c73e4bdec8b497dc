/*
 * Sets up the piece-placement screen and carries the chosen placement into the next scene. Awake
 * picks single-player when Photon is not connected; otherwise it picks multiplayer and takes host
 * status from the master client. Start then shows the Host or Member panel tree and resolves the
 * player's and enemy's slot panels from it. Deploy records each occupied slot as
 * "pieceName|slotName" in persistent lists, then either advances the scene sequence or, in
 * multiplayer, locks the panel and signals readiness. The object survives scene loads and is
 * destroyed after summoning finishes, on quit, or on a disconnect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using Hashtable = ExitGames.Client.Photon.Hashtable;
public class PlayManager : Photon.PunBehaviour {

    public GameObject Host;
    public GameObject Member;
    private Transform myPanel;
    private Transform enemyPanel;

    public string sceneToLoad;
    public bool isHost;

    public enum State
    {
        singleplayer,
        multiplayer
    }

    public State gameState;

    /// <summary>
    /// Each entry joins the piece object's name and its slot's name with '|'; a child named "P" in
    /// slot "S1" gives "P|S1".
    /// </summary>
    public List<string> mySpawnPieces;
    public List<string> enemyPieces;

    public delegate void QuitPlayer();

    /// <summary>
    /// Raised by Quit before teardown, so subscribers such as ConnectionManager destroy themselves
    /// too.
    /// </summary>
    public static event QuitPlayer OnQuitPlayer;

    public static PlayManager Instance
    {
        get;
        set;
    }

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        if (!PhotonNetwork.connected)
        {
            // Without a connection, the local player always gets the Host layout.
            isHost = true;
            gameState = State.singleplayer;
        }
        else
        {
            isHost = PhotonNetwork.player.IsMasterClient;
            gameState = State.multiplayer;
        }
    }

    private void OnDestroy()
    {
        BasePlayer.OnAllSummon -= OnFinishedSummoning;
    }

    // Use this for initialization
    void Start () {
        CheckState();
        BasePlayer.OnAllSummon += OnFinishedSummoning;
        // A second instance destroys itself after CheckState has already run; its OnDestroy
        // removes the summon subscription.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    private void CheckState()
    {
        switch (gameState)
        {
            case State.singleplayer:
                SinglePlayer();
                break;
            case State.multiplayer:
                MultiPlayer();
                break;
            default:
                break;
        }
    }

    private void SinglePlayer()
    {
        setToMine(isHost);
        // Expects the panel object's second child to hold the player's slots at index 0 and the
        // enemy's slots at index 2; Member uses the same layout.
        myPanel = Host.transform.GetChild(1).GetChild(0).transform;
        enemyPanel = Host.transform.GetChild(1).GetChild(2).transform;
        Debug.Log("singleplayer");
    }

    private void MultiPlayer()
    {
        if (isHost)
        {
            Debug.Log("multiplayer");
            setToMine(true);
            myPanel = Host.transform.GetChild(1).GetChild(0).transform;
            enemyPanel = Host.transform.GetChild(1).GetChild(2).transform;
        }
        else
        {
            setToMine(false);
            myPanel = Member.transform.GetChild(1).GetChild(0).transform;
            enemyPanel = Member.transform.GetChild(1).GetChild(2).transform;
        }
        
    }

    private void setToMine(bool isHost)
    {
        Host.SetActive(isHost);
        Member.SetActive(!isHost);
    }

    public void Deploy()
    {
        if (gameState == State.singleplayer)
        {
            // In single-player both sides are placed on this screen, so both lists are filled
            // before moving on.
            GetPiecesToSpawn(enemyPieces, enemyPanel);
            GetPiecesToSpawn(mySpawnPieces, myPanel);
            if(SceneLoaderManager.Instance != null)
            {
                // Without a scene sequence, the fixed sceneToLoad is loaded directly.
                SceneLoaderManager.Instance.MoveToNextScene(true);
            }
            else
            {
                SceneManager.LoadScene(sceneToLoad, LoadSceneMode.Single);
            }
        }
        else
        {
            GetPiecesToSpawn(mySpawnPieces, myPanel);
            // Locks the player's slots and their items so the placement cannot change after it is
            // sent.
            DisableMypanel();
            Player.Instance.Ready();
        }
    }

    /// <summary>
    /// Fills the enemy list from the enemy panel on demand, for the multiplayer path where Deploy
    /// fills only the player's own list.
    /// </summary>
    public void GetEnemyPiecesToSpawn()
    {
        GetPiecesToSpawn(enemyPieces, enemyPanel);
    }

    public void Quit()
    {
        if (OnQuitPlayer != null)
        {
            OnQuitPlayer();
        }

        // Disconnects only while in a room, so single-player skips it.
        if (PhotonNetwork.room != null)
        {
            PhotonNetwork.Disconnect();
        }
        Destroy(gameObject);
        if (SceneLoaderManager.Instance != null)
            SceneLoaderManager.Instance.Reset();
    }

    private void DisableMypanel()
    {
        foreach (Transform slot in myPanel)
        {
            slot.GetComponent<Slot>().enabled = false;
            // An empty slot has no item to disable.
            if (slot.childCount > 0)
            {
                slot.GetChild(0).GetComponent<Item>().enabled = false;
            }
        }
    }

    void GetPiecesToSpawn(List<string> listToSpawn, Transform fromPanel)
    {
        foreach (Transform slot in fromPanel)
        {
            // Empty slots are skipped, so the lists hold only placed pieces, in panel child order.
            if (slot.childCount > 0)
            {
                GameObject go = slot.GetChild(0).gameObject;
                listToSpawn.Add(go.name + '|' + slot.name);
            }
        }
    }


    private void OnFinishedSummoning()
    {
        Debug.Log("finishedSumoning");
        // The object stays alive for 5 more seconds after summoning finishes before it is
        // destroyed.
        StartCoroutine("DestroyDelay");
    }

    IEnumerator DestroyDelay()
    {
        Debug.Log("DestroyDelay");
        yield return new WaitForSeconds(5f);
        Destroy(gameObject);
    }

    /// <summary>
    /// Each disconnect path destroys this object and returns to the main menu only if a scene
    /// sequence is still active.
    /// </summary>
    public override void OnDisconnectedFromPhoton()
    {
        Destroy(gameObject);
        if (!SceneLoaderManager.Instance.IsSceneListNull())
        {
            SceneLoaderManager.Instance.Reset();
        }
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        Destroy(gameObject);
        if (!SceneLoaderManager.Instance.IsSceneListNull())
        {
            SceneLoaderManager.Instance.Reset();
        }
    }

    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        Destroy(gameObject);
        if (!SceneLoaderManager.Instance.IsSceneListNull())
        {
            SceneLoaderManager.Instance.Reset();
        }
    }

}
