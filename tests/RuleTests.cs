using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static BoardTests;

// The rules the board jobs rest on: ranks, moves, the AI's choices, deployment, the scene sequences.
public class RuleTests
{
    // The armies' prefabs in index order, as the spawn lists ("index|x|y") name them.
    private static readonly string[] Ranks =
    {
        "Flag", "Spy", "Private", "Sergeant", "2ndLieutenant", "1stLieutenant", "Captain", "Major",
        "LtColonel", "Colonel", "1StarGeneral", "2StarGeneral", "3StarGeneral", "4StarGeneral", "5StarGeneral",
    };

    // A white piece of the rank walks into a black stronger one, a weaker one, an equal one and, when none of
    // these is a spy, into a spy: the stronger and the spy stay, the weaker goes, equals remove each other.
    [Theory]
    [InlineData("Spy", "Private", "5StarGeneral")]
    [InlineData("Private", "Sergeant", "Spy")]
    [InlineData("Sergeant", "2ndLieutenant", "Private")]
    [InlineData("2ndLieutenant", "1stLieutenant", "Sergeant")]
    [InlineData("1stLieutenant", "Captain", "2ndLieutenant")]
    [InlineData("Captain", "Major", "1stLieutenant")]
    [InlineData("Major", "LtColonel", "Captain")]
    [InlineData("LtColonel", "Colonel", "Major")]
    [InlineData("Colonel", "1StarGeneral", "LtColonel")]
    [InlineData("1StarGeneral", "2StarGeneral", "Colonel")]
    [InlineData("2StarGeneral", "3StarGeneral", "1StarGeneral")]
    [InlineData("3StarGeneral", "4StarGeneral", "2StarGeneral")]
    [InlineData("4StarGeneral", "5StarGeneral", "3StarGeneral")]
    [InlineData("5StarGeneral", "Spy", "4StarGeneral")]
    public void Ranks_StrongerAndSpyWin_EqualsRemoveEachOther(string rank, string stronger, string weaker)
    {
        var rivals = new List<string> { stronger, weaker, rank };
        if (!rivals.Contains("Spy"))
            rivals.Add("Spy");
        int attacker = Array.IndexOf(Ranks, rank);
        string mine = string.Join(" ", rivals.Select((r, k) => attacker + "|" + 2 * k + "|3"));
        string enemy = string.Join(" ", rivals.Select((r, k) => Array.IndexOf(Ranks, r) + "|" + 2 * k + "|4"));
        var p = Battle(mine, enemy, ai: false);
        for (int k = 0; k < rivals.Count; k++)
            Walk(p, 2 * k, 3, 2 * k, 4);

        var left = rivals.Select((r, k) => r == weaker ? "White" + rank + " " + 2 * k + ",4" : r == rank ? null : "Black" + r + " " + 2 * k + ",4");
        Assert.Equal(string.Join(" ", left.Where(s => s != null).OrderBy(s => s, StringComparer.Ordinal)), Pieces(p.Show()));
    }

    private static string Cells(bool[,] moves) => string.Join(" ", Enumerable.Range(0, 9).SelectMany(x => Enumerable.Range(0, 8)
        .Where(y => moves[x, y]).Select(y => x + "," + y)));

    // Possible moves (highlighted on selection), attack moves and escape moves at the edges, beside own and enemy pieces.
    [Theory]
    [InlineData(0, 0, "0,1", "0,1", "")]
    [InlineData(8, 3, "7,3 8,2 8,4", "8,4", "7,3 8,2")]
    [InlineData(4, 4, "3,4 4,5 5,4", "4,5", "3,4 5,4")]
    [InlineData(8, 7, "8,6", "", "8,6")]
    public void Piece_PossibleAttackAndEscapeMoves(int x, int y, string possible, string attack, string escape)
    {
        Battle("2|0|0 2|1|0 2|8|3 2|4|4 2|4|3", "2|0|1 2|8|4 2|4|5 2|8|7 2|7|7", ai: false);
        var board = GameBoardManager.Instance;
        GamePieces piece = board.ArmyPieces[x, y];
        if (board.IsWhiteTurn != piece.isWhite)
            board.ChangeTurn();
        board.SelectPiece(x, y, piece.isWhite);
        Assert.Equal(possible, Highlights());
        Assert.Equal(attack, Cells(piece.AttackMoves()));
        Assert.Equal(escape, Cells(piece.EscapeMoves()));
    }

    // The AI's 5-star general beside or near a white private, with all its pieces or after losing two of three:
    // with over 40% left it attacks an enemy beside it, else just moves; with less it escapes, to the cell
    // towards the white side when free, never into an enemy.
    [Theory]
    [InlineData("14|4|4", "4,3")]
    [InlineData("14|4|4 2|0|7 2|8|7", "3,4 4,5 5,4")]
    [InlineData("14|4|5 2|0|7 2|8|7", "4,4")]
    [InlineData("14|4|5", "3,5 4,4 4,6 5,5")]
    public void Ai_AttacksEscapesOrMoves(string enemy, string cells)
    {
        var p = Battle("2|4|3", enemy);
        foreach (GameObject lost in AiPlayer.Instance.ActiveList.Skip(1).ToList())
            Arbiter.RemoveObject(false, lost);
        GameBoardManager.Instance.ChangeTurn();
        UntilWhiteMoves(p);
        string shown = p.Do("wait 0.01");
        Assert.Contains(Pieces(shown), cells.Split(' ').Select(c => "Black5StarGeneral " + c + (c == "4,3" ? "" : " WhitePrivate 4,3")));
    }

    // The AI's normal move picks any of its pieces, the last in its list too.
    [Fact]
    public void Ai_PicksEachOfItsPieces()
    {
        Battle("0|4|0", "2|0|7 2|8|7", ai: false);
        var board = GameBoardManager.Instance;
        var picked = new HashSet<int>();
        for (int i = 0; i < 20; i++)
        {
            board.ChangeTurn();
            new AiMoveMode().NormalMove();
            picked.Add(board.SelectedPiece.CurrentX);
            board.StopCoroutine();
        }
        Assert.Equal(new[] { 0, 8 }, picked.OrderBy(x => x));
    }

    // Selecting and placing in DragNDrop, seen in the spawn lists ("index|x|y") that Deploy makes of the cells
    // 1|0 (the 4-star general), 4|0 (the flag) and 5|0 (empty).
    [Theory]
    [InlineData("point 0,press A,point 5|0,press A,point 13,press A,point 4|0,press A", "13|4|0 0|5|0")]
    [InlineData("point 0,press A,point 3|1,press A,point 5|0,press A", "13|1|0 0|5|0")]
    [InlineData("point 0,press A,press A,point 5|0,press A", "13|1|0 0|4|0")]
    [InlineData("other item,point 5|0,press A", "13|1|0 0|4|0")]
    [InlineData("point 0,press A,other slot,point 5|0,press A", "13|1|0 0|5|0")]
    public void Player_SelectsOwnItems_PlacesThemInOwnEmptySlots(string actions, string cells)
    {
        var p = new Play("DragNDrop", Keys);
        foreach (string action in actions.Split(','))
        {
            if (action == "other item")
                Player.Instance.SelectItem(GameObject.Find("EnemyPanel").transform.GetChild(1).GetChild(0).gameObject, false);
            else if (action == "other slot")
                Player.Instance.SetSlot(GameObject.Find("3|7").transform, false);
            else
                p.Do(action);
        }
        p.Do("point Deploy", "click");
        Assert.Equal(cells, string.Join(" ", PlayManager.Instance.mySpawnPieces.Where(s => s.EndsWith("|1|0") || s.EndsWith("|4|0") || s.EndsWith("|5|0"))));
        Assert.Equal(21, PlayManager.Instance.mySpawnPieces.Count);
    }

    [Theory]
    [InlineData(false, 0, false, "SEQ1")]
    [InlineData(false, 3, false, "aftergame")]
    [InlineData(false, 4, false, "MAINMENU")]
    [InlineData(false, 1, true, "MAINMENU")]
    [InlineData(true, 0, false, "MultiplayerConnection")]
    [InlineData(true, 2, false, "MULTIPLAYER")]
    [InlineData(true, 3, false, "MAINMENU")]
    public void SceneLoaderManager_FollowsItsSequence_EndOrResetLeadsToMainMenu(bool online, int moves, bool reset, string scene)
    {
        new Play("MAINMENU");
        var loader = SceneLoaderManager.Instance;
        if (online)
            loader.SelectMultiPlayer();
        else
            loader.SelectSequence1();
        for (int i = 0; i < moves; i++)
            loader.MoveToNextScene(false);
        if (reset)
            loader.Reset();
        Assert.Equal(scene, loader.CurrentScene());
        Assert.Equal(scene == "MAINMENU", loader.IsSceneListNull());
    }
}
