/*
 * Keeps one manager alive across scene loads that holds the player's level and game position, the
 * hint and rating counters and the active colour theme. It moves between screens by loading one
 * scene per state. Level data come from a JSON resource and counters from PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Serializable so JsonHelper can fill an array of these from the Levels text asset. TotalGame
/// bounds the game number in SetNextGame.
/// </summary>
[System.Serializable]
public class LevelData
{
    public int Level;
    public string Name;
    public int TotalGame;
    public int LockStart;
}

public class Theme {
    public Color NodeColor;
    public Color EdgeActiveColor;
    public Color EdgeBgColor;               // Color for edge which represents reference graph
    public Color AnimColor;
    public Theme(Color NodeColor, Color EdgeActiveColor, Color EdgeBgColor, Color AnimColor) {
        this.NodeColor = NodeColor;
        this.EdgeActiveColor = EdgeActiveColor;
        this.EdgeBgColor = EdgeBgColor;
        this.AnimColor = AnimColor;
    }
}

/// <summary>
/// Keeps the player's progress, settings and colour theme across scenes, and moves between the
/// game's screens.
/// </summary>
public class MyGameManager : MonoBehaviour
{
    public static MyGameManager instance;
    public enum State { MainMenu, Level, SelectGame, Game, Shop };
    public enum PlayerPrefKey { IsRated, RateCount, RemoveAd };

    public LevelData[] levels;
    public int currentLevel;
    public int currentGame;
    public int totalHints;
    public int adCounter;
    public int rateCount;
    public int isRated;
    public Theme activeTheme;
    public Color currentColor;
    public State lastState;

    private State state = State.MainMenu;
    private Theme[] themes;
    private int themeIndex = -1;

    void Awake()
    {
        // The static reference is set on every Awake, and the object is kept through scene
        // changes, so other scripts reach it as MyGameManager.instance.
        instance = this;
        DontDestroyOnLoad(gameObject);

        levels = JsonHelper.FromJson<LevelData>(Resources.Load<TextAsset>("Levels/Levels").text);
        totalHints = PlayerPrefs.GetInt("hints", Constant.INITIAL_HINTS);
        // Each counter falls back to its Constant default when its key has never been saved.
        rateCount = PlayerPrefs.GetInt(PlayerPrefKey.RateCount.ToString(), Constant.SHOW_RATE_DIALOG_AFTER_PALYED);
        isRated = PlayerPrefs.GetInt(PlayerPrefKey.IsRated.ToString(), 0);
        adCounter = Constant.AD_AFTER_NUMBER_OF_GAME;
        currentLevel = 1;
        currentGame = 1;

        themes = new Theme[] {
            new Theme(new Color(0.2f, 0.6f, 1f), new Color(0.2f, 0.6f, 1f), new Color(0.3f, 0.3f, 0.3f, 0.5f), new Color(0.2f, 0.6f, 1f, 0.5f)),
            new Theme(new Color(1f, 0.4f, 0.3f), new Color(1f, 0.4f, 0.3f), new Color(0.3f, 0.3f, 0.3f, 0.5f), new Color(1f, 0.4f, 0.3f, 0.5f)),
            new Theme(new Color(0.3f, 0.8f, 0.4f), new Color(0.3f, 0.8f, 0.4f), new Color(0.3f, 0.3f, 0.3f, 0.5f), new Color(0.3f, 0.8f, 0.4f, 0.5f))
        };
        // themeIndex starts at -1, so this first call selects theme 0.
        ChangeTheme();
    }

    public void ChangeState(State s)
    {
        lastState = state;
        state = s;
        // The game's scene is GameScene; every other state has a scene of its own name.
        SceneManager.LoadScene(s == State.Game ? "GameScene" : s.ToString());
    }

    public void SetNextGame()
    {
        // Levels are numbered from 1 while the array starts at 0. With TotalGame 3, game 3 of
        // level 1 moves on to level 2, game 1.
        if (currentGame < levels[currentLevel - 1].TotalGame) {
            currentGame++;
        } else if (currentLevel < levels.Length) {
            currentLevel++;
            currentGame = 1;
        } else {
            // The last game of the last level leads back to the level list.
            ChangeState(State.Level);
            return;
        }
        ChangeState(State.Game);
    }

    public void ChangeTheme()
    {
        // Wraps around the list: with three themes, index 2 goes back to 0.
        themeIndex = (themeIndex + 1) % themes.Length;
        activeTheme = themes[themeIndex];
        currentColor = activeTheme.NodeColor;
    }

    public void UpdateRateCount()
    {
        // The new value is also written to PlayerPrefs, so Awake reads it next time. It is not
        // clamped and can fall below zero, which ProcessRateDialog still treats as due.
        rateCount--;
        PlayerPrefs.SetInt(PlayerPrefKey.RateCount.ToString(), rateCount);
    }
}
