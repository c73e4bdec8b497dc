/*
 * Decides win or loss for the local player when a flag event fires, and leaves the match according
 * to gameState when the player confirms. The local team is a bool read from HumanPlayer at Start.
 * It is compared with the team carried by Flag.OnFlagReachedGoal or Flag.OnFlagCaptured, and the
 * two events map to opposite outcomes. The result is shown in a notification panel and kept in
 * isWin for OnEndGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlagEventManager : Photon.PunBehaviour {

    private bool thisTeam;

    private bool isWin;

    public GameObject notification;
    public Text notificationText;

    private SceneLoaderManager _scene;

    public string sceneToLoadSinglePlayer;

    public enum StateGame
    {
        SinglePlayer,
        MultiPlayer
    }

    public StateGame gameState;

    private SceneLoaderManager sceneLoaderManager
    {
        get { return _scene; }
    }

    // Use this for initialization
    void Start () {
        notificationText.text = " ";
        _scene = SceneLoaderManager.Instance;
        thisTeam = false;
        thisTeam = HumanPlayer.Instance.isTeamWhite;
        notification.SetActive(false);
        Flag.OnFlagReachedGoal += OnFlagReachedGoal;
        Flag.OnFlagCaptured += OnFlagCaptured;
    }
    
    void OnDestroy()
    {
        Flag.OnFlagReachedGoal -= OnFlagReachedGoal;
        Flag.OnFlagCaptured -= OnFlagCaptured;
    }

    void OnFlagReachedGoal(bool finishedTeam)
    {
        Debug.Log("Flag Reached Goal");
        // Same team reaching the goal is a win: with thisTeam true, OnFlagReachedGoal(true) wins
        // and OnFlagReachedGoal(false) loses.
        if (thisTeam == finishedTeam)
        {
            Debug.Log("Congratulations!! You Win!");
            LogFeedback("Congratulations!! You Win!");
            isWin = true;
        }
        else
        {
            Debug.Log("You Lose");
            LogFeedback("You Lose");
            isWin = false;
        }
        notification.SetActive(true);
    }

    void OnFlagCaptured(bool capturedTeam)
    {
        Debug.Log("Flag Captured");
        // The reverse of the goal rule: with thisTeam true, OnFlagCaptured(true) is a loss.
        if (thisTeam == capturedTeam)
        {
            LogFeedback("You Lose");
            Debug.Log("You Lose");
            isWin = false;
        }
        else
        {
            isWin = true;
            LogFeedback("Congratulations!! You Win!");
            Debug.Log("Congratulations!! You Win!");
        }
        notification.SetActive(true);
    }

    void LogFeedback(string feeds)
    {
        notificationText.text += System.Environment.NewLine + feeds;
    }

    public void OnEndGame()
    {
        // Lets the MovingCanvas follow loop end once the canvas settles.
        MovingCanvas.instance.canStop = true;
        notification.SetActive(false);
        switch (gameState)
        {
            case StateGame.SinglePlayer:
                SinglePlayer();
                break;
            case StateGame.MultiPlayer:
                MultiPlayer();
                break;
            default:
                break;

        }

        
    }

    private void SinglePlayer()
    {
        // this checks wether you win or not, if you do go to next scene
        // if you dont go back to main menu
        if (isWin)
        {
            // A win advances the single-player sequence; a loss calls Reset, which loads the main
            // menu through the loading scene.
            sceneLoaderManager.MoveToNextScene(true);
        }
        else
        {
            sceneLoaderManager.Reset();
        }
    }

    private void MultiPlayer()
    {   
        // Reset nulls the scene enumerator, so disconnect callbacks in other objects that run
        // after this and check IsSceneListNull skip a second reset.
        PhotonNetwork.Disconnect();
        sceneLoaderManager.Reset();
    }
}
