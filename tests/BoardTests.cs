/*
 * Exercises two earlier board scripts, Board2 and BoardBak2, through the commands and helpers of
 * Play, plus JsonHelper and the dialog exit script. Board2 is moved with the same press, enter and
 * release commands as the game board, while BoardBak2 is fed MouseEvent calls by Trace. Load
 * writes a level text into a fresh temporary folder, makes it the working directory while "scene"
 * runs, then restores the directory and deletes the folder. The board therefore has to read its
 * level while the scene opens.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : Play
{
    // A double edge 0-1, one-way edges 1 to 2 and 2 to 1, and a one-way edge 3 to 2 stored from 2:
    // five passes, traced only as 3, 2, 1, 0, 1, 2.
    public const string OneWayBothWays = "4|3|3\n0,0|1,0|2,0|2,1\n0,1,2,0|1,2,1,1|1,2,1,-1|2,3,1,-1";

    // Opens an earlier board on a level of its own in Assets/Levels/Level_1.
    static void Load(string board, string level)
    {
        // The working directory is saved so it can be restored; the relative path written below
        // only resolves inside the new temporary folder.
        var home = Environment.CurrentDirectory;
        var dir = Directory.CreateTempSubdirectory().FullName;
        Environment.CurrentDirectory = dir;
        try
        {
            Directory.CreateDirectory("Assets/Levels");
            File.WriteAllText("Assets/Levels/Level_1", level);
            Do("scene " + board);
        }
        finally
        {
            // The finally block restores the directory and deletes the folder recursively even
            // when opening the scene throws.
            Environment.CurrentDirectory = home;
            Directory.Delete(dir, true);
        }
    }

    /// <summary>
    /// Lists the names of reference edges drawn from the level, in child order, as opposed to the
    /// traced Edge_ segments that Traced collects.
    /// </summary>
    static string[] RefEdges(string board)
    {
        return At(board).Cast<Transform>().Select(t => t.name).Where(n => n.StartsWith("RefEdge_")).ToArray();
    }

    // BoardBak2's nodes report to no board, so its moves are handed to MouseEvent.
    static void Trace(params int[] nodes)
    {
        var board = At("BoardBak2").GetComponent<BoardBak2>();
        Node Node(int n) => At("BoardBak2/Node_" + n).GetComponent<Node>();
        // The first node gets Down, each later node gets Entered, and the last node also gets Up,
        // which mirrors what Drag does with commands.
        board.MouseEvent(BoardBak2.MouseEventType.Down, Node(nodes[0]));
        foreach (var n in nodes.Skip(1)) board.MouseEvent(BoardBak2.MouseEventType.Entered, Node(n));
        board.MouseEvent(BoardBak2.MouseEventType.Up, Node(nodes.Last()));
        Do("wait 0");
    }

    [Fact]
    public void Board2TracesByDraggingUndoesAndResetsToTheFiveNodeGraph()
    {
        Do("scene Board2");
        Drag(0, 1, 2);
        Assert.Equal(new[] { "Edge_0_1", "Edge_1_2" }, Traced("Board2"));
        // Node 2 is lit because the trace ended there and it is the active node.
        Assert.True(Lit(2, "Board2"));
        Do("right");
        Assert.Equal(new[] { "Edge_0_1" }, Traced("Board2"));
        Assert.True(Lit(1, "Board2"));
        Do("middle");
        Assert.Empty(Traced("Board2"));
        // After a reset, Node_4 is back at (0,1,0), the position of the fresh five-node graph.
        Assert.Equal(new Vector3(0, 1, 0), At("Board2/Node_4").position);
    }

    [Fact]
    public void BoardBak2LoadsLevel1TracesThroughMouseEventUndoesAndResets()
    {
        Do("scene BoardBak2");
        Assert.Equal(new Vector3(1, 1, -1), At("BoardBak2/Node_4").position);
        Trace(0, 1, 2);
        Assert.Equal(new[] { "Edge_0_1", "Edge_1_2" }, Traced("BoardBak2"));
        Do("right");
        Assert.Equal(new[] { "Edge_0_1" }, Traced("BoardBak2"));
        Do("middle");
        Assert.Empty(Traced("BoardBak2"));
        Assert.Equal(new Vector3(0, 1, 0), At("BoardBak2/Node_4").position);
    }

    [Fact]
    public void EarlierBoardsDrawCountAndTraceEveryPassOfDoubleAndOneWayEdges()
    {
        // The four edge entries give three drawn lines: the double 0-1 line, one shared line for
        // both one-way edges between 1 and 2, and a line named from 2 to 3.
        var refEdges = new[] { "RefEdge_0_1", "RefEdge_1_2", "RefEdge_2_3" };
        Load("Board2", OneWayBothWays);
        Assert.Equal(refEdges, RefEdges("Board2"));
        // The moves 3→2, 2→1, 1→0, 0→1 and 1→2 are five passes: both one-way edges, the double
        // edge twice, and the other one-way edge.
        Drag(3, 2, 1, 0, 1, 2);
        Assert.Equal(5, Traced("Board2").Length);
        // The trace ends on node 2, so this check expects the completed board to light node 3 as
        // well.
        Assert.True(Lit(3, "Board2"));

        Load("BoardBak2", OneWayBothWays);
        Assert.Equal(refEdges, RefEdges("BoardBak2"));
        Trace(3, 2, 1, 0, 1, 2);
        Assert.Equal(5, Traced("BoardBak2").Length);
        Assert.True(Lit(3, "BoardBak2"));
    }

    [Fact]
    public void EarlierBoardsResetAnyLevelToAFreshFiveNodeGraph()
    {
        foreach (var board in new[] { "Board2", "BoardBak2" })
        {
            // The method groups pick the right way of tracing for each board, with the same array
            // argument.
            Action<int[]> trace = board == "Board2" ? Drag : Trace;
            Load(board, OneWayBothWays);
            trace(new[] { 3, 2 });
            // "right" runs on a board just reset with nothing traced; Dispose would fail the test
            // if it logged an exception.
            Do("middle", "right");
            Assert.Equal(new Vector3(0, 1, 0), At(board + "/Node_4").position);
            // The reset throws away the loaded level: six reference edges, against three for
            // OneWayBothWays.
            Assert.Equal(6, RefEdges(board).Length);
            // Seven nodes make six moves, one for each of the six edges; node 0 is lit though the
            // trace ends on 3.
            trace(new[] { 1, 0, 2, 3, 4, 1, 3 });
            Assert.True(Lit(0, board));
        }
    }

    [Fact]
    public void JsonHelperKeepsArraysUnderItems()
    {
        var json = JsonHelper.ToJson(Game.levels);
        // The array is wrapped in an object under "Items" because JsonUtility cannot serialise a
        // top-level array.
        Assert.StartsWith("{\"Items\":[", json);
        var levels = JsonHelper.FromJson<LevelData>(json);
        // Game.levels holds two levels, with 8 and 2 games.
        Assert.Equal(new[] { 8, 2 }, levels.Select(l => l.TotalGame));
        Assert.Equal("Level 2", levels[1].Name);
    }

    [Fact]
    public void DialogExitHidesItsDialog()
    {
        var dialog = new GameObject("Dialog");
        // onExitAnimation deactivates the GameObject that carries the script.
        dialog.AddComponent<DialogExitScript>().onExitAnimation();
        Assert.False(dialog.activeSelf);
    }
}
