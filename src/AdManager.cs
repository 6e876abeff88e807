using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Loads and shows the rewarded video that pays free hints and the interstitial shown between
/// games.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager instance;
    public RewardBasedVideoAd rewardBasedVideo;
    public InterstitialAd interstitial;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        MobileAds.Initialize(Constant.APP_ID);

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // The next video loads once the shown one is closed.
        rewardBasedVideo.OnAdClosed += (sender, args) => LoadRewardAd();
        LoadRewardAd();

        ReloadInterstitial();
    }

    private void LoadRewardAd()
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), Constant.REWARD_AD_UNIT_ID);
    }

    public void ShowRewardAd()
    {
        if (rewardBasedVideo.IsLoaded()) {
            rewardBasedVideo.Show();
        }
    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward reward)
    {
        MyGameManager.instance.totalHints += Constant.AFTER_AD_VIEW_REWARD_HINTS;
        PlayerPrefs.SetInt("hints", MyGameManager.instance.totalHints);
        MenuManager.instance.ShowInfoDialog(Constant.AD_SUCCESS_MESSAGE);
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        }
    }

    public void ReloadInterstitial()
    {
        if (interstitial != null) {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(Constant.INTERSTITIAL_AD_UNIT_ID);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// After the delay, shows a loaded interstitial unless ads were removed, and starts the
    /// countdown to the next one.
    /// </summary>
    public IEnumerator ProcessInterstitial(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (interstitial.IsLoaded() && PlayerPrefs.GetInt(MyGameManager.PlayerPrefKey.RemoveAd.ToString()) == 0)
        {
            ShowInterstitial();
            ReloadInterstitial();
            MyGameManager.instance.adCounter = Constant.AD_AFTER_NUMBER_OF_GAME;
        }
    }
}
