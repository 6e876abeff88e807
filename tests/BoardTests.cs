using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : Play
{
    [Fact]
    public void Board2TracesByDraggingUndoesAndResetsToTheFiveNodeGraph()
    {
        Do("scene Board2");
        Drag(0, 1, 2);
        Assert.Equal(new[] { "Edge_0_1", "Edge_1_2" }, Traced("Board2"));
        Assert.True(Lit(2, "Board2"));
        Do("right");
        Assert.Equal(new[] { "Edge_0_1" }, Traced("Board2"));
        Assert.True(Lit(1, "Board2"));
        Do("middle");
        Assert.Empty(Traced("Board2"));
        Assert.Equal(new Vector3(0, 1, 0), At("Board2/Node_4").position);
    }

    [Fact]
    public void BoardBak2LoadsLevel1TracesThroughMouseEventUndoesAndResets()
    {
        Do("scene BoardBak2");
        var board = At("BoardBak2").GetComponent<BoardBak2>();
        Node Node(int n) => At("BoardBak2/Node_" + n).GetComponent<Node>();
        Assert.Equal(new Vector3(1, 1, -1), Node(4).transform.position);
        board.MouseEvent(BoardBak2.MouseEventType.Down, Node(0));
        board.MouseEvent(BoardBak2.MouseEventType.Entered, Node(1));
        board.MouseEvent(BoardBak2.MouseEventType.Entered, Node(2));
        board.MouseEvent(BoardBak2.MouseEventType.Up, Node(2));
        Do("wait 0");
        Assert.Equal(new[] { "Edge_0_1", "Edge_1_2" }, Traced("BoardBak2"));
        Do("right");
        Assert.Equal(new[] { "Edge_0_1" }, Traced("BoardBak2"));
        Do("middle");
        Assert.Empty(Traced("BoardBak2"));
        Assert.Equal(new Vector3(0, 1, 0), At("BoardBak2/Node_4").position);
    }

    [Fact]
    public void JsonHelperKeepsArraysUnderItems()
    {
        var json = JsonHelper.ToJson(Game.levels);
        Assert.StartsWith("{\"Items\":[", json);
        var levels = JsonHelper.FromJson<LevelData>(json);
        Assert.Equal(new[] { 8, 2 }, levels.Select(l => l.TotalGame));
        Assert.Equal("Level 2", levels[1].Name);
    }

    [Fact]
    public void DialogExitHidesItsDialog()
    {
        var dialog = new GameObject("Dialog");
        dialog.AddComponent<DialogExitScript>().onExitAnimation();
        Assert.False(dialog.activeSelf);
    }
}
