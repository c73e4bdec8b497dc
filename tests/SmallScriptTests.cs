/*
 * Runs scenes in-process through Play, feeds them input commands, then checks either scene objects
 * found by name or the text that Play's show prints. Each test builds its own Play, which resets
 * the host and loads the scene before any command runs. Logged sends console output into one
 * buffer so tests can check for errors. The last test uses MaterialFactory directly, with only a
 * shader declared on the host.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

// Jobs 11, 16 and 17: walking and looking, the small scripts, MaterialFactory.
public class SmallScriptTests
{
    /// <summary>
    /// GameObject.Find only finds active objects, so a missing or inactive name makes this throw a
    /// NullReferenceException rather than return null.
    /// </summary>
    private static Transform Object(string name) => GameObject.Find(name).transform;

    /// <summary>
    /// Both stdout and stderr go into one buffer, so an exception logged to either one shows up in
    /// the returned text. The finally restores both streams even when a command throws; otherwise
    /// later tests would keep writing into this discarded writer. Do's show text is thrown away;
    /// only the log is returned.
    /// </summary>
    private static string Logged(Play p, params string[] commands)
    {
        var log = new StringWriter();
        TextWriter stdout = Console.Out, stderr = Console.Error;
        Console.SetOut(log);
        Console.SetError(log);
        try
        {
            p.Do(commands);
        }
        finally
        {
            Console.SetOut(stdout);
            Console.SetError(stderr);
        }
        return log.ToString();
    }

    [Fact]
    public void Job11_WalkingAndLooking()
    {
        var p = new Play("SANDBOX");
        // Full forward stick for 0.2 s must move the player along z by 0.2 to 1 while x stays at
        // 30 to three decimal places, so walking only moves along the stick's axis.
        p.Do("axis JoystickYAxis 1", "wait 0.2", "axis JoystickYAxis 0");
        Assert.InRange(Object("Player").position.z, 0.2f, 1f);
        Assert.Equal(30f, Object("Player").position.x, 3);

        // The cursor starts locked for mouse look, and only the Escape press further down frees
        // it.
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        p.Do("axis Mouse X 1", "axis Mouse Y 1", "wait 0.2", "axis Mouse X 0", "axis Mouse Y 0");
        foreach (string name in new[] { "MouseMove", "MouseCam" })
        {
            Vector3 forward = Object(name).forward;
            Assert.True(forward.x > 0.1f && forward.y > 0.1f, name + " looks " + forward);
        }
        p.Do("press Escape");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        // The Camera reference is taken before the switch because Find stops returning Camera2
        // once it is inactive, as the second Fire1 check relies on.
        var camera1 = Object("Camera1").GetComponent<Camera>();
        p.Do("press Fire1");
        Assert.True(!camera1.enabled && GameObject.Find("Camera2").GetComponent<Camera>().enabled && GameObject.Find("cp") == null);
        p.Do("press Fire1");
        Assert.True(camera1.enabled && GameObject.Find("Camera2") == null);
        Assert.Contains("text CallMenuTitle: Menu", p.Do("point MenuActive", "click"));
        Assert.DoesNotContain("CallMenuTitle", p.Do("point MenuInactive", "click"));
    }

    [Fact]
    public void Job16_Menuhover_SubmitOnButton1LoadsPrologue()
    {
        var p = new Play("SANDBOX");
        Assert.StartsWith("scene PROLOGUE", p.Do("press Submit"));
    }

    [Fact]
    public void Job16_Triggertimeline_PlayerEnteringPlaysLeavingStops()
    {
        var p = new Play("SANDBOX");
        Object("Player").GetComponent<walkscript>().speed = 10f;
        // Raising the speed to 10 makes each 0.5 s walk long enough to cross the trigger, so the
        // first walk enters it (Playing) and the second walks out of it (Paused).
        Assert.Contains("director TimelineTrigger: Paused", p.Show());
        Assert.Contains("director TimelineTrigger: Playing", p.Do("axis JoystickYAxis 1", "wait 0.5", "axis JoystickYAxis 0"));
        Assert.Contains("director TimelineTrigger: Paused", p.Do("axis JoystickYAxis 1", "wait 0.5", "axis JoystickYAxis 0"));
    }

    [Fact]
    public void Job16_Raycasthit_StayingTriggerMovesTheFlagAhead()
    {
        var p = new Play("SANDBOX");
        Assert.Contains("animator FlagPole: FLAGMOVEMENT", p.Do("wait 0.05"));

        // Something ahead with no Animator, then nothing ahead: the trigger stays with no error.
        UnityEngine.Object.DestroyImmediate(GameObject.Find("FlagPole").GetComponent<Animator>());
        Assert.DoesNotContain("Exception", Logged(p, "wait 0.05"));
        GameObject.Find("FlagPole").SetActive(false);
        Assert.DoesNotContain("Exception", Logged(p, "wait 0.05"));
    }

    [Fact]
    public void Job16_Hideifnotused_HoldingStartPlaysLoading()
    {
        var p = new Play("SANDBOX");
        string held = p.Do("hold Start");
        Assert.Contains("animator LoadingCircle: loadingcircleactivated", held);
        Assert.Contains("animator LoadingText: loadingtextActived", held);
        string released = p.Do("release Start");
        Assert.Contains("animator LoadingCircle: loadingcircle", released);
        // The newline is appended so the released state "loadingtextActive" cannot be matched by
        // the longer held state "loadingtextActived".
        Assert.Contains("animator LoadingText: loadingtextActive" + Environment.NewLine, released);
    }

    [Fact]
    public void Job16_Spotlight_SpotOnLightsAPositionSpotOfTurnsItOff()
    {
        new Play("SANDBOX");
        // The Light is kept in a variable because after SpotOf the object can no longer be found
        // by name, yet its enabled flag must still be checked.
        Assert.Null(GameObject.Find("Spotlight"));
        Spotlight.instance.SpotOn(new Vector3(2, 5, 3));
        var light = GameObject.Find("Spotlight").GetComponent<Light>();
        Assert.True(light.enabled);
        Assert.Equal(new Vector3(2, 5, 3), light.transform.position);
        Spotlight.instance.SpotOf();
        Assert.Null(GameObject.Find("Spotlight"));
        Assert.False(light.enabled);
    }

    [Fact]
    public void Job16_UISCRIPTS_ShowsRankPictureAndPlaysTimeline()
    {
        var p = new Play("SANPEDRO");
        Assert.Contains("director UISCRIPTS: Playing", p.Do("wait 0.05"));
        var ui = GameObject.Find("UISCRIPTS");
        // Assert.Same compares references, so the Image must show the very sprite held in
        // changeRank, not an equal copy.
        Assert.Same(ui.GetComponent<UISCRIPTS>().changeRank, ui.GetComponent<Image>().sprite);
    }

    [Fact]
    public void Job16_ImageScript_ConnectPutsCubeAheadAndALogsBoardPoint()
    {
        // Stored keys are deleted first so that only the prefs text passed to Play decides the key
        // bindings.
        InputComponents.DeleteKeys();
        var p = new Play("SANDBOX", MenuTests.AllKeys);
        p.Do("point ImageConnect", "click");
        Assert.Equal(new Vector3(4, 6, 0), Object("Cube(Clone)").position);
        Assert.Contains("(4.5, 0.0, 4.5)", Logged(p, "look 4.5 4.5", "point ImageScript", "press J"));
    }

    [Fact]
    public void Job16_PointerFeedPanel_LogsDragAndClick()
    {
        var p = new Play("SANDBOX");
        // One hold, wait and release makes the drag count go from 0 to 1, after the click line.
        Assert.Contains("text PanelFeed: Click / Drag count: 0 / Drag count: 1", p.Do("point DragPanel", "hold click", "wait 0.02", "release click"));
    }

    [Fact]
    public void Job16_StrategyManager_ReadySavesPiecesAndLoadsSingleGame()
    {
        var p = new Play("SANDBOX");
        Assert.StartsWith("scene SingleGame", p.Do("point Ready", "click"));
        // Each saved piece is written as "=" then name|x|y, so two pieces make
        // "=Flag|0|0=Spy|2|0".
        Assert.Equal("=Flag|0|0=Spy|2|0", PlayerPrefs.GetString("PiecesToSpawn"));
    }

    [Fact]
    public void Job16_RAYPOINTCAST_GivesTheCellLookedAt()
    {
        var p = new Play("SANDBOX");
        // With nothing looked at, the result is (-1, -1, 0). Looking at 4.5, 2.5 gives cell (4,
        // 2), which drops the fractional part.
        Assert.Equal(new Vector3(-1, -1, 0), RAYPOINTCAST.UpdateSelection());
        p.Do("look 4.5 2.5");
        Assert.Equal(new Vector3(4, 2, 0), RAYPOINTCAST.UpdateSelection());
    }

    [Fact]
    public void Job16_ExampleWheelController_ArrowKeysSpinTheWheel()
    {
        var p = new Play("SANDBOX");
        var material = GameObject.Find("Wheel").GetComponent<Renderer>().material;
        int motion = Shader.PropertyToID("_MotionAmount");
        // Holding up for 0.2 s gives a small positive motion. Holding down for a longer 0.6 s must
        // push it below zero, past the speed gained earlier.
        p.Do("hold UpArrow", "wait 0.2", "release UpArrow");
        Assert.InRange(material.GetFloat(motion), 0.01f, 0.04f);
        p.Do("hold DownArrow", "wait 0.6", "release DownArrow");
        Assert.InRange(material.GetFloat(motion), -0.06f, -0.01f);
    }

    [Fact]
    public void Job16_MovingCanvas_FollowsTheHeadUntilPointedAt()
    {
        var p = new Play("SANPEDRO");
        GameObject.Find("FlagEventManager").GetComponent<FlagEventManager>().notification.SetActive(true);
        var canvas = Object("Notification");
        var head = Camera.main.transform;
        p.Do("look 2 6", "wait 0.3");
        // front is taken after the first look. Once the canvas has been pointed at, looking
        // elsewhere must leave it at that same spot instead of following the head.
        Vector3 front = head.position + head.forward * 0.2f;
        Assert.True(Vector3.Distance(front, canvas.position) < 0.01f);
        p.Do("point Notification", "wait 0.1", "look 7 2", "wait 0.3");
        Assert.True(Vector3.Distance(front, canvas.position) < 0.01f);
    }

    [Fact]
    public void Job16_Item_HoverTurnsCyan()
    {
        var p = new Play("SANDBOX");
        p.Do("point HoverItem");
        Assert.Equal(Color.cyan, GameObject.Find("HoverItem").GetComponent<Image>().color);
    }

    [Fact]
    public void Job17_MaterialFactory_OneMaterialPerShaderUntilDisposed()
    {
        // The shader must be declared before Get. Each name gets one cached material, and an
        // unknown name throws ArgumentException. After Dispose, Unity's == null reports the
        // material as destroyed, and the next Get makes a new one.
        Host.DeclareShader("Hidden/Post FX/Bloom");
        var factory = new MaterialFactory();
        Material bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Unknown"));
        factory.Dispose();
        Assert.True(bloom == null);
        Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
    }
}
