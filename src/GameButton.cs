/*
 * Button handlers for the game screen's panels and dialogs. Most play the button sound first, then
 * either show or hide canvas children found by fixed paths, or hand off to the shared managers for
 * scene changes, ads and purchases.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameButton : MonoBehaviour
{
    public Transform winPanel, canvas;

    public void BackToSelectGame() 
   {
    }

    public void NextBtn()
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        MyGameManager.instance.SetNextGame();
    }

    /// <summary>
    /// Closing the win panel also hides the Undo and Hints buttons under GameUI/Panel.
    /// </summary>
    public void CloseBtn()
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        winPanel.gameObject.SetActive(false);

        canvas.Find("GameUI/Panel/Undo").gameObject.SetActive(false);
        canvas.Find("GameUI/Panel/Hints").gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads GameScene again with currentLevel and currentGame unchanged.
    /// </summary>
    public void ResetBtn()
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        MyGameManager.instance.ChangeState(MyGameManager.State.Game);
    }

    public void ShopBtn()
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        canvas.Find("Shop").transform.gameObject.SetActive(true);
    }

    public void ShopCloseBtn()
    {
        canvas.Find("Shop").transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores IsRated as 1 both in PlayerPrefs and on the manager. GameUi.ProcessRateDialog needs
    /// isRated to be 0, so the dialog stops appearing in this session and in later ones.
    /// </summary>
    public void RateDialogBtn()
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);

        canvas.Find("InfoDialog").gameObject.SetActive(false);
        canvas.Find("InfoDialog/Review").gameObject.SetActive(false);
        Application.OpenURL(Constant.PLAY_APP_LINK);
        PlayerPrefs.SetInt(MyGameManager.PlayerPrefKey.IsRated.ToString(), 1);
        MyGameManager.instance.isRated = 1;
    }

    /// <summary>
    /// Puts the countdown back to its starting value. UpdateRateCount lowers it, and the dialog
    /// becomes due again once it reaches zero.
    /// </summary>
    public void RateLaterBtn()
    {
        canvas.Find("InfoDialog").gameObject.SetActive(false);
        canvas.Find("InfoDialog/Review").gameObject.SetActive(false);

        PlayerPrefs.SetInt(MyGameManager.PlayerPrefKey.RateCount.ToString(), Constant.SHOW_RATE_DIALOG_AFTER_PALYED);
        MyGameManager.instance.rateCount = Constant.SHOW_RATE_DIALOG_AFTER_PALYED;

        Debug.Log("Updated Rate Count : " + MyGameManager.instance.rateCount);
    }

    public void BuyRemoveAd()
    {
        IAPManager.instance.BuyRemoveAd();
    }

    /// <summary>
    /// The shop is hidden first. A reward ad plays only if one is loaded; otherwise the info dialog
    /// shows the no-ad message.
    /// </summary>
    public void FreeHintsBtn()
    {
        canvas.Find("Shop").gameObject.SetActive(false);

        if (AdManager.instance.rewardBasedVideo.IsLoaded())
        {
            AdManager.instance.ShowRewardAd();
        }
        else
        {
            MenuManager.instance.ShowInfoDialog(Constant.NO_AD_MESSAGE);
        }
    }

    public void TutorialOkBtn(int num)
    {
        Destroy(canvas.Find("InfoDialog/Tutorial").gameObject);
        canvas.Find("InfoDialog").gameObject.SetActive(false);
    }

    public void InfoMessageOkBtn()
    {
        canvas.Find("InfoDialog").gameObject.SetActive(false);
        canvas.Find("InfoDialog/Body").gameObject.SetActive(false);
    }
}
