/*
 * Drives the menu scenes through Play, which opens a scene with optional saved-preferences JSON,
 * takes text commands (point, press, click, wait, look) and returns a text dump of the scene from
 * Show or Do. Tests that depend on bindings first clear InputComponents with DeleteKeys. The tests
 * then check key bindings, what is saved in the file named by PLAYERPREFS_FILE, the Start button's
 * state, how controller buttons reach scripts, main menu panels and timelines, the menu's facing
 * and tutorial paging. Helpers reduce scene state to short strings so that a whole outcome can be
 * compared in one assertion.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 1-5: start, controller mapping and routing, main menu, tutorial; InputComponents' rules.
public class MenuTests
{
    /// <summary>
    /// Binds all four controller buttons, which makes Start usable, and serves as the saved
    /// preferences passed to Play.
    /// </summary>
    internal const string AllKeys = "{\"A_Key\":\"J\",\"B_Key\":\"K\",\"C_Key\":\"L\",\"D_Key\":\"M\"}";

    /// <summary>
    /// Reads the raw JSON that Play saved, so tests can check exactly what was persisted and start
    /// a new Play from it.
    /// </summary>
    private static string SavedPrefs() => File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"));

    /// <summary>
    /// Gives the current bindings in A, B, C, D order, separated by spaces, for example "J None L
    /// None" when only A and C are bound.
    /// </summary>
    private static string Bindings() => string.Join(" ", new[] { "A_Key", "B_Key", "C_Key", "D_Key" }.Select(k => InputComponents.GetCodeKey(k)));

    [Fact]
    public void Job01_Start_LeadsToMainMenu()
    {
        InputComponents.DeleteKeys();
        var p = new Play("SETUP", AllKeys);
        Assert.StartsWith("scene SETUP", p.Show());
        Assert.StartsWith("scene TESTMODEL", p.Do("point Start", "click"));
        // Clicking Start saves MAPSTART as 1 before the short wait that moves on to the main menu.
        Assert.Contains("\"MAPSTART\":1", SavedPrefs());
        Assert.StartsWith("scene MAINMENU", p.Do("wait 0.05"));

        // With MAPSTART already 1 in the saved prefs, a new run opens on TESTMODEL instead of
        // SETUP.
        p = new Play("SETUP", SavedPrefs());
        Assert.StartsWith("scene TESTMODEL", p.Show());
        Assert.StartsWith("scene MAINMENU", p.Do("wait 0.05"));
    }

    [Fact]
    public void Job02_ControllerMapping_BindsSavesShowsAndResets()
    {
        InputComponents.DeleteKeys();
        var p = new Play("SETUP");
        Assert.Contains("text Controllers:  / no controller is connected count: 0", p.Show());
        // Pointing at a key slot and pressing a key binds it and stores it in PlayerPrefs at once,
        // and Start stays disabled while any of the four is unbound.
        Assert.Contains("text Feed:  / None currently used  / J currently used", p.Do("point A_Key", "press J"));
        Assert.Equal("J", PlayerPrefs.GetString("A_Key"));
        Assert.False(GameObject.Find("Start").GetComponent<Button>().interactable);
        p.Do("point B_Key", "press K", "point C_Key", "press L", "point D_Key", "press M");
        Assert.True(GameObject.Find("Start").GetComponent<Button>().interactable);

        // The next run loads the saved keys and lists the connected controllers.
        InputComponents.DeleteKeys();
        // The in-memory bindings were just cleared, so the J K L M checked next can only come from
        // the saved file.
        p = new Play("SETUP", SavedPrefs());
        Assert.Equal("J K L M", Bindings());
        Assert.Equal(Color.green, GameObject.Find("A_Key").GetComponent<Image>().color);
        // The joystick list is read when SETUP loads, so the scene is reloaded after the list is
        // set.
        Host.JoystickNames = new[] { "Gamepad" };
        Host.LoadScene("SETUP");
        Assert.Contains("text Controllers:  / Gamepad count: 0", p.Do("wait 0.05"));

        // Reset clears the bindings, their PlayerPrefs keys and the saved file down to MAPSTART 0,
        // and turns the slot colour from green back to white.
        p.Do("point Reset", "click");
        Assert.Equal("None None None None", Bindings());
        Assert.False(PlayerPrefs.HasKey("A_Key"));
        Assert.Equal("{\"MAPSTART\":0}", SavedPrefs());
        Assert.Equal(Color.white, GameObject.Find("A_Key").GetComponent<Image>().color);
        Assert.False(GameObject.Find("Start").GetComponent<Button>().interactable);
    }

    [Theory]
    [InlineData("{}", "None None None None")]
    [InlineData("{\"A_Key\":\"J\",\"C_Key\":\"L\"}", "J None L None")]
    [InlineData(AllKeys, "J K L M")]
    public void InputComponents_LoadsSavedBindings_ClickRebindsAndSaves(string prefs, string loaded)
    {
        InputComponents.DeleteKeys();
        var p = new Play("SETUP", prefs);
        Assert.Equal(loaded, Bindings());
        // Start is interactable only when all four keys are bound, that is, when no None appears
        // in the loaded list.
        Assert.Equal(!loaded.Contains("None"), GameObject.Find("Start").GetComponent<Button>().interactable);

        p.Do("point A_Key", "click", "press Q");
        // Only A is rebound, so the expected list keeps everything from the first space on: "J
        // None L None" becomes "Q None L None".
        string rebound = "Q" + loaded.Substring(loaded.IndexOf(' '));
        Assert.Equal(rebound, Bindings());
        // This assertion also requires PlayerPrefs to give None for any key that is still unbound.
        Assert.Equal(rebound, string.Join(" ", new[] { "A_Key", "B_Key", "C_Key", "D_Key" }.Select(k => PlayerPrefs.GetString(k))));
    }

    // Records the controller's button calls, as a script on the controller or a pointed object would get them.
    public class ButtonRecorder : MonoBehaviour, IAButtonDown, IAButton, IAButtonUp, IBButtonDown, IBButton, IBButtonUp,
        ICButtonDown, ICButton, ICButtonUp, IDButtonDown, IDButton, IDButtonUp
    {
        /// <summary>
        /// Each call appends its name and a space, so one full press of A gives "A-down A A-up ".
        /// </summary>
        public string calls = "";

        public void OnAButtonDown(PointerEventData d) => calls += "A-down ";
        public void OnAButton(PointerEventData d) => calls += "A ";
        public void OnAButtonUp(PointerEventData d) => calls += "A-up ";
        public void OnBButtonDown(PointerEventData d) => calls += "B-down ";
        public void OnBButton(PointerEventData d) => calls += "B ";
        public void OnBButtonUp(PointerEventData d) => calls += "B-up ";
        public void OnCButtonDown(PointerEventData d) => calls += "C-down ";
        public void OnCButton(PointerEventData d) => calls += "C ";
        public void OnCButtonUp(PointerEventData d) => calls += "C-up ";
        public void OnDButtonDown(PointerEventData d) => calls += "D-down ";
        public void OnDButton(PointerEventData d) => calls += "D ";
        public void OnDButtonUp(PointerEventData d) => calls += "D-up ";
    }

    [Fact]
    public void Job03_ControllerRouting_EachButtonReachesItsHandlers()
    {
        InputComponents.DeleteKeys();
        var p = new Play("SANDBOX", AllKeys);
        var controller = new GameObject("Controller");
        controller.AddComponent<ControllerScript>();
        var onController = controller.AddComponent<ButtonRecorder>();
        var onPointed = new GameObject("Pointed").AddComponent<ButtonRecorder>();
        // Each press should fire the down, held and up calls in that order on the controller's own
        // scripts and on the pointed object, so both recorders end with the same sequence.
        p.Do("point Pointed", "press J", "press K", "press L", "press M");
        const string expected = "A-down A A-up B-down B B-up C-down C C-up D-down D D-up ";
        Assert.Equal(expected, onController.calls);
        Assert.Equal(expected, onPointed.calls);
    }

    // What the main menu shows: its active panels and playing timelines, or the scene it loaded on.
    private static string MenuOutcome()
    {
        // This is checked first, so a quit request wins over any scene state.
        if (Host.QuitRequested)
            return "quit";
        // With no Menu object, the scene has changed; the result names the active scene and the
        // loader's target, for example "LoadingSceneSingle then SEQ1".
        if (GameObject.Find("Menu") == null)
            return SceneManager.GetActiveScene().name + " then " + SceneLoaderManager.Instance.CurrentScene();
        var panels = new[] { "MAINMENU", "OPTION", "PLAYMENU", "MAPS", "JS", "log", "tutor" }.Where(n => GameObject.Find(n) != null);
        // Substring(9) drops the "Timeline " prefix, so a director named "Timeline Start" reads as
        // "Start", and the result looks like "OPTION | Option Start".
        var playing = UnityEngine.Object.FindObjectsOfType<PlayableDirector>()
            .Where(d => d.state == PlayState.Playing && d.name.StartsWith("Timeline ")).Select(d => d.name.Substring(9));
        return string.Join(" ", panels) + " | " + string.Join(" ", playing);
    }

    [Theory]
    [InlineData("Option", "OPTION | Option Start")]
    [InlineData("Option Mainmenu", "MAINMENU | Mainmenu Option Start")]
    [InlineData("Play", "PLAYMENU | Start")]
    [InlineData("Play Campaign", "MAPS | Start")]
    [InlineData("Play Campaign Back", "PLAYMENU | Start Uncampaignback")]
    [InlineData("Play Return", "MAINMENU | Mainmenu Start")]
    [InlineData("Joystick", "JS log | Start")]
    [InlineData("HowTo", "tutor | howto Start")]
    [InlineData("Quit", "quit")]
    [InlineData("Play Campaign StartCampaign", "LoadingSceneSingle then SEQ1")]
    [InlineData("Play Multiplayer", "LoadingSceneSingle then MultiplayerConnection")]
    public void Job04_MainMenu_ButtonsChangeState(string buttons, string outcome)
    {
        var p = new Play("MAINMENU");
        Assert.Equal("MAINMENU | Start", MenuOutcome());
        // Each word is a button that is pointed at and clicked in turn, so "Play Campaign Back"
        // means three clicks.
        foreach (string button in buttons.Split(' '))
            p.Do("point " + button, "click");
        Assert.Equal(outcome, MenuOutcome());
    }

    [Fact]
    public void Job04_MainMenu_FacesTheHead()
    {
        var p = new Play("MAINMENU");
        // Looking toward 3, 3 swings the menu to a yaw of 45 degrees, which is checked to one
        // decimal place.
        p.Do("look 3 3");
        var head = Camera.main.transform;
        Assert.Equal(45f, GameObject.Find("Menu").transform.eulerAngles.y, 1);

        var play = GameObject.Find("Play").transform;
        // A pointed button turns to face the head within 0.3 seconds and returns to
        // Vector3.forward once the pointer leaves it.
        p.Do("point Play", "wait 0.3");
        Assert.True(Vector3.Distance(play.forward, head.forward) < 0.01f);
        p.Do("point Option", "wait 0.3");
        Assert.True(Vector3.Distance(play.forward, Vector3.forward) < 0.01f);
        Assert.True(Vector3.Distance(GameObject.Find("Option").transform.forward, head.forward) < 0.01f);
    }

    [Theory]
    [InlineData("press J", 11)]
    [InlineData("click", 21)]
    public void Job04_GameScene_OpensMultiplayerConnection(string action, int times)
    {
        InputComponents.DeleteKeys();
        var p = new Play("MAINMENU", AllKeys);
        p.Do("point Logo");
        // The loop runs times minus one actions, so the scene must still be MAINMENU just before
        // the last one: 10 presses and then the 11th, or 20 clicks and then the 21st.
        for (int i = 1; i < times; i++)
            p.Do(action);
        Assert.StartsWith("scene MAINMENU", p.Show());
        Assert.StartsWith("scene MultiplayerConnection", p.Do(action));
    }

    private static void AssertPage(tutorial tut, string shown, int page)
    {
        Assert.Contains("text Pages: " + page + Environment.NewLine, shown);
        Assert.Contains("image tutor: Page" + page + Environment.NewLine, shown);
        // Exactly one Slide director may be playing, and it must be the one for this page.
        Assert.Equal(new[] { "director Slide" + page + ": Playing" }, shown.Split(Environment.NewLine).Where(l => l.StartsWith("director Slide")));
        // Page 26 is the last page and has no Next button, and page 0 is the first and has no
        // Previous button.
        Assert.Equal(page < 26, GameObject.Find("Next") != null);
        Assert.Equal(page > 0, GameObject.Find("Previous") != null);
    }

    [Fact]
    public void Job05_Tutorial_PagesThroughSlides()
    {
        var p = new Play("MAINMENU");
        p.Do("point HowTo", "click");
        var tut = GameObject.Find("tutor").GetComponent<tutorial>();
        AssertPage(tut, p.Do("point Next", "click"), 1);
        AssertPage(tut, p.Do("point Previous", "click"), 0);
        AssertPage(tut, p.Do("point Slide5", "click"), 5);
        AssertPage(tut, p.Do("point Next", "click"), 6);
        // The pointer stays on Next, so pages 7 to 25 take 19 clicks, and the click after them
        // reaches page 26.
        for (int page = 7; page < 26; page++)
            p.Do("click");
        AssertPage(tut, p.Do("click"), 26);
        // Clicking a slide button jumps straight to its page, even from the last page.
        AssertPage(tut, p.Do("point Slide5", "click"), 5);
    }
}
