/*
 * Button handlers for the menu screens. Most play the button sound, then either store the chosen
 * level or game on MyGameManager and ask it to load another scene, or act directly on the sound
 * setting, dialogs or an Android share intent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuButton : MonoBehaviour {

    public Transform canvas;

    public void PlayBtn()
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        MyGameManager.instance.ChangeState(MyGameManager.State.Level);
    }

    public void RateUsBtn()
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        Application.OpenURL(Constant.PLAY_APP_LINK);
    }

    public void ShareBtn()
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        // Builds an ACTION_SEND intent that carries the share message as plain text, then starts
        // it from Unity's current activity. Each using block disposes its Java reference,
        // including the objects returned by the builder calls.
        using (AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent"))
        using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent"))
        {
            using (intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"))) { }
            using (intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), Constant.GAME_SHARE_MESSAGE)) { }
            using (intentObject.Call<AndroidJavaObject>("setType", "text/plain")) { }

            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("startActivity", intentObject);
            }
        }
    }

    public void ToggleSoundBtn()
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        // PlayerPrefs.GetInt returns 0 for a missing key, so on first use sound counts as off. The
        // first press then stores 1 and starts the background music.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            PlayerPrefs.SetInt("sound", 0);
            SoundManager.instance.Stop();
        }
        else 
        {
            PlayerPrefs.SetInt("sound", 1);
            SoundManager.instance.PlaySound(SoundManager.Sound.Background);
        }

        // Refreshes the music icon only after the stored setting has changed.
        MenuManager.instance.UpdateMusicIcon();
    }

    public void ShopBtn() 
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        MyGameManager.instance.ChangeState(MyGameManager.State.Shop);
    }

    public void BackToLevel() 
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        MyGameManager.instance.ChangeState(MyGameManager.State.Level);
    }

    public void BackToMenu()
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        MyGameManager.instance.ChangeState(MyGameManager.State.MainMenu);
    }

    public void BackToLastState()
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        // ChangeState records the current state as lastState before switching, so two calls in a
        // row swap back and forth between the same two states.
        MyGameManager.instance.ChangeState(MyGameManager.instance.lastState);
    }

    public void InfoOkBtn()
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        canvas.transform.Find("InfoDialog").gameObject.SetActive(false);
        canvas.transform.Find("InfoDialog/Body").gameObject.SetActive(false);
        MenuManager.instance.HideInfoDialog();
    }

    public void SelectLevelBtn(int level)
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        // The level is stored on the manager, which survives scene loads, before the SelectGame
        // scene is loaded.
        MyGameManager.instance.currentLevel = level;
        MyGameManager.instance.ChangeState(MyGameManager.State.SelectGame);
    }

    public void SelectGameBtn(int game)
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        // In the same way, the game number is set before GameScene loads.
        MyGameManager.instance.currentGame = game;
        MyGameManager.instance.ChangeState(MyGameManager.State.Game);
    }

    public void LevelCompletedBtn()
    {
        SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        MyGameManager.instance.ChangeState(MyGameManager.State.SelectGame);
    }
}
