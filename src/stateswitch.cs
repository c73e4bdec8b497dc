/*
 * Main-menu controller: Start plays the intro timeline, finds six menu panels by name and leaves
 * only MAINMENU shown. ChangeState takes a command string and calls a helper that shows one panel
 * and hides the others, often playing a timeline as well. A few commands instead select a sequence
 * on SceneLoaderManager and load LoadingSceneSingle, or quit the application.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Playables;

public class stateswitch : MonoBehaviour {

    public PlayableDirector Mainmenu;
    public PlayableDirector tutorialhowto;
    public PlayableDirector Option;
    public PlayableDirector Campaign;
    public PlayableDirector Startanim, Uncampaignback;
    public PlayableDirector JoystickController;
    public GameObject tutor;
    

public enum State {
        Active,
        Mainmenu,
        Option,
        JOYSTICK
    }

        State lastState;
        GameObject mmtl;
        GameObject OTL;
        GameObject PM;
        GameObject M;
        GameObject JC;
        GameObject LOG;
        GameObject howhowto;
        

        static Dictionary<string, int> gc;
    void Start () {
        // Stops the main-menu timeline and starts the intro one before any panel changes.
        Mainmenu.Stop();
        Startanim.Play();
        // GameObject.Find returns only active objects, so these six must be active when Start
        // runs; the lines below then hide all but MAINMENU.
        mmtl = GameObject.Find("MAINMENU");
        OTL = GameObject.Find("OPTION");
        PM = GameObject.Find("PLAYMENU");
        M = GameObject.Find("MAPS");
        JC = GameObject.Find("JS");
        LOG = GameObject.Find("log");
    

        tutor.SetActive(false);    
        
         mmtl.SetActive(true);
        OTL.SetActive(false);
        M.SetActive(false);
        PM.SetActive(false);
        JC.SetActive(false);
        LOG.SetActive(false);
    


    }


    /// <summary>
    /// Leaves the JS panel and the log shown and the other four panels hidden; tutor is not
    /// touched.
    /// </summary>
    private void JOYSTICK()
    {
        JC.SetActive(true);

           mmtl.SetActive(false);
        OTL.SetActive(false);
        M.SetActive(false);
        PM.SetActive(false);
        LOG.SetActive(false);
        LOG.SetActive(true);
    }

    /// <summary>
    /// Shows only MAINMENU, hiding the other five panels and tutor.
    /// </summary>
    private void meynmenu()
    {
        mmtl.SetActive(true);
        OTL.SetActive(false);
        M.SetActive(false);
        PM.SetActive(false);
        JC.SetActive(false);
        LOG.SetActive(false);
        tutor.SetActive(false);
        
    }
    private void opsyon()
    {
        mmtl.SetActive(false);
        OTL.SetActive(true);
        PM.SetActive(false);
        M.SetActive(false);
        JC.SetActive(false);
        LOG.SetActive(false);
        tutor.SetActive(false);
        
    }

    /// <summary>
    /// Shows only PLAYMENU; both the Play and back commands end here.
    /// </summary>
    private void STARTGAME()
    {
        OTL.SetActive(false);
        mmtl.SetActive(false);
        PM.SetActive(true);
        M.SetActive(false);
        JC.SetActive(false);
        LOG.SetActive(false);
        tutor.SetActive(false);
        
    }

    private void CAMPAIGN()
    {
        OTL.SetActive(false);
        mmtl.SetActive(false);
        PM.SetActive(false);
        M.SetActive(true);
        JC.SetActive(false);
        LOG.SetActive(false);
        tutor.SetActive(false);
       
    }

    /// <summary>
    /// Hides all six panels and shows tutor alone.
    /// </summary>
    private void TUTORIAL()
    {
        OTL.SetActive(false);
        mmtl.SetActive(false);
        PM.SetActive(false);
        M.SetActive(false);
        JC.SetActive(false);
        LOG.SetActive(false);
        tutor.SetActive(true);
        
    }


    /// <summary>
    /// Plays the given director, then returns the panels to the main-menu layout.
    /// </summary>
    public void timelineanimate(PlayableDirector timelinestring)  //USE WHERE YOU WANT TO PLAY TIMELINE
    {
        timelinestring.Play();
         meynmenu();

    }


    



    void Update () {

    }

    /// <summary>
    /// Matches exact, case-sensitive strings, and any other string does nothing. Mainmenu switches
    /// panels before its timeline plays, while Option switches them after.
    /// </summary>
    public void ChangeState(string inputstate)
    {
        switch (inputstate)
        {
            case "Mainmenu":
                meynmenu();
                Mainmenu.Play();
                break;
            case "Option":
                Option.Play();
                opsyon();
                break;
            case "Play":
                STARTGAME();
                break;
            case "Campaign":
                CAMPAIGN();
                break;
           // The sequence is selected before the scene load, so the choice is made before
           // LoadingSceneSingle loads.
           case "Startcampaign":
                SceneLoaderManager.Instance.SelectSequence1();
                SceneManager.LoadScene("LoadingSceneSingle");
                break;
            // Plays Uncampaignback and returns to the PLAYMENU layout that Play shows.
            case "back":
                Uncampaignback.Play();
                STARTGAME();
                break;
            // Application.Quit is ignored in the editor and only quits a built player.
            case "QUIT":
                Application.Quit();
                break;
            case "JOYSTICK":
                JOYSTICK();
                break;
            case"howto":
                TUTORIAL();
                tutorialhowto.Play();
                break;
            // Loads the same scene as Startcampaign, with the multiplayer selection made first.
            case "multiplayer":
                Debug.Log("multiplayer selected");
                SceneLoaderManager.Instance.SelectMultiPlayer();
                SceneManager.LoadScene("LoadingSceneSingle");
                break;
        }
    }
}
