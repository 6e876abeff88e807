using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The info dialog and the sound icon of a screen; one sits on the canvas of each scene that has
/// one.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static MenuManager instance;
    public Transform canvas;
    /// <summary>
    /// The main menu's sound button; null on the other screens.
    /// </summary>
    public Image musicIcon;
    public Sprite soundOnSprite;
    public Sprite soundOffSprite;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (musicIcon != null) {
            UpdateMusicIcon();
        }
    }

    public void ShowInfoDialog(string message)
    {
        canvas.Find("InfoDialog").gameObject.SetActive(true);
        canvas.Find("InfoDialog/Body").gameObject.SetActive(true);
        canvas.Find("InfoDialog/Body/Text").GetComponent<Text>().text = message;
    }

    public void HideInfoDialog()
    {
        canvas.Find("InfoDialog").gameObject.SetActive(false);
        canvas.Find("InfoDialog/Body").gameObject.SetActive(false);
    }

    public void UpdateMusicIcon()
    {
        musicIcon.sprite = SoundManager.instance.isSoundOn() ? soundOnSprite : soundOffSprite;
    }
}
