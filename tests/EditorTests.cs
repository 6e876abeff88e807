using UnityEngine;
using Xunit;

public class EditorTests : Play
{
    [Fact]
    public void DropdownsStoreTheGridThatResetBuilds()
    {
        Do("scene BoardEditor", "choose Canvas/GameUI/TopPanel/DropdownX 0", "choose Canvas/GameUI/TopPanel/DropdownY 1");
        Assert.Equal("11/11", TextAt("Canvas/GameUI/TopPanel/Grid"));
        PlayerPrefs.SetInt("_level", 3);
        Do("click Canvas/GameUI/BottomPanel/Reset");
        Assert.Equal("5/6", TextAt("Canvas/GameUI/TopPanel/Grid"));
        Assert.Equal("3", TextAt("Canvas/GameUI/TopPanel/Number"));
        Assert.True(Shown("EditorBoard/DummyGroup/DummyNode_4_5"));
        Assert.Null(At("EditorBoard/DummyGroup/DummyNode_5_0"));
        Do("middle");
        Assert.Equal("9", TextAt("Canvas/GameUI/TopPanel/Hints/Button/Hints"));
    }
}
