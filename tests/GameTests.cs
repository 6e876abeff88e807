/*
 * Plays the game scene end to end. Open puts a level and game on the manager and reloads
 * GameScene, and Drag traces through press, enter and release commands. The checks read the traced
 * Edge_ children, the NodeAnimation on lit nodes, the active state of panels, texts and
 * PlayerPrefs. The tests cover win timing, one-way and double edges, undo, hints, the win panel
 * buttons, moving on through games and levels, the rate prompt and tutorials.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void TracingEveryEdgeLightsTheNodesAndShowsTheWinPanelASecondLater()
    {
        // Sound is switched on so that the Complete clip can be seen playing.
        PlayerPrefs.SetInt("sound", 1);
        var theme = Game.activeTheme;
        Open(1, 1);
        Assert.Equal(5, At("Board").Cast<Transform>().Count(t => t.name.StartsWith("RefEdge_")));
        // The five moves trace the five reference edges of level 1, game 1.
        Drag(0, 1, 2, 0, 3, 2);
        Assert.All(new[] { 0, 1, 2, 3 }, n => Assert.True(Lit(n)));
        Assert.True(SoundManager.instance.sources[(int)SoundManager.Sound.Complete].isPlaying);
        // The win panel appears between 0.8 and 1.1 seconds after the last pass.
        Do("wait 0.8");
        Assert.False(Shown("Canvas/WinPanel"));
        Do("wait 0.3");
        Assert.True(Shown("Canvas/WinPanel"));
        Assert.Contains(TextAt("Canvas/WinPanel/Body/TextPanel/Text"), Constant.WIN_MESSAGE);
        Assert.Equal(9, PlayerPrefs.GetInt("RateCount"));
        // Winning switches to another theme object.
        Assert.NotSame(theme, Game.activeTheme);
    }

    [Fact]
    public void OneWayEdgeIsTracedAlongItsArrowOnly()
    {
        Open(1, 3);
        Assert.NotNull(At("Board/RefEdge_0_1").GetComponentInChildren<EdgeDirection>());
        // A drag against the arrow adds nothing; the same drag along it adds Edge_0_1.
        Drag(1, 0);
        Assert.Empty(Traced());
        Drag(0, 1);
        Assert.Equal(new[] { "Edge_0_1" }, Traced());
    }

    [Fact]
    public void OneWayEdgesBothWaysBetweenTwoNodesAreEachTracedAndHinted()
    {
        // The shared OneWayBothWays level is written as level 9, game 1 under Resources and
        // removed in finally.
        var dir = Path.Combine(Application.dataPath, "Resources", "Levels", "Level_9");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "Game_1.txt"), BoardTests.OneWayBothWays);
        try
        {
            Open(9, 1);
            Do("middle", "click Canvas/InfoDialog/ConfirmHint(Clone)/Yes", "wait 5");
            // The hint traces four passes along the way 3, 2, 1, 0, 1, so one pass is left.
            Assert.Equal(new[] { "Edge_3_2", "Edge_2_1", "Edge_1_0", "Edge_0_1" }, Traced());
            // The drag from 1 to 2 adds the fifth and last pass.
            Drag(1, 2);
            Assert.Equal(5, Traced().Length);
            Assert.True(Lit(3));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void DoubleEdgeTakesTwoPasses()
    {
        Open(1, 7);
        Assert.NotNull(At("Board/RefEdge_0_1").GetComponent<LineRenderer>().material.mainTexture);
        // Three moves give only two segments: after 0→1 and 1→0 the double edge is used up, so the
        // final 0→1 adds nothing.
        Drag(0, 1, 0, 1);
        Assert.Equal(new[] { "Edge_0_1", "Edge_1_0" }, Traced());
    }

    [Fact]
    public void UndoGivesTheLastPassBackAndMovesTheActiveNodeBack()
    {
        Open(1, 2);
        Drag(0, 1, 2);
        Do("click Canvas/GameUI/BottomPanel/Undo");
        Assert.Equal(new[] { "Edge_0_1" }, Traced());
        Assert.True(Lit(1));
        Assert.False(Lit(2));
        // After tracing 1→2 again, each "right" removes one pass: first 1_2, then 0_1. With
        // nothing traced, no node stays lit.
        Drag(1, 2);
        Do("right");
        Assert.Equal(new[] { "Edge_0_1" }, Traced());
        Do("right");
        Assert.Empty(Traced());
        Assert.False(Lit(0));
    }

    [Fact]
    public void HintSpendsOneAndTracesUpToFourSteps()
    {
        Open(1, 2);
        Do("middle");
        // The count shown before confirming is 10, and it drops to 9 once the hint is used.
        Assert.Equal("You have 10 hints left", TextAt("Canvas/InfoDialog/ConfirmHint(Clone)/Text"));
        Do("click Canvas/InfoDialog/ConfirmHint(Clone)/Yes", "wait 5");
        Assert.Equal(9, PlayerPrefs.GetInt("hints"));
        Assert.Equal("9", TextAt("Canvas/GameUI/TopPanel/Hints/Button/Hints"));
        Assert.Equal(4, Traced().Length);
        Assert.False(Shown("Canvas/InfoDialog"));

        // With zero hints, the dialog shows a notice and hides Yes, so only No can close it.
        Game.totalHints = 0;
        Do("click Canvas/GameUI/BottomPanel/Hints");
        Assert.Equal("No hints available!", TextAt("Canvas/InfoDialog/ConfirmHint(Clone)/Text"));
        Assert.False(Shown("Canvas/InfoDialog/ConfirmHint(Clone)/Yes"));
        Do("click Canvas/InfoDialog/ConfirmHint(Clone)/No");
        Assert.False(Shown("Canvas/InfoDialog"));
    }

    [Fact]
    public void WinPanelResetsClosesAndGoesBackToTheGameList()
    {
        Open(1, 2);
        // The seven moves solve level 1, game 2; the wait of 1.1 seconds gets past the win panel
        // delay.
        Drag(0, 1, 2, 0, 3, 2, 4, 3);
        Do("wait 1.1", "click Canvas/WinPanel/Body/Reset");
        Assert.Equal("Level 1/2", TextAt("Canvas/GameUI/TopPanel/Level/Level"));
        Assert.Empty(Traced());
        Assert.False(Shown("Canvas/WinPanel"));
        Drag(0, 1, 2, 0, 3, 2, 4, 3);
        Do("wait 1.1", "click Canvas/WinPanel/Body/Close");
        Assert.False(Shown("Canvas/WinPanel"));
        Assert.False(Shown("Canvas/GameUI/Panel/Undo"));
        // The star scale stays the same after Close, so its animation no longer runs.
        var star = At("Canvas/WinPanel/Body/TopPanel/Star2").localScale;
        Do("wait 0.5");
        Assert.Equal(star, At("Canvas/WinPanel/Body/TopPanel/Star2").localScale);
        Do("click Canvas/GameUI/TopPanel/Panel/Back");
        Assert.Equal("SelectGame", EngineHost.Scene);
    }

    [Fact]
    public void NextOpensTheNextGameThenTheNextLevelAndAfterTheLastTheLevelList()
    {
        // Game 8 is the last of level 1's 8 games, so Next opens level 2, game 1. Then 2/2, the
        // last of its 2 games, leads to the Level scene.
        Open(1, 8);
        Drag(0, 1, 2, 0, 2, 3, 0);
        Do("wait 1.1", "click Canvas/WinPanel/Body/Next");
        Assert.Equal("Level 2/1", TextAt("Canvas/GameUI/TopPanel/Level/Level"));
        Game.SetNextGame();
        Do("wait 0");
        Assert.Equal("Level 2/2", TextAt("Canvas/GameUI/TopPanel/Level/Level"));
        Game.SetNextGame();
        Do("wait 0");
        Assert.Equal("Level", EngineHost.Scene);
    }

    [Fact]
    public void RatePromptAfterTheCountdownLaterPutsItOffRateEndsIt()
    {
        // A rate count of 0 brings up the review prompt when the scene opens; Later sets the count
        // back to 10 and saves it.
        Game.rateCount = 0;
        Open(1, 2);
        Do("click Canvas/InfoDialog/Review/Later");
        Assert.Equal(10, Game.rateCount);
        Assert.Equal(10, PlayerPrefs.GetInt("RateCount"));
        Assert.False(Shown("Canvas/InfoDialog"));
        Game.rateCount = 0;
        // Rate opens the store link and stores IsRated as 1, after which opening the scene shows
        // no review prompt.
        Do("scene GameScene", "click Canvas/InfoDialog/Review/Rate");
        Assert.Contains("OpenURL: " + Constant.PLAY_APP_LINK, Output);
        Assert.Equal(1, PlayerPrefs.GetInt("IsRated"));
        Do("scene GameScene");
        Assert.False(Shown("Canvas/InfoDialog/Review"));
    }

    [Fact]
    public void TutorialsShowOnTheirGamesAndOkClosesThem()
    {
        Open(1, 2);
        // Level 1, game 2 has no tutorial, while games 8 and 1 show one. Ok hides the dialog and
        // the tutorial object is no longer found.
        Assert.Null(At("Canvas/InfoDialog/Tutorial"));
        Open(1, 8);
        Assert.True(Shown("Canvas/InfoDialog/Tutorial"));
        Open(1, 1);
        Do("click Canvas/InfoDialog/Tutorial/Ok");
        Assert.False(Shown("Canvas/InfoDialog"));
        Assert.Null(At("Canvas/InfoDialog/Tutorial"));
    }
}
