/*
 * Drives the in-game canvas. It fills the top bar from MyGameManager, tints the buttons with the
 * theme colour each time the object is enabled, and shows the win panel, rating dialog and
 * tutorials on request. Children are reached by fixed paths, so renaming one in the scene makes
 * its lookup return null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class GameUi : MonoBehaviour {
    public Transform canvas;
    // Use this for initialization
    void Start () {
        canvas.Find("WinPanel").gameObject.SetActive(false);
        // With level 2 and game 3 the label reads "Level 2/3". UpdateTopBar writes the same two
        // texts again after the values change.
        canvas.Find("GameUI/TopPanel/Level/Level").gameObject.GetComponent<Text>().text = "Level " + MyGameManager.instance.currentLevel + "/" + MyGameManager.instance.currentGame;
        canvas.Find("GameUI/TopPanel/Hints/Button/Hints").gameObject.GetComponent<Text>().text = "" + MyGameManager.instance.totalHints;
    }

    void OnEnable() {
        setButtonColor();
    }

    public void UpdateTopBar() {
        canvas.Find("GameUI/TopPanel/Level/Level").gameObject.GetComponent<Text>().text = "Level " + MyGameManager.instance.currentLevel + "/" + MyGameManager.instance.currentGame;
        canvas.Find("GameUI/TopPanel/Hints/Button/Hints").gameObject.GetComponent<Text>().text = "" + MyGameManager.instance.totalHints;
    }

    /// <summary>
    /// This is a coroutine, so it runs only through StartCoroutine. After a one-second pause it
    /// hides this component's own object and the bottom panel, then shows the win panel.
    /// </summary>
    public IEnumerator ShowWinPanel() {
        yield return new WaitForSeconds(1);

        this.transform.gameObject.SetActive(false);
        canvas.Find("GameUI/BottomPanel").gameObject.SetActive(false);
        canvas.Find("WinPanel").gameObject.SetActive(true);
    }

    public void HideWinPanel() {

    }

    void setButtonColor() {
        canvas.Find("GameUI/TopPanel/Panel/Back").GetComponent<Image>().color = MyGameManager.instance.currentColor;
        canvas.Find("GameUI/BottomPanel/Reset").GetComponent<Image>().color = MyGameManager.instance.currentColor;
        canvas.Find("GameUI/BottomPanel/Undo").GetComponent<Image>().color = MyGameManager.instance.currentColor;
        canvas.Find("GameUI/BottomPanel/Hints").GetComponent<Image>().color = MyGameManager.instance.currentColor;
        canvas.Find("GameUI/TopPanel/Shop").GetComponent<Image>().color = MyGameManager.instance.currentColor;

        Debug.Log("Color updated");
    }

    public void ShowRateUsDialog()
    {
        canvas.Find("InfoDialog").gameObject.SetActive(true);
        canvas.Find("InfoDialog/Review").gameObject.SetActive(true);
    }

    public void ProcessRateDialog()
    {
        // Shows the dialog only when the countdown kept by UpdateRateCount has reached zero or
        // below and the player has not rated yet.
        if (MyGameManager.instance.rateCount <= 0 && MyGameManager.instance.isRated == 0)
        {
            // Showing rating dialog box
            Debug.Log("Rate us shown");
            ShowRateUsDialog();
        }

        Debug.Log("Rate Dialog processed");
        Debug.Log("Rate Count : " + MyGameManager.instance.rateCount);
    }

    public void ProcessTutorial()
    {
        // Each TUTORIAL entry holds the level at [0, 0] and the game at [0, 1]. A match at index i
        // loads Tutorial_(i+1), so entry 0 loads Tutorial_1, and several matches open several
        // tutorials.
        for (int i = 0; i < Constant.TUTORIAL.Length; i++)
        {
            if (MyGameManager.instance.currentLevel == Constant.TUTORIAL[i][0, 0] && MyGameManager.instance.currentGame == Constant.TUTORIAL[i][0, 1])
            {
                ShowTutorial(i + 1);
            }
        }
    }

    void ShowTutorial(int num)
    {
        GameObject parent = canvas.Find("InfoDialog").gameObject;
        GameObject tut = (GameObject)Instantiate(Resources.Load("Prefabs/Tutorials/Tutorial_" + num), parent.transform);
        tut.name = "Tutorial";
        // The Ok button hides InfoDialog and destroys this instance.
        tut.transform.Find("Ok").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            parent.SetActive(false);
            Destroy(tut);
        });
        parent.SetActive(true);
    }

    public Transform GetCanvas() {
        return canvas;
    }
}
