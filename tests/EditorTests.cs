/*
 * Drives the BoardEditor scene. Place holds LeftControl while clicking a dummy grid dot, which
 * adds a node there. Edges are drawn by dragging from a node with F, W or B held. Export writes
 * the level text into DesignedByMe, and Reset rebuilds the grid at the size and number that the
 * dropdowns and "_level" give.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EditorTests : Play
{
    static void Place(string dot)
    {
        Do("hold LeftControl", "press " + dot, "release", "drop LeftControl");
    }

    [Fact]
    public void ExportWritesThePlacedNodesAndTheDrawnEdges()
    {
        Do("scene BoardEditor");
        Place("DummyNode_0_0");
        Place("DummyNode_2_0");
        Place("DummyNode_2_2");
        Do("press Node_0", "hold F", "enter Node_1", "drop F", "hold W", "enter Node_2", "drop W",
            "hold B", "enter Node_0", "drop B", "release", "right");
        Place("DummyNode_0_2");
        Assert.True(Shown("EditorBoard/Node_2"));
        Do("click Canvas/GameUI/TopPanel/Export");
        var file = Path.Combine(Application.dataPath, "DesignedByMe", "Game_0.txt");
        Assert.Equal("4|11|11\n0,0|2,0|2,2|0,2\n0,1,1,1|1,2,2,0", File.ReadAllText(file));
        File.Delete(file);
    }

    [Fact]
    public void DropdownsStoreTheGridThatResetBuilds()
    {
        Do("scene BoardEditor", "choose Canvas/GameUI/TopPanel/DropdownX 0", "choose Canvas/GameUI/TopPanel/DropdownY 1");
        Assert.Equal("11/11", TextAt("Canvas/GameUI/TopPanel/Grid"));
        PlayerPrefs.SetInt("_level", 3);
        Do("click Canvas/GameUI/BottomPanel/Reset");
        Assert.Equal("5/6", TextAt("Canvas/GameUI/TopPanel/Grid"));
        Assert.Equal("3", TextAt("Canvas/GameUI/TopPanel/Number"));
        // A 5 by 6 grid has dots from 0_0 to 4_5, so DummyNode_5_0 lies outside it.
        Assert.True(Shown("EditorBoard/DummyGroup/DummyNode_4_5"));
        Assert.Null(At("EditorBoard/DummyGroup/DummyNode_5_0"));
        Do("middle");
        Assert.Equal("9", TextAt("Canvas/GameUI/TopPanel/Hints/Button/Hints"));
    }
}
