/*
 * Covers the main menu and shop: the sound toggle, rate and share, choosing a level and game, free
 * hints through a rewarded video, and interstitials against the remove-ads purchase. Play's
 * constructor turns ad fill and payment off and starts the game. Tests that need them set
 * MobileAds.Fill or UnityPurchasing.Paid and call Commands.Start again, so the restarted game sees
 * the new values. Ad and store actions are checked through the printed Output.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SoundButtonTogglesTheSettingTheMusicAndTheIcon()
    {
        var music = SoundManager.instance.sources[(int)SoundManager.Sound.Background];
        var icon = At("Canvas/Sound").GetComponent<UnityEngine.UI.Image>();
        // Sound starts off, with the SoundOff icon and the music stopped.
        Assert.Equal("SoundOff", icon.sprite.name);
        Do("click Canvas/Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.True(music.isPlaying);
        Assert.Equal("SoundOn", icon.sprite.name);
        Do("click Canvas/Sound");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.False(music.isPlaying);
        Assert.Equal("SoundOff", icon.sprite.name);
    }

    [Fact]
    public void RateUsOpensTheStoreAndShareSendsTheShareText()
    {
        Do("click Canvas/RateUs", "click Canvas/Share");
        Assert.Contains("OpenURL: " + Constant.PLAY_APP_LINK, Output);
        // Sharing is checked through the printed Android ACTION_SEND intent that carries the share
        // text.
        Assert.Contains("startActivity: android.content.Intent { setAction(android.content.Intent.ACTION_SEND); putExtra(android.content.Intent.EXTRA_TEXT, " + Constant.GAME_SHARE_MESSAGE + ")", Output);
    }

    [Fact]
    public void PlayLevelAndGameOpenTheChosenGame()
    {
        Do("click Canvas/Play", "click Canvas/Level_2", "click Canvas/Game_1");
        Assert.Equal("GameScene", EngineHost.Scene);
        // Choosing Level_2 and Game_1 loads the Levels/Level_2/Game_1 resource.
        Assert.Contains("Levels/Level_2/Game_1", Output);
        Assert.Equal("Level 2/1", TextAt("Canvas/GameUI/TopPanel/Level/Level"));
    }

    [Fact]
    public void FreeHintsWithoutAVideoApologisesAndOkHidesIt()
    {
        Do("click Canvas/Shop", "click Canvas/Shop/FreeHints");
        // Without ad fill, FreeHints hides the shop and shows the no-ad message instead of paying
        // hints.
        Assert.False(Shown("Canvas/Shop"));
        Assert.Equal(Constant.NO_AD_MESSAGE, TextAt("Canvas/InfoDialog/Body/Text"));
        Do("click Canvas/InfoDialog/Body/Ok");
        Assert.False(Shown("Canvas/InfoDialog"));
        Do("click Canvas/Back");
        Assert.Equal("MainMenu", EngineHost.Scene);
    }

    [Fact]
    public void FreeHintsWithAVideoPaysTwoHints()
    {
        MobileAds.Fill = true;
        Commands.Start();
        Open(1, 2);
        Do("click Canvas/GameUI/TopPanel/Shop", "click Canvas/Shop/FreeHints");
        // A watched video adds two hints to the 10 shown at the start: 10 + 2 = 12.
        Assert.Equal(12, PlayerPrefs.GetInt("hints"));
        Assert.Equal(Constant.AD_SUCCESS_MESSAGE, TextAt("Canvas/InfoDialog/Body/Text"));
        // Another video is loaded after the reward.
        Assert.True(AdManager.instance.rewardBasedVideo.IsLoaded());
    }

    [Fact]
    public void EveryThirdWinShowsALoadedInterstitialUnpaidRemoveAdsLeavesThemOn()
    {
        MobileAds.Fill = true;
        Commands.Start();
        Open(1, 1);
        Do("click Canvas/GameUI/TopPanel/Shop", "click Canvas/Shop/RemoveAds", "click Canvas/Shop/Close");
        // An unpaid RemoveAds purchase is declined, so ads stay on.
        Assert.Contains("PaymentDeclined", Output);
        Drag(0, 1, 2, 0, 3, 2);
        Do("wait 2.5", "click Canvas/WinPanel/Body/Next");
        Drag(0, 1, 2, 0, 3, 2, 4, 3);
        Do("wait 2.5", "click Canvas/WinPanel/Body/Next");
        // After two wins no interstitial has shown; the third win shows one and leaves adCounter
        // at 3.
        Assert.DoesNotContain("Interstitial shown", Output);
        Drag(0, 1, 2, 0, 3, 2);
        Do("wait 2.5");
        Assert.Contains("Interstitial shown", Output);
        Assert.Equal(3, Game.adCounter);
    }

    [Fact]
    public void PaidRemoveAdsStopsInterstitials()
    {
        MobileAds.Fill = true;
        UnityPurchasing.Paid = true;
        Commands.Start();
        Open(1, 2);
        Do("click Canvas/GameUI/TopPanel/Shop", "click Canvas/Shop/RemoveAds");
        Game.adCounter = 1;
        Drag(0, 1, 2, 0, 3, 2, 4, 3);
        Do("wait 2.5");
        // Once RemoveAds is paid, no interstitial shows after a win, even with ad fill on.
        Assert.DoesNotContain("Interstitial shown", Output);
    }
}
