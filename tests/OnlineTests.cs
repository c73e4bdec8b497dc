using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

// The online jobs: the server runs in this process, player one here (Play), player two in a second example process.
public class OnlineTests : IDisposable
{
    internal const string Keys = "{\"A_Key\":\"J\",\"B_Key\":\"K\",\"C_Key\":\"L\",\"D_Key\":\"M\"}";

    private readonly PhotonServer.Server server;
    private Play one;
    private SecondPlayer two;

    public OnlineTests()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = PhotonServer.Server.Start(port);
        Environment.SetEnvironmentVariable("PHOTON_SERVER", "127.0.0.1:" + port);
    }

    public void Dispose()
    {
        PhotonNetwork.Disconnect();
        two?.Dispose();
        server.Stop();
    }

    [Fact]
    public void Job12_OnlineConnection_LobbyRoomsAndQuickConnect()
    {
        one = new Play("MAINMENU", Keys);
        one.Do("point Play", "click", "point Multiplayer", "click");
        Wait(true, "scene MultiplayerConnection");
        one.Do("point PlayerNameInput", "click", "type PlayerName Alice");
        Assert.Null(GameObject.Find("Connect"));
        one.Do("point KeyboardDone", "click", "point Connect", "click");
        Wait(true, "ConnectionStatus: JoinedLobby$");
        Assert.Equal("Alice", PlayerPrefs.GetString("PlayerName"));

        one.Do("point CreateRoom", "click");
        Wait(true, "ConnectionStatus: Joined$");
        Assert.Equal("Alice's Room", PhotonNetwork.room.Name);
        one.Do("point LeaveRoom", "click");
        Wait(true, "ConnectionStatus: JoinedLobby$");
        one.Do("point JoinRandom", "click");
        Wait(true, "ConnectionStatus: Joined$");
        Assert.NotEqual("Alice's Room", PhotonNetwork.room.Name);
        one.Do("point LeaveRoom", "click");
        Wait(true, "ConnectionStatus: JoinedLobby$");
        one.Do("point LeaveLobby", "click");
        Wait(true, "ConnectionStatus: ConnectedToMaster$");
        one.Do("point BackToMainMenu", "click");
        Wait(true, "scene MAINMENU");
        Assert.False(PhotonNetwork.connected);

        // The saved name comes back; player two joins Alice's Room by its name and both go to the loading screen.
        one.Do("point Play", "click", "point Multiplayer", "click");
        Wait(true, "text PlayerName: Alice$");
        one.Do("point Connect", "click");
        Wait(true, "ConnectionStatus: JoinedLobby$");
        one.Do("point CreateRoom", "click");
        Wait(true, "ConnectionStatus: Joined$");
        two = new SecondPlayer("MAINMENU");
        Lobby(false);
        two.Do("type RoomName Alice's Room", "point JoinRoom", "click");
        Wait(false, "scene (LoadingSceneMulti|DragNDrop)");
        Wait(true, "scene (LoadingSceneMulti|DragNDrop)");

        // The quick connect screens: ConnectionManager finds no room and creates one, Executor joins it.
        PhotonNetwork.Disconnect();
        two.Dispose();
        one = new Play("SANDBOX", Keys);
        one.Do("point ConnectionConnect", "click");
        Wait(true, "ConnectionFeedback: .*create one.*in the room: 1$");
        two = new SecondPlayer("SANDBOX");
        two.Do("point ExecutorConnect", "click");
        // Player one runs no frames until then, or its loading screen would take player two along first.
        Wait(false, "ExecutorFeedback: .*in the room: 2$", false);
        Wait(true, "scene LoadingSceneMulti");
    }

    [Fact]
    public void Job13_OnlineLoading_WaitsForEveryPlayer()
    {
        Room();
        // Player one runs no frames: it is in the room but not ready, so player two stays at the loading screen.
        Wait(false, "scene LoadingSceneMulti", false);
        Thread.Sleep(2000);
        Assert.Contains("scene LoadingSceneMulti", two.Show());
        Wait(true, "scene DragNDrop");
        Wait(false, "scene DragNDrop");
    }

    [Fact]
    public void Job14_OnlineDeployment_MirrorsMovesAndDeploysBoth()
    {
        Deployment();
        float started = Number(one.Show(), "Player");
        Assert.InRange(started, 170f, 180f);

        // Each player moves a private in their own panel, player one deploys; its enemy panel follows player two's move.
        one.Do("point MyPanel/0|2/2", "press J", "point MyPanel/3|2", "press J", "point Deploy", "click");
        two.Do("point MyPanel/0|5/2", "press J", "point MyPanel/3|5", "press J");
        Until(() => GameObject.Find("EnemyPanel/3|5/2") != null);
        Assert.NotNull(GameObject.Find("EnemyPanel/3|5/2"));
        Assert.Null(GameObject.Find("EnemyPanel/0|5/2"));

        // The turn's time runs out for both: that deploys player two, not player one again; both go on to the
        // battle with the moved pieces, 21 a side.
        PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { ["TStart"] = PhotonNetwork.ServerTimestamp - 180000 });
        string board = Wait(true, @"BlackPrivate\S* at 3,5");
        Assert.Contains("WhitePrivate(Clone) at 3,2", board);
        Assert.Equal(42, Regex.Matches(board, "^piece ", RegexOptions.Multiline).Count);
        board = Wait(false, @"BlackPrivate\S* at 3,2");
        Assert.Contains("WhitePrivate(Clone) at 3,5", board);
    }

    [Fact]
    public void Job15_OnlineBattle_MovesOnBothBoardsAndLeaving()
    {
        Deployment();
        one.Do("point Deploy", "click");
        two.Do("point Deploy", "click");
        string board = Wait(true, @"BlackPrivate\S* at 4,5");
        Assert.Contains("WhitePrivate(Clone) at 4,2", board);
        board = Wait(false, @"BlackPrivate\S* at 4,2");
        Assert.Contains("WhitePrivate(Clone) at 4,5", board);
        Assert.Contains("text Turntable: Enemy Turn", board);
        Wait(true, "text Time: 0:0[3-9]$");

        // Both finished the deployment's turn: no move until PreGameTimer begins the battle's first turn.
        one.Do("look 4.5 2.5", "press J", "wait 0.5");
        Assert.Null(GameBoardManager.Instance.SelectedPiece);
        Until(() => GameObject.Find("Controller").GetComponent<PlayerTurnManager>().Turn == 2);

        // White (player one, the master client) selects and moves; it happens on both boards and the turn restarts.
        one.Do("look 4.5 2.5", "press J");
        Until(() => GameBoardManager.Instance.SelectedPiece != null);
        Assert.Equal("Private", GameBoardManager.Instance.SelectedPiece.tag);
        one.Do("look 4.5 3.5", "press J");
        Wait(true, "text Time: 0:0[01]$");
        Wait(false, @"BlackPrivate\S* at 4,3");
        board = Wait(true, "text Turn: 2$");
        Assert.Contains("WhitePrivate(Clone) at 4,3", board);
        Assert.Contains("text Turntable: Enemy Turn", board);

        // Not white's turn now: its selection does nothing. Black moves on both boards once its
        // "your turn" banner (the controller off for its 2 seconds) is gone.
        one.Do("look 4.5 3.5", "press J", "wait 0.5");
        Assert.Null(GameBoardManager.Instance.SelectedPiece);
        Wait(false, @"\A(?![\s\S]*director PlayerTurn)");
        two.Do("look 4.5 5.5", "press J", "wait 0.5", "look 4.5 4.5", "press J");
        Wait(true, @"BlackPrivate\S* at 4,4");
        Wait(false, @"WhitePrivate\S* at 4,4");

        // Player two quits the game: both end at the main menu; player one's next game shows the connection again.
        two.Do("press K", "point Quit", "click");
        Wait(false, "scene MAINMENU");
        Wait(true, "scene MAINMENU");
        Lobby(true);
        one.Do("point CreateRoom", "click");
        Wait(true, "ConnectionStatus: Joined$");
    }

    // Player one makes a room; player two asks to join any room.
    private void Room()
    {
        one = new Play("MAINMENU", Keys);
        Lobby(true);
        one.Do("point CreateRoom", "click");
        Wait(true, "ConnectionStatus: Joined$");
        two = new SecondPlayer("MAINMENU");
        Lobby(false);
        two.Do("point JoinRandom", "click");
    }

    // Both players in one room and at the deployment; player one hosts.
    private void Deployment()
    {
        Room();
        Wait(true, @"text Player: \d");
        Wait(false, @"text Player: \d");
    }

    // Main menu, Play, Multiplayer, Connect: the lobby.
    private void Lobby(bool first)
    {
        Send(first, "point Play", "click", "point Multiplayer", "click");
        Wait(first, "scene MultiplayerConnection");
        Send(first, "point Connect", "click");
        Wait(first, "ConnectionStatus: JoinedLobby$");
    }

    private void Send(bool first, params string[] commands)
    {
        if (first)
            one.Do(commands);
        else
            two.Do(commands);
    }

    // Runs player one's frames (unless paused) until the condition holds or 20 seconds have passed.
    private void Until(Func<bool> done, bool frames = true)
    {
        var end = DateTime.UtcNow.AddSeconds(40);
        while (!done() && DateTime.UtcNow < end)
        {
            if (frames)
                one.Do("wait 0.1");
            else
                Thread.Sleep(100);
        }
    }

    // Waits until the player's `show` has a line matching the pattern; returns that show.
    private string Wait(bool first, string pattern, bool frames = true)
    {
        var regex = new Regex(pattern, RegexOptions.Multiline);
        string shown = null;
        Until(() => regex.IsMatch(shown = first ? one.Show() : two.Show()), frames);
        Assert.Matches(regex, shown);
        return shown;
    }

    private static float Number(string shown, string text)
    {
        return float.Parse(Regex.Match(shown, "text " + text + @": ([\d.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
    }
}

// Player two: the example as a second process, commands on its standard input, `show` read from its output.
public class SecondPlayer : IDisposable
{
    private readonly Process process;
    private readonly List<string> lines = new List<string>();
    private readonly string prefs = Path.GetTempFileName();

    public SecondPlayer(string scene)
    {
        File.WriteAllText(prefs, OnlineTests.Keys);
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "example.dll") + "\" " + scene)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        info.Environment["PLAYERPREFS_FILE"] = prefs;
        process = Process.Start(info);
        process.OutputDataReceived += (sender, e) => Add(e.Data);
        process.ErrorDataReceived += (sender, e) => Add(e.Data);
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
    }

    public void Do(params string[] commands)
    {
        foreach (string command in commands)
            process.StandardInput.WriteLine(command);
        process.StandardInput.Flush();
    }

    // The lines of one `show`: from its scene line up to the marker after it (an unknown command's reply).
    public string Show()
    {
        int from;
        lock (lines)
            from = lines.Count;
        Do("show", "end");
        var until = DateTime.UtcNow.AddSeconds(10);
        while (DateTime.UtcNow < until)
        {
            lock (lines)
            {
                int end = lines.IndexOf("unknown command: end", from);
                if (end >= 0)
                {
                    int start = lines.FindLastIndex(end, line => line.StartsWith("scene "));
                    return string.Join("\n", lines.GetRange(start, end - start));
                }
            }
            Thread.Sleep(20);
        }
        return "";
    }

    public void Dispose()
    {
        if (!process.HasExited)
            process.Kill();
        process.WaitForExit();
        File.Delete(prefs);
    }

    private void Add(string line)
    {
        if (line != null)
        {
            lock (lines)
                lines.Add(line);
        }
    }
}
