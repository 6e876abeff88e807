/*
 * Builds each scene and prefab in code for the example host. Register runs once: it makes the
 * board prefabs kept in the static fields and the dialog and tutorial prefabs under their load
 * paths. It also registers one builder per scene name, which EngineHost runs when that scene
 * loads. Each scene builder starts from Camera or Canvas and nests objects with UI, Btn and Label,
 * which name each object and hook its click handler; the scripts find these objects again by name
 * and path. Level and SelectGame read MyGameManager.instance, so Managers must have run before
 * they load.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Plays the part of the scene and prefab files: builds in code what each scene holds, with every
/// path that the scripts look up and every button wired to the handler that its name says.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The prefabs that the scene builders hand to the boards; node also marks that Register has
    /// run.
    /// </summary>
    static GameObject node, editorNode, edge, hintHelper, editorArrow;

    public static void Register()
    {
        // A second call keeps the prefabs already made and registers nothing again.
        if (node != null) return;
        var nodeAnimation = EngineHost.Prefab(null, () => new GameObject("NodeAnimation", typeof(SpriteRenderer), typeof(NodeAnimation)));
        node = EngineHost.Prefab(null, () => new GameObject("Node", typeof(SpriteRenderer), typeof(Node)));
        // Node and EditorNode share one NodeAnimation prefab, which Node.SetActive instantiates
        // behind an active node.
        node.GetComponent<Node>().animPrefab = nodeAnimation;
        editorNode = EngineHost.Prefab(null, () => new GameObject("EditorNode", typeof(SpriteRenderer), typeof(EditorNode)));
        editorNode.GetComponent<EditorNode>().animPrefab = nodeAnimation;
        editorArrow = EngineHost.Prefab(null, () => new GameObject("EditorEdgeDirection", typeof(SpriteRenderer), typeof(EditorEdgeDirection)));
        hintHelper = EngineHost.Prefab(null, () => new GameObject("HintHelper", typeof(SpriteRenderer)));
        var arrow = EngineHost.Prefab(null, () => new GameObject("EdgeDirection", typeof(SpriteRenderer), typeof(EdgeDirection)));
        edge = EngineHost.Prefab(null, () => new GameObject("Edge", typeof(Edge)));
        edge.GetComponent<Edge>().edgeDirection = arrow;
        edge.GetComponent<Edge>().ct = EngineHost.Blank<Sprite>("DoubleEdge");

        EngineHost.Prefab("Prefabs/ConfirmHint", () =>
        {
            var confirm = UI(null, "ConfirmHint");
            Label(confirm, "Text");
            Btn(confirm, "Yes", null);
            Btn(confirm, "No", null);
            return confirm.gameObject;
        });
        // Tutorial_1 to Tutorial_3, each an image with an Ok button that has no handler.
        for (int i = 1; i <= 3; i++)
        {
            EngineHost.Prefab("Prefabs/Tutorials/Tutorial_" + i, () =>
            {
                var tutorial = UI(null, "Tutorial_" + i);
                tutorial.gameObject.AddComponent<Image>();
                Btn(tutorial, "Ok", null);
                return tutorial.gameObject;
            });
        }

        EngineHost.RegisterScene("MainMenu", MainMenu);
        EngineHost.RegisterScene("Level", Level);
        EngineHost.RegisterScene("SelectGame", SelectGame);
        EngineHost.RegisterScene("Shop", Shop);
        EngineHost.RegisterScene("GameScene", GameScene);
        EngineHost.RegisterScene("BoardEditor", BoardEditor);
        // The Board2 and BoardBak2 scenes hold only a camera and the board, with no canvas.
        EngineHost.RegisterScene("Board2", () =>
        {
            Camera();
            new GameObject("Board2").AddComponent<Board2>().nodePrefab = node;
        });
        EngineHost.RegisterScene("BoardBak2", () =>
        {
            Camera();
            new GameObject("BoardBak2").AddComponent<BoardBak2>().nodePrefab = node;
        });
    }

    /// <summary>
    /// The object that the game's first scene holds, kept across scenes.
    /// </summary>
    public static void Managers()
    {
        EngineHost.Build(() =>
        {
            var managers = new GameObject("Managers", typeof(MyGameManager), typeof(AdManager), typeof(IAPManager));
            // Makes one AudioSource for each Sound name, in the enum's order, which is the order
            // SoundManager indexes with (int)sound. Select is lazy, so the sources are made once,
            // when ToArray runs.
            var sources = Enum.GetNames(typeof(SoundManager.Sound)).Select(sound =>
            {
                var source = managers.AddComponent<AudioSource>();
                source.clip = EngineHost.Blank<AudioClip>(sound);
                return source;
            });
            managers.AddComponent<SoundManager>().sources = sources.ToArray();
        });
    }

    static void MainMenu()
    {
        var canvas = Canvas(out var menu);
        var buttons = MenuButtons(canvas);
        Btn(canvas, "Play", buttons.PlayBtn);
        Btn(canvas, "RateUs", buttons.RateUsBtn);
        Btn(canvas, "Share", buttons.ShareBtn);
        // Setting musicIcon makes MenuManager.Start call UpdateMusicIcon, which reads
        // SoundManager.instance.
        menu.musicIcon = Btn(canvas, "Sound", buttons.ToggleSoundBtn).GetComponent<Image>();
        menu.soundOnSprite = EngineHost.Blank<Sprite>("SoundOn");
        menu.soundOffSprite = EngineHost.Blank<Sprite>("SoundOff");
        Btn(canvas, "Shop", buttons.ShopBtn);
    }

    static void Level()
    {
        var buttons = MenuButtons(Canvas(out _));
        Btn(buttons.canvas, "Back", buttons.BackToMenu);
        foreach (var level in MyGameManager.instance.levels)
        {
            int number = level.Level;
            // Each button is named Level_ plus the level's Level value, such as Level_3, and is
            // labelled with the level's Name.
            Label(Btn(buttons.canvas, "Level_" + number, () => buttons.SelectLevelBtn(number)).transform, "Text", level.Name);
        }
        Btn(buttons.canvas, "LevelCompleted", buttons.LevelCompletedBtn);
    }

    static void SelectGame()
    {
        var buttons = MenuButtons(Canvas(out _));
        Btn(buttons.canvas, "Back", buttons.BackToLevel);
        // currentLevel counts from 1: with currentLevel 2, levels[1].TotalGame sets how many Game_
        // buttons are made, starting at Game_1.
        int games = MyGameManager.instance.levels[MyGameManager.instance.currentLevel - 1].TotalGame;
        for (int i = 1; i <= games; i++)
        {
            // A copy is made on each pass because the for variable i is one variable shared by
            // every lambda, and it would read games + 1 by the time a button is clicked.
            int number = i;
            Btn(buttons.canvas, "Game_" + number, () => buttons.SelectGameBtn(number));
        }
    }

    static void Shop()
    {
        var canvas = Canvas(out _);
        var buttons = MenuButtons(canvas);
        // The Shop scene uses both MenuButton, for Back, and GameButton, for buying ad removal, on
        // the same canvas; FreeHints goes to a ShopButton.
        var gameButtons = canvas.gameObject.AddComponent<GameButton>();
        gameButtons.canvas = canvas;
        var shop = UI(canvas, "Shop");
        shop.gameObject.AddComponent<ShopTween>().freeHints = Btn(shop, "FreeHints", canvas.gameObject.AddComponent<ShopButton>().FreeHints).transform;
        Btn(shop, "RemoveAds", gameButtons.BuyRemoveAd);
        Btn(canvas, "Back", buttons.BackToLastState);
    }

    static void GameScene()
    {
        // Passing false leaves the info dialog's Ok out here; it is wired to GameButton further
        // down.
        var canvas = Canvas(out _, false);
        var buttons = canvas.gameObject.AddComponent<GameButton>();
        buttons.canvas = canvas;
        var board = BoardWithUi<Board>(canvas);
        board.nodePrefab = node;
        board.edgePrefab = edge;
        board.hintHelper = hintHelper;
        GameUI(canvas, board.UndoBtn, board.GetHint, buttons.ResetBtn, board.BackToSelecetGameBtn, buttons.ShopBtn);
        // Undo and Hints also get a second pair of buttons under GameUI/Panel, with the same
        // handlers.
        var panel = UI(canvas.Find("GameUI"), "Panel");
        Btn(panel, "Undo", board.UndoBtn);
        Btn(panel, "Hints", board.GetHint);

        // The panel starts inactive while its children are built active, so activating the panel
        // shows them all.
        var win = UI(canvas, "WinPanel", false);
        buttons.winPanel = win;
        var tween = win.gameObject.AddComponent<WinPanelTween>();
        var body = UI(win, "Body");
        Label(UI(body, "TextPanel"), "Text");
        var top = UI(body, "TopPanel");
        UI(top, "Star2");
        tween.glowObj = UI(top, "Glow").gameObject;
        tween.effect = UI(win, "Effect").gameObject;
        tween.effect.AddComponent<ParticleSystem>();
        Btn(body, "Next", buttons.NextBtn);
        Btn(body, "Close", buttons.CloseBtn);
        Btn(body, "Reset", buttons.ResetBtn);
        Btn(body, "Back", board.BackToSelecetGameBtn);

        // Canvas made InfoDialog and its Body inactive; Review is a second, inactive part of the
        // same dialog.
        var dialog = canvas.Find("InfoDialog");
        Btn(dialog.Find("Body"), "Ok", buttons.InfoMessageOkBtn);
        var review = UI(dialog, "Review", false);
        Btn(review, "Rate", buttons.RateDialogBtn);
        Btn(review, "Later", buttons.RateLaterBtn);

        // A second shop, inside the game scene and inactive at first, with a Close button that the
        // Shop scene lacks.
        var shop = UI(canvas, "Shop", false);
        shop.gameObject.AddComponent<ShopTween>().freeHints = Btn(shop, "FreeHints", buttons.FreeHintsBtn).transform;
        Btn(shop, "RemoveAds", buttons.BuyRemoveAd);
        Btn(shop, "Close", buttons.ShopCloseBtn);
    }

    static void BoardEditor()
    {
        var canvas = Canvas(out _, false);
        var editor = BoardWithUi<EditorBoard>(canvas);
        editor.nodePrefab = editorNode;
        editor.hintHelper = hintHelper;
        editor.edgeDirection = editorArrow;
        GameUI(canvas, editor.UndoMove, editor.GetHint, editor.ResetBtn, null, null);
        // Transform.Find with a path reaches the TopPanel below the GameUI object that GameUI has
        // just made.
        var top = canvas.Find("GameUI/TopPanel");
        Label(top, "Number");
        Label(top, "Grid");
        UI(top, "DropdownX").gameObject.AddComponent<Dropdown>();
        UI(top, "DropdownY").gameObject.AddComponent<Dropdown>();
        Btn(top, "Export", editor.ExportBtn);
        UI(canvas, "WinPanel", false);
        canvas.gameObject.AddComponent<EditorUI>();
    }

    // A board's object, named after its script, with the GameUi that it reads.
    static T BoardWithUi<T>(Transform canvas) where T : Component
    {
        // The object takes the script's name, such as Board or EditorBoard, so a command can find
        // it by that name.
        var board = new GameObject(typeof(T).Name);
        // GameUi and its canvas are in place before the board script is added, since Unity runs a
        // new component's Awake inside AddComponent.
        board.AddComponent<GameUi>().canvas = canvas;
        return board.AddComponent<T>();
    }

    // The top and bottom panels that GameUi looks up; the game and the editor both have them.
    static void GameUI(Transform canvas, UnityAction undo, UnityAction hint, UnityAction reset, UnityAction back, UnityAction shop)
    {
        var gameUi = UI(canvas, "GameUI");
        var top = UI(gameUi, "TopPanel");
        Label(UI(top, "Level"), "Level");
        // Hints appears twice: as a counter label on TopPanel/Hints/Button and as a plain button
        // on BottomPanel, both calling hint.
        Label(Btn(UI(top, "Hints"), "Button", hint).transform, "Hints");
        Btn(UI(top, "Panel"), "Back", back);
        Btn(top, "Shop", shop);
        var bottom = UI(gameUi, "BottomPanel");
        Btn(bottom, "Reset", reset);
        Btn(bottom, "Undo", undo);
        Btn(bottom, "Hints", hint);
    }

    static void Camera()
    {
        // At z -10 the camera sits behind the z = 0 plane, which it faces along +z.
        new GameObject("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
    }

    // The camera, and a canvas with its MenuManager and the info dialog that it shows.
    static Transform Canvas(out MenuManager menu, bool menuOk = true)
    {
        Camera();
        // The canvas is a plain RectTransform object with no Canvas component.
        var canvas = UI(null, "Canvas");
        menu = canvas.gameObject.AddComponent<MenuManager>();
        menu.canvas = canvas;
        // Both start inactive; MenuManager.ShowInfoDialog activates the dialog and its Body
        // together.
        var body = UI(UI(canvas, "InfoDialog", false), "Body", false);
        Label(body, "Text");
        // This call also puts the canvas's MenuButton in place, so the scene's later MenuButtons
        // calls reuse it.
        if (menuOk) Btn(body, "Ok", MenuButtons(canvas).InfoOkBtn);
        return canvas;
    }

    static MenuButton MenuButtons(Transform canvas)
    {
        // Reuses a MenuButton already on the canvas, so repeated calls share one, and each call
        // resets its canvas.
        var buttons = canvas.GetComponent<MenuButton>() ?? canvas.gameObject.AddComponent<MenuButton>();
        buttons.canvas = canvas;
        return buttons;
    }

    static Transform UI(Transform parent, string name, bool active = true)
    {
        var ui = new GameObject(name, typeof(RectTransform));
        ui.transform.parent = parent;
        // An inactive object is missed by GameObject.Find but can still be reached by
        // Transform.Find from its parent.
        ui.SetActive(active);
        return ui.transform;
    }

    static Button Btn(Transform parent, string name, UnityAction click)
    {
        var button = UI(parent, name).gameObject.AddComponent<Button>();
        // This Image is what MainMenu's musicIcon and the dump read.
        button.gameObject.AddComponent<Image>();
        // A null handler, as the editor passes for back and shop, leaves the button with no
        // listener.
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    static Text Label(Transform parent, string name, string text = "")
    {
        var label = UI(parent, name).gameObject.AddComponent<Text>();
        // Labels start empty unless the caller gives text, as Level does with the level names.
        label.text = text;
        return label;
    }
}
