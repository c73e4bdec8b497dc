using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

// The online connection screen, and SANDBOX: the small scripts no other scene holds, each with what it looks up.
static partial class Scenes
{
    private static void MultiplayerConnection()
    {
        Build.MainCamera(Vector3.zero);
        Build.EventSystem();
        Build.Obj("InputComponents").AddComponent<InputComponents>();
        var mm = Build.Obj("MultiplayerManager").AddComponent<MultiplayerManager>();
        mm.ConnectionStatusText = Build.Text("ConnectionStatus", null);

        mm.PlayerPanel = Build.Obj("PlayerPanel");
        mm.PlayerNameText = Build.Text("PlayerName", Build.Button("PlayerNameInput", mm.PlayerPanel, mm.OnInputPanelClick).gameObject);
        mm.PlayerButtons = Build.Obj("PlayerButtons", mm.PlayerPanel).transform;
        Build.Button("Connect", mm.PlayerButtons.gameObject, mm.Connect);
        Build.Button("BackToMainMenu", mm.PlayerButtons.gameObject, mm.BackToMainMenu);

        // The keyboard writes into PlayerName (the example's `type PlayerName TEXT`); Done closes it.
        mm.Keyboard = Build.Obj("Keyboard");
        Build.Button("KeyboardDone", mm.Keyboard, mm.OnInputPanelClick);

        mm.RoomPanel = Build.Obj("RoomPanel");
        mm.CreateRoomButton = Build.Button("CreateRoom", mm.RoomPanel, mm.CreateRoom);
        mm.JoinRandomButton = Build.Button("JoinRandom", mm.RoomPanel, mm.JoinRandom);
        Build.Button("LeaveLobby", mm.RoomPanel, mm.LeaveLobby);
        var roomName = Build.Text("RoomName", mm.RoomPanel);
        Build.Button("JoinRoom", mm.RoomPanel, () => mm.JoinRoom(new RoomInfo(roomName.text)));

        mm.WaitingRoomPanel = Build.Obj("WaitingRoomPanel");
        Build.Text("WaitingText", mm.WaitingRoomPanel, "Waiting for another player...");
        mm.LeaveRoomButton = Build.Button("LeaveRoom", mm.WaitingRoomPanel, mm.LeaveRoom);
    }

    private static void Sandbox()
    {
        var cam = Build.MainCamera(new Vector3(4, 6, -3));
        Build.EventSystem();
        Build.Obj("InputComponents").AddComponent<InputComponents>();
        Build.Obj("SceneLoaderManager").AddComponent<SceneLoaderManager>();
        var plane = Build.Obj("Plane", null, new Vector3(4, 0, 4));
        plane.layer = LayerMask.NameToLayer("Plane");
        Build.Box(plane, new Vector3(0, -0.05f, 0), new Vector3(12, 0.1f, 12));
        Build.Obj("RayPointCast").AddComponent<RAYPOINTCAST>();

        // Menuhover casts ahead of itself at Button1.
        Build.Obj("Menuhover", null, new Vector3(-20, 1, 0)).AddComponent<Menuhover>();
        Build.Box(Build.Obj("Button1", null, new Vector3(-20, 1, 5)), Vector3.zero, new Vector3(2, 1, 0.2f));

        // The Player walks along +z (camera facing ahead) into the timeline's trigger and out of it.
        var trigger = Build.Obj("TimelineTrigger", null, new Vector3(30, 0, 5));
        Build.Box(trigger, new Vector3(0, 1, 0), new Vector3(2, 2, 2), true);
        trigger.AddComponent<Triggertimeline>().timeline = trigger.AddComponent<PlayableDirector>();
        var player = Build.Obj("Player", null, new Vector3(30, 0, 0));
        player.tag = "Player";
        Build.Box(player, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        player.AddComponent<walkscript>();

        // raycasthit's trigger lies behind it (its ray must not start inside it); FlagStayer stays there.
        var flagRay = Build.Obj("FlagRaycast", null, new Vector3(-30, 1, 0));
        Build.Box(flagRay, new Vector3(0, 0, -2), Vector3.one, true);
        flagRay.AddComponent<raycasthit>();
        Build.Box(Build.Obj("FlagStayer", null, new Vector3(-30, 1, -2)), Vector3.zero, Vector3.one);
        var pole = Build.Obj("FlagPole", null, new Vector3(-30, 1, 5));
        Build.Box(pole, Vector3.zero, Vector3.one);
        pole.AddComponent<Animator>();

        var hider = Build.Obj("LoadingHider").AddComponent<hideifnotused>();
        hider.Hidethisifnotused = Build.Obj("HideIfNotUsed");
        hider.Image = Build.Obj("LoadingCircle");
        hider.Image.AddComponent<Image>();
        hider.Image.AddComponent<Animator>();
        hider.Text = Build.Text("LoadingText", null, "Loading").gameObject;
        hider.Text.AddComponent<Animator>();

        var spot = Build.Obj("Spotlight", null, new Vector3(-40, 5, 0));
        spot.AddComponent<Light>();
        spot.AddComponent<Spotlight>();

        var image = Build.Obj("ImageScript");
        image.AddComponent<Image>();
        var imageScript = image.AddComponent<ImageScript>();
        Build.Button("ImageConnect", null, imageScript.Connect);
        Host.DeclarePrefab("Cube", Host.NewPrefab("Cube"));

        var panel = Build.Obj("DragPanel");
        panel.AddComponent<Image>();
        panel.AddComponent<PointerFeedPanel>().textFeed = Build.Text("PanelFeed", panel);

        var strategy = Build.Obj("StrategyManager").AddComponent<StrategyManager>();
        strategy.mySlots = Build.Obj("StrategySlots").transform;
        string[] pieces = { "Flag", "", "Spy" };
        for (int i = 0; i < pieces.Length; i++)
        {
            var slot = Build.Obj(i + "|0", strategy.mySlots.gameObject);
            if (pieces[i] != "")
                Build.Obj(pieces[i], slot);
        }
        Build.Button("Ready", null, strategy.Ready);

        var wheel = Build.Obj("Wheel", null, new Vector3(40, 1, 0));
        wheel.AddComponent<Rigidbody>();
        var wheelController = wheel.AddComponent<ExampleWheelController>();
        wheelController.acceleration = 10f;
        wheelController.motionVectorRenderer = wheel.AddComponent<Renderer>();

        Build.Obj("MouseMove").AddComponent<mousemove>();
        Build.Obj("MouseCam").AddComponent<CurvedVRKeyboard.MouseCam>();

        var call = Build.Obj("CallMenu").AddComponent<callmenu>();
        call.Camera1 = Build.Obj("Camera1");
        call.Camera1.AddComponent<Camera>();
        call.Camera2 = Build.Obj("Camera2", null, false);
        call.Camera2.AddComponent<Camera>().enabled = false;
        call.cp = Build.Text("cp", null, "Fire1 switches cameras").gameObject;
        call.menuactiveinactive = Build.Obj("CallMenuPanel", null, false);
        Build.Text("CallMenuTitle", call.menuactiveinactive, "Menu");
        Build.Button("MenuInactive", call.menuactiveinactive, call.inactive);
        Build.Button("MenuActive", null, call.active);

        var connection = Build.Obj("ConnectionManager").AddComponent<ConnectionManager>();
        connection.feedBack = Build.Text("ConnectionFeedback", null);
        connection.connectButton = Build.Button("ConnectionConnect", null, connection.Connect);
        Build.Button("ConnectionDisconnect", null, connection.Disconnect);
        var executor = Build.Obj("Executor").AddComponent<Executor>();
        executor.feedBack = Build.Text("ExecutorFeedback", null);
        executor.connectButton = Build.Button("ExecutorConnect", null, executor.Connect);

        Build.Obj("Gyro").AddComponent<gyro>().cameraContainer = cam;
        Build.Obj("SkipAnimation").AddComponent<skipanimation>();
        Build.Obj("NewBehaviourScript").AddComponent<NewBehaviourScript>();

        // Item hover colour: an Item in a Slot under a PanelScript.
        var itemPanel = Build.Obj("ItemPanel");
        itemPanel.AddComponent<PanelScript>().isHost = true;
        var itemSlot = Build.Obj("ItemSlot", itemPanel);
        itemSlot.AddComponent<Slot>();
        var item = Build.Obj("HoverItem", itemSlot);
        item.AddComponent<Image>();
        item.AddComponent<Item>();
    }
}
