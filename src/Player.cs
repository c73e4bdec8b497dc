/*
 * Runs the piece-placement phase, where the local player picks an item of its own side and drops
 * it into an empty slot of that side. In a Photon room, a PunTurnManager with a 180-second turn
 * sends each placement as a "previous-new" move string. Remote moves raise OnPlayerSet so other
 * components can mirror them, and when the turn completes the enemy pieces are fetched and the
 * next scene loads. Offline, a local 60-second countdown triggers PlayManager.Deploy instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : Photon.PunBehaviour,IPunTurnManagerCallbacks
{
    public GameObject myItem;
    private bool _isHostPlayer;
    public static Player Instance { internal set; get; }
    public delegate void SetItemParent(string previousItemParent, string newItemParent);
    public static event SetItemParent OnSetItemParent;
    public static event SetItemParent OnPlayerSet;
    private string _previousParent;
    private string _newParent;

    private Color mycolor;
    private Color prevcolor;

    PunTurnManager turnManager;

    public TextMesh feedtext;
    private int lastExcutionTime;
    public float ElapsedTimeInTurn => (System.Environment.TickCount - lastExcutionTime) / 1000f;
    /// <summary>
    /// Counts down 60 seconds from the last StopTime, clamped at zero, so 12.3 seconds elapsed
    /// gives 47.7.
    /// </summary>
    public float RemainingSecondsInTurn => Mathf.Max(0f,60 - ElapsedTimeInTurn);
    public bool IsOver => RemainingSecondsInTurn <=0f;
    public bool routineLife;
    public void StopTime()
    {
        lastExcutionTime = System.Environment.TickCount;
    }
    IEnumerator multiUpdate()
    {
        while(routineLife)
        {
            // Online, the label shows the turn manager's countdown rather than the local one.
            feedtext.text = turnManager.RemainingSecondsInTurn.ToString("F1");
            yield return null;
        }
    }
    IEnumerator singleUpdate()
    {
        while (routineLife)
        {
            feedtext.text = RemainingSecondsInTurn.ToString("F1");
            // At zero, StopTime restarts the countdown before Deploy, so Deploy repeats every 60
            // seconds while routineLife stays true.
            if (IsOver)
            {
                StopTime();
                PlayManager.Instance.Deploy();
            }
            yield return null;
        }
    }
    private void Start()
    {
        
        Instance = this;
        _isHostPlayer = PlayManager.Instance.isHost;
        myItem = null;
        routineLife = true;
        if (PhotonNetwork.inRoom)
        {
            turnManager = this.gameObject.AddComponent<PunTurnManager>();
            turnManager.TurnManagerListener = this;
            turnManager.TurnDuration = 180f;
            StartGame();
            StartCoroutine("multiUpdate");
        }
        else
        {
            StopTime();
            StartCoroutine("singleUpdate");
        }
}

    private void StartGame()
    {
        if(PhotonNetwork.player.IsMasterClient)
        {
            turnManager.BeginTurn();
        }
    }

    public void SelectItem(GameObject item, bool isHostItem)
    {
        Debug.Log("ItemName "+item.name+","+isHostItem);
        // Takes effect only when nothing is held and the item is on this player's side. Any other
        // press, including one on the held item, restores the held item's previous colour and
        // drops it.
        if (myItem == null && _isHostPlayer == isHostItem)
        {
            myItem = item;
            mycolor = Color.green;
            prevcolor = myItem.GetComponent<Image>().color;
            myItem.GetComponent<Image>().color = mycolor;
            Debug.Log( myItem.name);
        }
        else
        {
            if(myItem!=null)
                myItem.GetComponent<Image>().color = prevcolor;
            myItem = null;
            
        }
        
    }

    public void SetSlot(Transform selectedSlot, bool isHostSlot)
    {
        Debug.Log(selectedSlot.childCount);
        // Needs an empty slot, a held item and a matching side. The old parent's name is saved
        // before reparenting so that both names can be sent.
        if (selectedSlot.childCount <= 0 && myItem != null && _isHostPlayer == isHostSlot)
        {
            _previousParent = myItem.transform.parent.name;
            myItem.transform.SetParent(selectedSlot);
            myItem.GetComponent<Image>().color = prevcolor;
            _newParent = selectedSlot.name;
            Debug.Log(selectedSlot.name + "<>" + _previousParent);
            myItem = null; 
            if (PhotonNetwork.connected)
            {
                OnItemSettled();
            }
         
        }
       
    }

    void OnItemSettled()
    {
        if (OnSetItemParent != null)
        {
            OnSetItemParent(_previousParent,_newParent);
        }
        // Joined with '-' so OnPlayerMove can split it back into the two names; false sends it
        // without finishing this player's turn.
        turnManager.SendMove(_previousParent+'-'+_newParent, false);
    }

    public void OnTurnBegins(int turn)
    {
        Debug.Log("turn begins");
    }

    public void OnTurnCompleted(int turn)
    {
        Debug.Log("turn completed");
        PlayManager.Instance.GetEnemyPiecesToSpawn();
        // Automatic scene sync lets the master client's LoadLevel take the other clients into the
        // same scene.
        PhotonNetwork.automaticallySyncScene = true;
        SceneLoaderManager.Instance.MoveToNextScene(false);
        if (PhotonNetwork.isMasterClient)
        {
            PhotonNetwork.LoadLevel("LoadingSceneMulti");
        }

    }

    public void OnPlayerMove(PhotonPlayer player, int turn, object move)
    {
        // The local player's own moves are skipped, because SetSlot has already moved its item.
        if (!player.IsLocal)
        {
            string[] item= move.ToString().Split('-');
            if (OnPlayerSet != null)
                OnPlayerSet(item[0], item[1]);
        }
            

    }

    public void OnPlayerFinished(PhotonPlayer player, int turn, object move)
    {
        Debug.Log("tapos na" + player.ID);
    }

    public void OnTurnTimeEnds(int turn)
    {
        // On timeout, Deploy runs only for a player who has not finished the turn.
        if (!turnManager.IsFinishedByMe)
            PlayManager.Instance.Deploy();
    }

    public void Ready()
    {
        // The true flag marks this player's turn as finished.
        turnManager.SendMove("ok na",true);
    }

    public override void OnPhotonPlayerDisconnected( PhotonPlayer otherPlayer)
    {
        Debug.Log("Player onphotonplayerdisconnected" + otherPlayer.NickName);
     
    }

    public override void OnDisconnectedFromPhoton()
    {
        Debug.Log("Player ondisconnectedphoton");
    }
}
