/*
 * Shows the time since the last reset, counts moves on each OnMovePiece event, and destroys itself
 * when a flag event reports the end of the game.
 */
using System;
using UnityEngine;

public class GameTimer : MonoBehaviour
{
    
    public static GameTimer Instance { set; get; }
    public TextMesh timerText;
    public int turnDuration;
    private int lastExcutionTime;
    /// <summary>
    /// Environment.TickCount is in milliseconds, so dividing by 1000 gives seconds.
    /// </summary>
    public float ElapsedTimeInTurn => (Environment.TickCount-lastExcutionTime) / 1000f;

    public TextMesh turnText;
    public int Turn;

    private void Start()
    {
        ResetTimer();
        Flag.OnFlagReachedGoal += OnFlagDestroyedAndFinished;
        Flag.OnFlagCaptured += OnFlagDestroyedAndFinished;
        GameBoardManager.OnMovePiece += OnMovePiece;
    }

    private void OnDestroy()
    {
        Flag.OnFlagReachedGoal -= OnFlagDestroyedAndFinished;
        Flag.OnFlagCaptured -= OnFlagDestroyedAndFinished;
        GameBoardManager.OnMovePiece -= OnMovePiece;
    }

    
    private void Update()
    {
        Instance = this;
        timerText.text = timeFormat();

    }


    private string timeFormat()
    {
        TimeSpan ts = TimeSpan.FromSeconds(ElapsedTimeInTurn);
        // Shows whole total minutes and seconds padded to two digits, so 125.4 seconds shows
        // "2:05".
        return string.Format("{0}:{1:00}", (int)ts.TotalMinutes, ts.Seconds);
    }

    public void ResetTimer()
    {
        lastExcutionTime = Environment.TickCount;
    }

    private void OnMovePiece(GameObject obj)
    {
        Turn++;
        turnText.text=Turn.ToString();
    }

    private void OnFlagDestroyedAndFinished(bool flagTeam)
    {
        // OnDestroy unsubscribes, so destroying here also detaches all three handlers.
        Destroy(gameObject);
    }
}
