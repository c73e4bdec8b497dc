/*
 * Plays the game on the stubbed engine through a scripted Play, whose Do and Show return a text
 * dump of the scene, and checks scenes, pieces and labels from the campaign to the in-game menu.
 * Until, Walk and UntilWhiteMoves run frames of "wait 0.01" until a condition holds, then return
 * without failing, so a timeout only shows in the next assertion. Battle swaps the spawn lists in
 * PlayManager.Instance after the Deploy click and before the battle scene is active. Pieces,
 * Highlights and Text reduce the dump or the live scene to sorted strings, so assertions don't
 * depend on object order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 6-10: the campaign, deployment, the battle against the AI, the game's end, the in-game menu.
public class BoardTests
{
    /// <summary>
    /// Handed to every Play; it maps the names A_Key to D_Key to the keys A to D, and the tests
    /// press A to pick and place pieces and B for the in-game menu.
    /// </summary>
    internal const string Keys = "{\"A_Key\":\"A\",\"B_Key\":\"B\",\"C_Key\":\"C\",\"D_Key\":\"D\"}";

    internal static string Scene() => SceneManager.GetActiveScene().name;

    // Runs frames until the scene is active (two seconds at most); returns the scenes seen, the current one first.
    internal static string Until(Play p, string scene)
    {
        var seen = new List<string> { Scene() };
        // Stops on the first frame the wanted scene is active, or after 120 waits; a scene that
        // comes and goes within one wait is not recorded.
        for (int i = 0; i < 120 && Scene() != scene; i++)
        {
            p.Do("wait 0.01");
            if (seen.Last() != Scene())
                seen.Add(Scene());
        }
        return string.Join(" ", seen);
    }

    // The campaign from the main menu to the battle; given armies ("index|x|y" each) replace the deployed ones.
    internal static Play Battle(string mine = null, string enemy = null, bool ai = true)
    {
        var p = new Play("MAINMENU", Keys);
        p.Do("point Play", "click", "point Campaign", "click", "point StartCampaign", "click");
        Until(p, "DragNDrop");
        p.Do("point Deploy", "click");
        // Each entry is "index|x|y", the index into that side's PrefabList; entries are split on
        // spaces.
        if (mine != null)
        {
            PlayManager.Instance.mySpawnPieces = mine.Split(' ').ToList();
            PlayManager.Instance.enemyPieces = enemy.Split(' ').ToList();
        }
        Until(p, "SANPEDRO");
        p.Do("wait 0.01");
        // AiActive is static; Job09 turns it off so that only Walk moves the black pieces.
        AiPlayer.AiActive = ai;
        return p;
    }

    // Walks the piece at x,y to the next cell on its side's turn (taken if the other side has it), until it stops.
    internal static void Walk(Play p, int x, int y, int toX, int toY)
    {
        var board = GameBoardManager.Instance;
        bool white = board.ArmyPieces[x, y].isWhite;
        // Switching the turn to the piece's side first lets one side walk several times in a row,
        // as in 4,6>4,7 4,7>4,6 4,6>4,7.
        if (board.IsWhiteTurn != white)
            board.ChangeTurn();
        board.SelectPiece(x, y, white);
        board.MovePiece(toX, toY, white);
        for (int i = 0; i < 300 && board.IsMoving; i++)
            p.Do("wait 0.01");
    }

    // Runs frames until the white side's turn is back and nothing walks (the AI has answered), eight seconds at most.
    internal static void UntilWhiteMoves(Play p)
    {
        var board = GameBoardManager.Instance;
        // Returns after 400 waits even if the AI never answers, as Walk gives up after 300; the
        // assertions that follow then fail.
        for (int i = 0; i < 400 && !(board.IsWhiteTurn && !board.IsMoving); i++)
            p.Do("wait 0.01");
    }

    // The pieces `show` lists, as "WhiteFlag 4,0", sorted.
    internal static string Pieces(string shown) => string.Join(" ", Regex.Matches(shown, @"piece \S+ (\S+)\(Clone\) at (\d+,\d+)")
        .Select(m => m.Groups[1] + " " + m.Groups[2]).OrderBy(s => s, StringComparer.Ordinal));

    /// <summary>
    /// Cells of the highlight markers, x from position.x and y from position.z, truncated;
    /// selecting the piece at 4,2 gives its four neighbours.
    /// </summary>
    internal static string Highlights() => string.Join(" ", UnityEngine.Object.FindObjectsOfType<Transform>()
        .Where(t => t.name == "Highlight(Clone)").Select(t => (int)t.position.x + "," + (int)t.position.z).OrderBy(s => s, StringComparer.Ordinal));

    /// <summary>
    /// Takes the rest of a "text Name: value" line; with no such line the group is empty and the
    /// result is "".
    /// </summary>
    private static string Text(string shown, string name) => Regex.Match(shown, "text " + name + ": (.*)").Groups[1].Value.TrimEnd();

    [Fact]
    public void Job06_Campaign_FromMainMenuThroughTheBattleBackToMainMenu()
    {
        var p = new Play("MAINMENU", Keys);
        p.Do("point Play", "click", "point Campaign", "click", "point StartCampaign", "click");
        var slider = GameObject.Find("Slider").GetComponent<Slider>();
        var progress = new List<string>();
        // Reads the slider at least once and stops on the first frame the loading scene is gone.
        do
        {
            p.Do("wait 0.01");
            progress.Add(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
        }
        while (Scene() == "LoadingSceneSingle");
        Assert.Equal("0 0.33 0.67 1", string.Join(" ", progress));
        Assert.Equal("SEQ1 LoadingSceneSingle DragNDrop", Until(p, "DragNDrop"));

        p.Do("point Deploy", "click");
        // On the white side index 0 is the flag and 2 the private, on the black side 0 the flag
        // and 14 the five-star general (the names Job08 checks), so the white private at 4,5
        // stands next to the black flag at 4,6.
        PlayManager.Instance.mySpawnPieces = new List<string> { "0|4|0", "2|4|5" };
        PlayManager.Instance.enemyPieces = new List<string> { "0|4|6", "14|0|7" };
        Assert.Equal("LoadingSceneSingle SANPEDRO", Until(p, "SANPEDRO"));

        // The private takes the flag: a win; OK goes on to aftergame, the sequence's end, and back to the main menu.
        p.Do("wait 0.01", "look 4.5 5.5", "press A", "look 4.5 6.5", "press A", "wait 1", "point OK", "click");
        Assert.Equal("LoadingSceneSingle aftergame LoadingSceneSingle MAINMENU", Until(p, "MAINMENU"));
    }

    [Fact]
    public void Job07_Deployment_PlaceAPieceCountDownDeployWhenTimeRunsOut()
    {
        var p = new Play("DragNDrop", Keys);
        var flag = GameObject.Find("0").GetComponent<Image>();
        p.Do("wait 0.5");
        Assert.InRange(float.Parse(GameObject.Find("Player").GetComponent<TextMesh>().text, CultureInfo.InvariantCulture), 58f, 59.7f);

        // Pointing at the image named 0 and pressing A picks that piece; pressing A over cell 5|0
        // moves the image under it, which later gives the spawn entry 0|5|0.
        p.Do("point 0", "press A");
        Assert.Equal(Color.green, flag.color);
        p.Do("point 5|0", "press A");
        Assert.Equal("5|0", flag.transform.parent.name);

        // The 60 seconds run out: Deploy turns both panels into spawn lists and the battle shows them.
        typeof(Player).GetField("lastExcutionTime", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(Player.Instance, Environment.TickCount - 60000);
        // Setting lastExcutionTime to 60000 ms before Environment.TickCount makes the next frame
        // find the time spent, with no click on Deploy.
        Assert.Equal("DragNDrop SANPEDRO", Until(p, "SANPEDRO"));
        string shown = p.Do("wait 0.01");
        List<string> mine = PlayManager.Instance.mySpawnPieces, enemy = PlayManager.Instance.enemyPieces;
        Assert.Contains("0|5|0", mine);
        Assert.Equal(42, mine.Count + enemy.Count);
        // Turns each "index|x|y" into "PrefabName x,y" through that side's PrefabList, the form
        // Pieces gives once "(Clone)" is stripped.
        IEnumerable<string> Spawned(BasePlayer side, List<string> list) => list.Select(s => s.Split('|'))
            .Select(d => side.PrefabList[int.Parse(d[0])].name + " " + d[1] + "," + d[2]);
        var expected = Spawned(HumanPlayer.Instance, mine).Concat(Spawned(AiPlayer.Instance, enemy)).OrderBy(s => s, StringComparer.Ordinal);
        Assert.Equal(string.Join(" ", expected), Pieces(shown));
    }

    [Fact]
    public void Job08_BattleAgainstAi_SelectWalkTheTurnPassesTheAiAnswers()
    {
        // White private at 4,2 and flag at 4,0; black five-star general at 8,7 and flag at 0,7.
        var p = Battle("2|4|2 0|4|0", "14|8|7 0|0|7");
        string shown = p.Show();
        Assert.Equal("Black5StarGeneral 8,7 BlackFlag 0,7 WhiteFlag 4,0 WhitePrivate 4,2", Pieces(shown));
        Assert.Equal("Your Turn", Text(shown, "Turntable"));

        p.Do("look 4.5 2.5", "press A");
        Assert.Equal("3,2 4,1 4,3 5,2", Highlights());
        var pooling = GameObject.Find("RankPicture").GetComponent<PiecePooling>();
        Assert.Same(pooling.imageList[2], pooling.GetComponent<Image>().sprite);

        p.Do("look 4.5 3.5", "press A");
        for (int i = 0; i < 300 && GameBoardManager.Instance.IsMoving; i++)
            p.Do("wait 0.01");
        shown = p.Show();
        string afterMine = Pieces(shown);
        Assert.Equal("Black5StarGeneral 8,7 BlackFlag 0,7 WhiteFlag 4,0 WhitePrivate 4,3", afterMine);
        Assert.Equal("Enemy Turn 1", Text(shown, "Turntable") + " " + Text(shown, "Moves"));
        Assert.Equal("", Highlights());
        shown = p.Do("wait 0.01");
        Assert.Equal("2 2", Text(shown, "Turn") + " " + Text(shown, "PiecesLeft"));
        Assert.Matches(@"^\d+:\d+ \d+:\d+$", Text(shown, "Time") + " " + Text(shown, "Clock"));

        UntilWhiteMoves(p);
        shown = p.Do("wait 0.01");
        Assert.NotEqual(afterMine, Pieces(shown));
        Assert.Contains("WhitePrivate 4,3", Pieces(shown));
        Assert.Equal("Your Turn 3 2 2", Text(shown, "Turntable") + " " + Text(shown, "Turn") + " " + Text(shown, "Moves") + " " + Text(shown, "PiecesLeft"));
    }

    // A captured flag, or a flag on the far row that survives the next move, ends the game once; a flag that
    // leaves the far row counts again when it comes back; OK goes on.
    [Theory]
    [InlineData("0|4|6", "0|4|7 2|0|7", "4,6>4,7", "Congratulations!! You Win!", "BlackPrivate 0,7 WhiteFlag 4,7")]
    [InlineData("0|4|6", "2|4|7", "4,6>4,7", "You Lose", "BlackPrivate 4,7")]
    [InlineData("0|4|6", "2|0|7", "4,6>4,7 0,7>0,6", "Congratulations!! You Win!", "BlackPrivate 0,6 WhiteFlag 4,7")]
    [InlineData("0|4|6", "2|3|7", "4,6>4,7 3,7>4,7", "You Lose", "BlackPrivate 4,7")]
    [InlineData("0|4|6", "2|3|7", "4,6>4,7 4,7>4,6 4,6>4,7 3,7>4,7", "You Lose", "BlackPrivate 4,7")]
    [InlineData("0|4|6", "2|0|7", "4,6>4,7 0,7>0,6 0,6>0,5", "Congratulations!! You Win!", "BlackPrivate 0,5 WhiteFlag 4,7")]
    [InlineData("2|8|0", "0|4|1", "8,0>8,1 4,1>4,0 8,1>8,2", "You Lose", "BlackFlag 4,0 WhitePrivate 8,2")]
    public void Job09_GameEnd_FlagCapturedOrHome_NotificationAndOk(string mine, string enemy, string walks, string message, string pieces)
    {
        var p = Battle(mine, enemy, ai: false);
        // Each walk "x,y>toX,toY" splits on ',' and '>' into four numbers; in the last case white
        // goes 8,0>8,1, the black flag 4,1>4,0 onto white's back row, then white 8,1>8,2, so the
        // flag has survived a move and white loses.
        foreach (int[] w in walks.Split(' ').Select(s => s.Split(',', '>').Select(int.Parse).ToArray()))
            Walk(p, w[0], w[1], w[2], w[3]);
        string shown = p.Do("wait 0.01");
        Assert.Equal(message, Text(shown, "NotificationText").Trim(' ', '/'));
        Assert.Equal(pieces, Pieces(shown));
        Assert.DoesNotContain("text Moves", shown);

        p.Do("point OK", "click");
        // After a loss OK goes straight to the loading screen and the main menu; after a win it
        // passes through aftergame first.
        string after = message == "You Lose" ? "" : " aftergame LoadingSceneSingle";
        Assert.Equal("LoadingSceneSingle" + after + " MAINMENU", Until(p, "MAINMENU"));
    }

    [Fact]
    public void Job10_InGameMenu_BTogglesMenuAndWalking_OptionProceedQuit()
    {
        var p = Battle();
        var walk = GameObject.Find("Player").GetComponent<walkscript>();
        string State(params string[] commands)
        {
            p.Do(commands);
            // The menu and the key mapping count as open while objects named Continue and A_Key
            // can be found.
            return (GameObject.Find("Continue") ? "menu " : "") + (GameObject.Find("A_Key") ? "mapping " : "") + (walk.enabled ? "walking" : "still");
        }
        Assert.Equal("walking", State("axis JoystickYAxis 1", "wait 0.2", "axis JoystickYAxis 0"));
        // The camera stays 1.5 above the player; == on Vector3 allows a tiny error.
        Assert.True(Camera.main.transform.position - walk.transform.position == new Vector3(0, 1.5f, 0));
        Assert.Equal("menu still", State("press B"));
        Assert.Equal("walking", State("press B"));
        Assert.Equal("menu still", State("press B"));
        Assert.Equal("walking", State("point Continue", "click"));
        // B opens the menu again and Option turns it into the key mapping; from there both B and
        // Proceed lead back to the menu, not to walking.
        Assert.Equal("mapping still", State("press B", "point Option", "click"));
        Assert.Equal("menu still", State("press B"));
        Assert.Equal("mapping still", State("point Option", "click"));
        Assert.Equal("menu still", State("point Proceed", "click"));
        p.Do("point Quit", "click");
        Assert.Equal("LoadingSceneSingle MAINMENU", Until(p, "MAINMENU"));
    }
}
