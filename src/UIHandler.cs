/*
 * Runs the turn display. Awake subscribes to flag and board events. Start reads the human player's
 * team and, depending on state, starts a per-frame coroutine that shows the turn number, the time
 * spent in the turn and the human's piece count. OnTurnChanged counts turns, restarts the local
 * timer and plays the your-turn or enemy-turn banner, and a flag event tears the component down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class UIHandler : MonoBehaviour
{
    public enum gameState { singlePlayer, multiPlayer };
    public Text turnText;
    public Text timeText;
    public Text listCountText;
    public PlayableDirector playerturn;
    public Text Turntable;
    Text Change;


    public PlayableDirector UIToggle;
    public PlayableDirector UIToggleEnemy;
    public GameObject playerturnn;
    int turn;
    int startTurnTime;
    /// <summary>
    /// Environment.TickCount is in milliseconds, so 2500 ms elapsed reads as 2.5 seconds.
    /// </summary>
    public float ElapsedTimeInTurn => (Environment.TickCount - startTurnTime) / 1000f;
    /// <summary>
    /// Online time uses the Photon server clock against the start time stored on the room, not this
    /// machine's clock.
    /// </summary>
    public float ElapsedTimeInTurnMultiplayer => (PhotonNetwork.ServerTimestamp - TurnExtensions.GetTimeStart(PhotonNetwork.room)) / 1000f;

    bool thisTeam;
    bool routineLife;
    bool thisCurrentTurn;

    public PlayerTurnManager turnManager;


    public GameObject controller;


    public gameState state;




    /// <summary>
    /// Subscribing in Awake registers the handlers before any Start in the scene runs.
    /// </summary>
    private void Awake()
    {
        Flag.OnFlagCaptured += OnFlagCapturedAndReachedGoal;
        Flag.OnFlagReachedGoal += OnFlagCapturedAndReachedGoal;

        GameBoardManager.OnTurnChanged += OnTurnChanged;
        GameBoardManager.OnMovePiece += OnMovePiece;
    }

    void checkState()
    {
        switch (state)
        {
            case gameState.singlePlayer:
                singlePlayer();
                break;
            case gameState.multiPlayer:
                multiPlayer();
                break;
        }
    }

    void singlePlayer()
    {
        turn = 1;
        StartCoroutine("SingleUpdatedFunction");

        playerturnn.SetActive(true);
        playerturn.Play();
        UIToggleEnemy.gameObject.SetActive(false);
        UIToggle.gameObject.SetActive(true);

        Change = Turntable.GetComponent<Text>();
        Change.text = "Your Turn";
    }

    void multiPlayer()
    {
        turn = 1;
        // White moves first, so only the white side starts with the your-turn banner and its own
        // toggle.
        if (thisTeam == true)
        {
            UIToggleEnemy.gameObject.SetActive(false);
            UIToggle.gameObject.SetActive(true);

            playerturnn.SetActive(true);
            playerturn.Play();
        }
        else
        {
            UIToggleEnemy.gameObject.SetActive(true);
            UIToggle.gameObject.SetActive(false);
        }
        Change = Turntable.GetComponent<Text>();
        Change.text = thisTeam ? "Your Turn" : "Enemy Turn";

        turnText.text = turn.ToString();

        // Records the turn's start on the room before the coroutine begins reading it.
        TurnExtensions.SetTimeStart(PhotonNetwork.room);
        StartCoroutine("MultiUpdatedFunction");
    }


    // Start is called before the first frame update
    void Start()
    {
        // HumanPlayer.Instance must already be set here. checkState also assigns Change, which
        // OnTurnChanged writes to.
        thisTeam = HumanPlayer.Instance.isTeamWhite;
        startTurnTime = Environment.TickCount;
        routineLife = true;
        checkState();

    }
    // Update is called once per frame
    void Update()
    {

    }
    private void OnDestroy()
    {
        routineLife = false;
        StopAllCoroutines();
        Flag.OnFlagCaptured -= OnFlagCapturedAndReachedGoal;
        Flag.OnFlagReachedGoal -= OnFlagCapturedAndReachedGoal;

        GameBoardManager.OnTurnChanged -= OnTurnChanged;
        GameBoardManager.OnMovePiece -= OnMovePiece;

    }
    private void OnTurnChanged(bool currentTurn)
    {
        turn++;
        startTurnTime = Environment.TickCount;
        playerturnn.SetActive(false);
        // currentTurn is compared with this side's team. A match disables the controller for two
        // seconds while the banner plays.
        if (thisTeam == currentTurn)
        {
            Change.text = "Your Turn";
            UIToggle.Play();
            Debug.Log("your turn");
            StartCoroutine("DisableControllerScript");
        }
        else
        {
            UIToggleEnemy.gameObject.SetActive(true);
            UIToggleEnemy.Play();
            Debug.Log("nagtoggleto");
            Change.text = "Enemy Turn";
        }
    }
    private void OnFlagCapturedAndReachedGoal(bool flagTeam)
    {
        // Destroying the component triggers OnDestroy, which removes the remaining handlers, and
        // removing OnTurnChanged again there is harmless.
        GameBoardManager.OnTurnChanged -= OnTurnChanged;
        StopAllCoroutines();
        Destroy(GetComponent<UIHandler>());
    }
    private void OnMovePiece(GameObject pieceThatmove)
    {


    }
    IEnumerator DisableControllerScript()
    {
        Debug.Log("pumasok");
        // Input is blocked while the two-second banner plays and is turned back on after the wait.
        controller.GetComponent<ControllerScript>().enabled = false;
        playerturnn.SetActive(true);
        playerturn.Play();
        yield return new WaitForSeconds(2);
        playerturnn.SetActive(false); 

        Debug.Log("tapos na waitforseconds");
        controller.GetComponent<ControllerScript>().enabled = true;
    }


    private string TimeFormat(float basedSeconds)
    {
        TimeSpan timeSpan = TimeSpan.FromSeconds(basedSeconds);
        // Shows whole minutes and two-digit seconds, so 125.4 seconds gives "2:05".
        return string.Format("{0}:{1:00}", (int)timeSpan.TotalMinutes, timeSpan.Seconds);
    }
    IEnumerator SingleUpdatedFunction()
    {
        // Runs once per frame until OnDestroy clears routineLife or stops the coroutines.
        while (routineLife)
        {
            turnText.text = turn.ToString();
            timeText.text = TimeFormat(ElapsedTimeInTurn);
            listCountText.text = HumanPlayer.Instance.ActiveList.Count.ToString();
            yield return null;
        }
    }
    IEnumerator MultiUpdatedFunction()
    {
        while (routineLife)
        {
            turnText.text = turn.ToString();
            timeText.text = TimeFormat(ElapsedTimeInTurnMultiplayer);
            listCountText.text = HumanPlayer.Instance.ActiveList.Count.ToString();
            yield return null;
        }
    }
}
