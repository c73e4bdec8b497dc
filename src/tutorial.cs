/*
 * Paged tutorial viewer: a page number indexes three parallel lists, picking the background sprite
 * for the first Image in the hierarchy, the timeline to play and the UI object to show.
 * changepagenext and changepageprev shift the page by a given step and call checkbutton, which
 * sets the buttons, hides the old page object, shows the new one, plays its timeline at once and
 * swaps the sprite. simula and replaceUI also jump to a page, with replaceUI playing it through a
 * half-second coroutine. All page state lives in shared fields, so every path acts on whatever
 * page object is current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;

public class tutorial : MonoBehaviour {
    

    /// <summary>
    /// Sprite for the current page; Start and checkbutton set it from WALLList, and it is only
    /// shown once replaceimage copies it to the Image.
    /// </summary>
    public Sprite WALL;
    /// <summary>
    /// Backgrounds indexed by page; checkbutton reads indexes 0 to 26, so this list needs 27
    /// entries or that read throws.
    /// </summary>
    public List<Sprite> WALLList;

   /// <summary>
   /// Director of the current page; PlayUIAnimation plays whatever this holds at the time it runs,
   /// including after the coroutine's wait.
   /// </summary>
   public PlayableDirector _PlayableUsed;
    /// <summary>
    /// One director per page, indexed like WALLList.
    /// </summary>
    public List<PlayableDirector> PDForUI;

    //GAME OBJECT WELL CONTAINS THE OBJECT THAT YOU NEED TO PLAY/REVERSE
      public GameObject Playable_UI_Object;
      /// <summary>
      /// Page objects indexed like WALLList; the current one is copied into Playable_UI_Object,
      /// which specialcases hides before each switch.
      /// </summary>
      public List<GameObject> Playable_UI_List;

     /// <summary>
     /// Label set to the raw page number, even when page is outside 0 to 26.
     /// </summary>
     public Text Pages;
    /// <summary>
    /// Current page, 0 until changed; simula sets it, while changepagenext and changepageprev add
    /// or subtract their step.
    /// </summary>
    int page;
    int step;

    /// <summary>
    /// Looked up again on every replaceimage call rather than kept from Start.
    /// </summary>
    Image imagetoreplace;

    /// <summary>
    /// Shown or hidden by checkbutton according to the value of page.
    /// </summary>
    public Button next;
    public Button prev;

	/// <summary>
	/// Makes the given slide the current page: replaceUI swaps it in and schedules its animation.
	/// checkbutton then reassigns the fields for that page and plays it right away.
	/// </summary>
	public void simula(int slide)
    {
        page = slide;
        replaceUI(slide);
        Pages.text = page.ToString();
        checkbutton();
    }
    /// <summary>
    /// Hides the current page object, selects the director for slide, starts the delayed play, then
    /// selects the page object for slide; an out-of-range slide throws at the list read.
    /// </summary>
    public void replaceUI(int slide)
    {
        //slide is to change the UI (ex: w5 to w2)
       


       specialcases();

        _PlayableUsed = PDForUI[slide];
        
        // The coroutine reads the fields only after its wait, so the page object assigned below is
        // the one it shows. It is started by name, so this string must match UIAnimdelay.
        StartCoroutine("UIAnimdelay");

           
           Playable_UI_Object = Playable_UI_List[slide];

        // Uses page, not slide; simula sets page first, but a direct call with another slide
        // leaves the old number shown.
        Pages.text = page.ToString();
        

    }

    /// <summary>
    /// Deactivates whichever page object is current when called; callers run it before moving the
    /// field to the new page, so the old page is the one hidden.
    /// </summary>
    public void specialcases()
    {
        Playable_UI_Object.gameObject.SetActive(false);
    }

    


    /// <summary>
    /// WaitForSeconds counts scaled time, so with Time.timeScale at 0 the play never comes; when it
    /// does run, it uses the fields as they are at that moment.
    /// </summary>
    IEnumerator UIAnimdelay()
    {
        yield return new WaitForSeconds(.5f);
        PlayUIAnimation();
    }

    /// <summary>
    /// Activates the current page object, then plays the current director; neither field is changed
    /// here.
    /// </summary>
    void PlayUIAnimation()
    {
        Playable_UI_Object.gameObject.SetActive(true);
        _PlayableUsed.Play();
    }
	/// <summary>
	/// Shows the page 0 background only; no timeline plays, and the buttons keep their scene state
	/// until checkbutton first runs.
	/// </summary>
	void Start () {

        WALL = WALLList[0];
        

        replaceimage();
    }
 
    /// <summary>
    /// checkbutton runs before and after the change: the first call replays the current page, the
    /// second switches to the new one. page is not bounded here. Past 26 or below 0, the label
    /// changes but no slide does.
    /// </summary>
    public void changepagenext(int changeslide)
    {
        checkbutton();
        page = page + changeslide;

        Pages.text = page.ToString();
        checkbutton();
    }

    /// <summary>
    /// Same steps as changepagenext with the step subtracted: from page 1 with a step of 2, page
    /// becomes -1, so prev hides, next shows and no case matches.
    /// </summary>
    public void changepageprev(int changeslide)
    {
        checkbutton();
        page = page - changeslide;

        Pages.text = page.ToString();

        checkbutton();
    }

	/// <summary>
	/// Takes the first Image on this object or its children, so an Image on the root itself wins
	/// over any child Image.
	/// </summary>
	void replaceimage()
    {
        imagetoreplace = gameObject.GetComponentInChildren<Image>();

        imagetoreplace.sprite = WALL;
    }

    /// <summary>
    /// Rebuilds the view for page: button visibility first, then, for pages 0 to 26, the hide,
    /// select, play and sprite steps.
    /// </summary>
    void checkbutton()
    {
        // Prev shows on every page past 0 and next on every page before 26, also after simula
        // jumps to a page; the cases for pages 0, 1, 25 and 26 set the same again.
        prev.gameObject.SetActive(page > 0);
        next.gameObject.SetActive(page < 26);
        // Each case from 0 to 26 runs the same steps with index page, and only cases 0 to 3 also
        // log the page number.
        switch (page)
        {
            case 0:
                prev.gameObject.SetActive(false);
                WALL = WALLList[0];
                    // Must run before Playable_UI_Object moves on, or it would hide the new page
                    // instead of the old one.
                    specialcases();
                Debug.Log(page);

                // The director and page object are indexed by page while the sprite uses a
                // literal; they agree only because the case value equals page.
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    // Plays at once, unlike the half-second delay in replaceUI.
                    PlayUIAnimation();
                replaceimage();
                break;
            case 1:
                prev.gameObject.SetActive(true);
                WALL = WALLList[1];
                    specialcases();
                Debug.Log(page);
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 2:
                WALL = WALLList[2];
                    specialcases();
                Debug.Log(page);
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 3:
                WALL = WALLList[3];
                    specialcases();
                Debug.Log(page);
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            // From here on the cases drop the Debug.Log; otherwise the steps are the same.
            case 4:
                WALL = WALLList[4];
                specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 5:
                WALL = WALLList[5];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 6:
                WALL = WALLList[6];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 7:
                WALL = WALLList[7];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 8:
                WALL = WALLList[8];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 9:
                WALL = WALLList[9];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 10:
                WALL = WALLList[10];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 11:
                WALL = WALLList[11];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 12:
                WALL = WALLList[12];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 13:
                WALL = WALLList[13];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 14:
                WALL = WALLList[14];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 15:
                WALL = WALLList[15];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 16:
                WALL = WALLList[16];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 17:
                WALL = WALLList[17];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 18:
                WALL = WALLList[18];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 19:
                WALL = WALLList[19];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 20:
                WALL = WALLList[20];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 21:
                WALL = WALLList[21];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 22:
                WALL = WALLList[22];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 23:
                WALL = WALLList[23];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 24:
                WALL = WALLList[24];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            case 25:
                next.gameObject.SetActive(true);
                WALL = WALLList[25];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page]; 
                    PlayUIAnimation();
                replaceimage();
                break;
            // This is the last page, so each of the three lists needs an index 26.
            case 26:
                next.gameObject.SetActive(false);
                WALL = WALLList[26];
                    specialcases();
                _PlayableUsed = PDForUI[page];
                Playable_UI_Object = Playable_UI_List[page];
                    PlayUIAnimation();
                replaceimage();
                break;
        }
    }


}
