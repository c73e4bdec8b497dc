using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.UI;

// The menu scenes: controller setup, main menu with its tutorial, loading screens and the sequence's steps.
static partial class Scenes
{
    private static void Setup()
    {
        Build.MainCamera(Vector3.zero);
        Build.EventSystem();
        Build.Obj("InputComponents").AddComponent<InputComponents>();
        MappingPanel(null);
        var mapStart = Build.Obj("MAPSTART").AddComponent<MAPSTART>();
        mapStart.pindutan = Build.Button("Start", null, mapStart.pindot);
        Build.Obj("InputComponentsManager").AddComponent<InputComponentsManager>().textFeed = Build.Text("Controllers", null);
    }

    private static void TestModel()
    {
        Build.MainCamera(Vector3.zero);
        Build.Obj("scenemanager").AddComponent<scenemanager>();
    }

    private static void MainMenu()
    {
        Build.MainCamera(Vector3.zero);
        Build.EventSystem();
        Build.Obj("InputComponents").AddComponent<InputComponents>();
        Build.Obj("SceneLoaderManager").AddComponent<SceneLoaderManager>();
        var menu = Build.Obj("Menu", null, new Vector3(0, 0, 3));
        menu.AddComponent<lookatscript>();
        var sw = menu.AddComponent<stateswitch>();
        var timelines = Build.Obj("Timelines");
        PlayableDirector Director(string name) => Build.Obj("Timeline " + name, timelines).AddComponent<PlayableDirector>();
        sw.Mainmenu = Director("Mainmenu");
        sw.tutorialhowto = Director("howto");
        sw.Option = Director("Option");
        sw.Campaign = Director("Campaign");
        sw.Startanim = Director("Start");
        sw.Uncampaignback = Director("Uncampaignback");
        sw.JoystickController = Director("Joystick");

        var main = Build.Obj("MAINMENU", menu);
        StateButtons(sw, main, "Play", "Play", "Option", "Option", "HowTo", "howto", "Joystick", "JOYSTICK", "Quit", "QUIT");
        var logo = Build.Obj("Logo", main);
        logo.AddComponent<Image>();
        logo.AddComponent<GameScene>();
        StateButtons(sw, Build.Obj("OPTION", menu), "Mainmenu", "Mainmenu");
        var play = Build.Obj("PLAYMENU", menu);
        StateButtons(sw, play, "Campaign", "Campaign", "Multiplayer", "multiplayer");
        MenuButton("Return", play, () => sw.timelineanimate(sw.Mainmenu));
        StateButtons(sw, Build.Obj("MAPS", menu), "StartCampaign", "Startcampaign", "Back", "back");
        var js = Build.Obj("JS", menu);
        MappingPanel(js);
        MenuButton("Done", js, () => sw.timelineanimate(sw.JoystickController));
        var log = Build.Obj("log", menu);
        log.AddComponent<InputComponentsManager>().textFeed = Build.Text("Controllers", log);

        // The tutorial pager: its own Image is the picture replaceimage swaps; slide i holds director i.
        var tutor = Build.Obj("tutor", menu);
        tutor.AddComponent<Image>();
        var tut = tutor.AddComponent<tutorial>();
        sw.tutor = tutor;
        tut.Pages = Build.Text("Pages", tutor, "0");
        tut.next = MenuButton("Next", tutor, () => tut.changepagenext(1));
        tut.prev = MenuButton("Previous", tutor, () => tut.changepageprev(1));
        tut.prev.gameObject.SetActive(false);
        MenuButton("Slide5", tutor, () => tut.simula(5));
        MenuButton("Home", tutor, () => sw.timelineanimate(sw.tutorialhowto));
        tut.WALLList = new List<Sprite>();
        tut.PDForUI = new List<PlayableDirector>();
        tut.Playable_UI_List = new List<GameObject>();
        for (int i = 0; i < 27; i++)
        {
            var slide = Build.Obj("Slide" + i, tutor, i == 0);
            tut.Playable_UI_List.Add(slide);
            tut.PDForUI.Add(slide.AddComponent<PlayableDirector>());
            tut.WALLList.Add(new Sprite { name = "Page" + i });
        }
        tut.Playable_UI_Object = tut.Playable_UI_List[0];
    }

    private static void LoadingSingle()
    {
        Build.MainCamera(Vector3.zero);
        Build.Obj("Loading").AddComponent<LoadingScriptSingle>().slider = Build.Obj("Slider").AddComponent<Slider>();
    }

    private static void LoadingMulti()
    {
        Build.MainCamera(Vector3.zero);
        Build.Obj("Loading").AddComponent<LoadingScriptMulti>().slider = Build.Obj("Slider").AddComponent<Slider>();
    }

    private static void Seq1()
    {
        Build.MainCamera(Vector3.zero);
        Build.Obj("scenemanager1").AddComponent<scenemanager1>();
    }

    private static void AfterGame()
    {
        Seq1();
    }

    private static void Prologue()
    {
        Build.MainCamera(Vector3.zero);
    }

    private static void SingleGame()
    {
        Build.MainCamera(Vector3.zero);
    }

    // A_Key..D_Key (Mapping binds the key named by its object), their feed, and the reset.
    private static void MappingPanel(GameObject parent)
    {
        var feed = Build.Obj("Feed", parent).AddComponent<TextMesh>();
        var images = new List<Image>();
        foreach (string key in new[] { "A_Key", "B_Key", "C_Key", "D_Key" })
        {
            var go = Build.Obj(key, parent);
            images.Add(go.AddComponent<Image>());
            go.AddComponent<Mapping>().textFeed = feed;
        }
        var prefs = Build.Obj("DeletePlayerPrefs", parent).AddComponent<DeletePlayerPrefs>();
        prefs.buttons = images;
        prefs.log = feed;
        Build.Button("Reset", parent, prefs.clickbutton);
    }

    // Pairs of button name and the ChangeState string it sends.
    private static void StateButtons(stateswitch sw, GameObject panel, params string[] nameAndState)
    {
        for (int i = 0; i < nameAndState.Length; i += 2)
        {
            string state = nameAndState[i + 1];
            MenuButton(nameAndState[i], panel, () => sw.ChangeState(state));
        }
    }

    private static Button MenuButton(string name, GameObject panel, UnityAction onClick)
    {
        var button = Build.Button(name, panel, onClick);
        button.gameObject.AddComponent<ButtonRotation>().speed = 5f;
        return button;
    }
}
