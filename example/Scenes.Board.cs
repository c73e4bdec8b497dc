using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

// The board scenes: deployment (DragNDrop) and the battle, against the AI (SANPEDRO) or online (MULTIPLAYER).
static partial class Scenes
{
    // The piece prefabs' tags and rank classes, in prefab index order.
    private static readonly string[] Ranks =
    {
        "Flag", "Spy", "Private", "Sergeant", "2ndLieutenant", "1stLieutenant", "Captain", "Major",
        "LtColonel", "Colonel", "1StarGeneral", "2StarGeneral", "3StarGeneral", "4StarGeneral", "5StarGeneral",
    };

    private static readonly System.Func<GameObject, GamePieces>[] RankClasses =
    {
        g => g.AddComponent<Flag>(), g => g.AddComponent<Spy>(), g => g.AddComponent<Private>(),
        g => g.AddComponent<Sergeant>(), g => g.AddComponent<SecondLieutenant>(), g => g.AddComponent<FirstLieutenant>(),
        g => g.AddComponent<Captain>(), g => g.AddComponent<Major>(), g => g.AddComponent<LtColonel>(),
        g => g.AddComponent<Colonel>(), g => g.AddComponent<OneStarGeneral>(), g => g.AddComponent<TwoStarGeneral>(),
        g => g.AddComponent<ThreeStarGeneral>(), g => g.AddComponent<FourStarGeneral>(), g => g.AddComponent<FiveStarGeneral>(),
    };

    // The default formation of either side, back row first: a prefab index per cell, -1 for an empty cell.
    private static readonly int[] Formation =
    {
        14, 13, 12, -1, 0, -1, 11, 10, 9,
        8, 7, 6, 5, -1, 4, 3, 1, 1,
        2, 2, 2, -1, 2, -1, 2, 2, -1,
    };

    private static void DragNDrop()
    {
        Build.MainCamera(Vector3.zero);
        Build.EventSystem();
        Build.Obj("InputComponents").AddComponent<InputComponents>();
        var manager = Build.Obj("PlayManager").AddComponent<PlayManager>();
        manager.sceneToLoad = "SANPEDRO";
        manager.mySpawnPieces = new List<string>();
        manager.enemyPieces = new List<string>();
        manager.Host = DeployPanel("Host", true);
        manager.Member = DeployPanel("Member", false);
        var player = Build.Obj("Player");
        player.AddComponent<Player>().feedtext = player.AddComponent<TextMesh>();
        Build.Button("Deploy", null, manager.Deploy);
    }

    // Host or Member: child 1 holds this player's slots (child 0) and the other side's, which Arranger follows (child 2).
    private static GameObject DeployPanel(string name, bool isHost)
    {
        var side = Build.Obj(name);
        side.AddComponent<PanelScript>().isHost = isHost;
        Build.Obj("Background", side).AddComponent<Image>();
        var panels = Build.Obj("Panels", side);
        Slots(Build.Obj("MyPanel", panels), isHost, true);
        Build.Obj("Divider", panels);
        var enemy = Build.Obj("EnemyPanel", panels);
        enemy.AddComponent<Arranger>();
        Slots(enemy, !isHost, false);
        return side;
    }

    // 27 slots "x|y" (the host's rows 0-2, the member's 5-7) in the default formation; only this player's take input.
    private static void Slots(GameObject panel, bool hostRows, bool mine)
    {
        for (int i = 0; i < Formation.Length; i++)
        {
            int row = i / 9;
            var slot = Build.Obj(i % 9 + "|" + (hostRows ? row : 7 - row), panel);
            if (mine)
                slot.AddComponent<Slot>();
            if (Formation[i] < 0)
                continue;
            var item = Build.Obj(Formation[i].ToString(), slot);
            item.AddComponent<Image>();
            if (mine)
                item.AddComponent<Item>();
        }
    }

    private static void SanPedro()
    {
        Battle(false);
    }

    private static void Multiplayer()
    {
        Battle(true);
    }

    private static void Battle(bool online)
    {
        Build.EventSystem();
        Build.Obj("InputComponents").AddComponent<InputComponents>();
        var board = Build.Obj("Board", null, new Vector3(4.5f, -0.05f, 4f));
        board.layer = LayerMask.NameToLayer("BoardPlane");
        Build.Box(board, Vector3.zero, new Vector3(9, 0.1f, 8));
        board.AddComponent<GameBoardManager>();
        Build.Obj("BoardHighlight").AddComponent<BoardHighlight>().highlightPrefab = Host.NewPrefab("Highlight");

        // The head sees every cell centre within HumanPlayer's 10 units, never straight down.
        var player = Build.Obj("Player", null, new Vector3(4.2f, 4f, 3.8f));
        player.tag = "Player";
        player.AddComponent<walkscript>();
        Build.MainCamera(new Vector3(4.2f, 5.5f, 3.8f)).transform.SetParent(player.transform);

        var controller = Build.Obj("Controller");
        controller.AddComponent<ControllerScript>();
        Build.Set(controller.AddComponent<HumanPlayer>(), "_prefabList", Army("White"));
        PlayerTurnManager turns = online ? controller.AddComponent<PlayerTurnManager>() : null;
        if (online)
            Build.Set(Build.Obj("IllusionPlayer").AddComponent<IllusionPlayer>(), "_prefabList", Army("Black"));
        else
            Build.Set(Build.Obj("AiPlayer").AddComponent<AiPlayer>(), "_prefabList", Army("Black"));

        var hud = Build.Obj("HUD");
        var ui = hud.AddComponent<UIHandler>();
        ui.state = online ? UIHandler.gameState.multiPlayer : UIHandler.gameState.singlePlayer;
        ui.turnText = Build.Text("Turn", hud);
        ui.timeText = Build.Text("Time", hud);
        ui.listCountText = Build.Text("PiecesLeft", hud);
        ui.Turntable = Build.Text("Turntable", hud);
        ui.playerturnn = Build.Obj("PlayerTurn", hud);
        ui.playerturn = ui.playerturnn.AddComponent<PlayableDirector>();
        ui.UIToggle = Build.Obj("UIToggle", hud).AddComponent<PlayableDirector>();
        ui.UIToggleEnemy = Build.Obj("UIToggleEnemy", hud).AddComponent<PlayableDirector>();
        ui.controller = controller;
        ui.turnManager = turns;

        // The notification starts before FlagEventManager hides it, so MovingCanvas.instance is set.
        var notification = Build.Obj("Notification");
        notification.AddComponent<MovingCanvas>();
        var flags = Build.Obj("FlagEventManager").AddComponent<FlagEventManager>();
        flags.gameState = online ? FlagEventManager.StateGame.MultiPlayer : FlagEventManager.StateGame.SinglePlayer;
        flags.notification = notification;
        flags.notificationText = Build.Text("NotificationText", notification);
        Build.Button("OK", notification, flags.OnEndGame);

        var timer = Build.Obj("GameTimer").AddComponent<GameTimer>();
        timer.timerText = Build.Obj("Clock", timer.gameObject).AddComponent<TextMesh>();
        timer.turnText = Build.Obj("Moves", timer.gameObject).AddComponent<TextMesh>();

        var rankPicture = Build.Obj("RankPicture");
        rankPicture.AddComponent<Image>();
        var pooling = rankPicture.AddComponent<PiecePooling>();
        pooling.imageList = new List<Sprite>();
        foreach (string rank in Ranks)
            pooling.imageList.Add(new Sprite { name = rank });

        var rankUi = Build.Obj("UISCRIPTS");
        rankUi.AddComponent<Image>();
        var uiScripts = rankUi.AddComponent<UISCRIPTS>();
        uiScripts.changeRank = new Sprite { name = Ranks[0] };
        uiScripts.UIstate = rankUi.AddComponent<PlayableDirector>();

        var menu = Build.Obj("InGameMenu").AddComponent<InGameMenu>();
        menu.player = player;
        menu.menu = Build.Obj("Menu");
        Build.Button("Continue", menu.menu, menu.Continue);
        Build.Button("Quit", menu.menu, menu.Quit);
        Build.Button("Option", menu.menu, menu.Option);
        menu.mapping = Build.Obj("MappingPanel");
        MappingPanel(menu.mapping);
        Build.Button("Proceed", menu.mapping, menu.Proceed);
    }

    // One prefab per rank in index order, named by colour ("WhiteFlag"): Flag compares names.
    private static List<GameObject> Army(string colour)
    {
        var army = new List<GameObject>();
        for (int i = 0; i < Ranks.Length; i++)
        {
            var piece = Host.NewPrefab(colour + Ranks[i]);
            piece.tag = Ranks[i];
            piece.layer = LayerMask.NameToLayer("Piece");
            RankClasses[i](piece);
            piece.AddComponent<Animator>();
            Build.Box(piece, Vector3.zero, new Vector3(0.6f, 0.2f, 0.6f), true);
            army.Add(piece);
        }
        return army;
    }
}
