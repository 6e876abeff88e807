/*
 * Drives the game from text instead of input devices. Main calls Commands.Start once, then hands
 * each line of standard input to Commands.Run. Start registers the scene builders, builds the
 * managers' object before MainMenu loads, and runs a first frame. Run drops a '#' remark, echoes
 * the words and maps the first one onto EngineHost input, direct OnMouse messages, UI events or a
 * printed tree of the active objects. The pressed field carries the object from a press to its
 * release.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part for the game's scripts. It creates the managers' object, opens
/// MainMenu and runs the commands read from standard input, one a line.
/// </summary>
public static class Program
{
    static void Main()
    {
        Commands.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Catching each line on its own keeps the script going past an unknown word, a missing
            // argument or a missing object.
            try
            {
                Commands.Run(line);
            }
            catch (Exception e)
            {
                EngineHost.Print("error: " + e.Message);
            }
        }
    }
}

/// <summary>
/// The commands of the start; each runs at least one frame.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Release sends OnMouseUp to this object, not to whatever is under the pointer, and then
    /// clears it.
    /// </summary>
    static GameObject pressed;

    public static void Start()
    {
        Scenes.Register();
        EngineHost.Reset();
        // The managers' object comes before MainMenu, whose MenuManager reads
        // SoundManager.instance when it starts.
        Scenes.Managers();
        SceneManager.LoadScene("MainMenu");
        Tick();
    }

    public static void Run(string line)
    {
        // "press Node # first" runs as "press Node"; a blank or remark-only line has no words and
        // returns with no echo and no frame.
        int comment = line.IndexOf('#');
        var words = (comment >= 0 ? line.Substring(0, comment) : line).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        EngineHost.Print("> " + string.Join(" ", words));
        switch (words[0])
        {
            case "scene":
                SceneManager.LoadScene(words[1]);
                break;
            case "press":
                pressed = Active(words[1]);
                Point(pressed);
                EngineHost.Button(0, true);
                pressed.SendMessage("OnMouseDown");
                break;
            case "enter":
                var entered = Active(words[1]);
                Point(entered);
                entered.SendMessage("OnMouseEnter");
                break;
            case "release":
                EngineHost.Button(0, false);
                // Unity's bool test treats a pressed object that was destroyed since the press as
                // absent.
                if (pressed) pressed.SendMessage("OnMouseUp");
                pressed = null;
                break;
            case "click":
                EngineHost.Run(UI<Button>(words[1]).onClick.Invoke);
                break;
            case "right":
            case "middle":
                // right is button 1 and middle is 2; the button is up again before the frame that
                // ends the command.
                int button = words[0] == "right" ? 1 : 2;
                EngineHost.Button(button, true);
                Tick();
                EngineHost.Button(button, false);
                break;
            case "hold":
            case "drop":
                // The key name must match a KeyCode member, as in "hold Space"; Enum.Parse throws
                // otherwise.
                EngineHost.Key(Enum.Parse<KeyCode>(words[1]), words[0] == "hold");
                break;
            case "choose":
                var dropdown = UI<Dropdown>(words[1]);
                EngineHost.Run(() => dropdown.value = int.Parse(words[2]));
                break;
            case "wait":
                // InvariantCulture reads "0.5" the same way whatever the machine's locale.
                double seconds = double.Parse(words[1], CultureInfo.InvariantCulture);
                // With a frame time of 0.02, "wait 0.1" ticks at t 0.02, 0.04, 0.06 and 0.08, and
                // the closing Tick makes five frames; the 1e-6 margin keeps rounding in the sum
                // from adding a sixth.
                for (double t = EngineHost.FrameTime; t < seconds - 1e-6; t += EngineHost.FrameTime) Tick();
                break;
            case "dump":
                EngineHost.Print("Scene " + EngineHost.Scene);
                foreach (var root in EngineHost.Roots) Dump(root.transform, 0);
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        Tick();
    }

    // One frame, and one more after a scene load, so that the new scene's Start has run.
    static void Tick()
    {
        int loads = EngineHost.Loads;
        EngineHost.Frame();
        if (EngineHost.Loads != loads) EngineHost.Frame();
    }

    static GameObject Active(string name)
    {
        // GameObject.Find sees only active objects, so an inactive one fails the same way as a
        // missing one.
        return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
    }

    static void Point(GameObject target)
    {
        EngineHost.Point(Camera.main.WorldToScreenPoint(target.transform.position));
    }

    // The component at a path from a root object, such as Canvas/WinPanel/Body/Next.
    public static T UI<T>(string path)
    {
        int slash = path.IndexOf('/');
        // The first part is found among active objects and the rest relative to it with
        // Transform.Find, which also reaches inactive children; that is why activeInHierarchy is
        // checked.
        var found = slash < 0 ? Active(path).transform : Active(path.Substring(0, slash)).transform.Find(path.Substring(slash + 1));
        if (found == null || !found.gameObject.activeInHierarchy) throw new ArgumentException("no active object at " + path);
        return found.GetComponent<T>();
    }

    static void Dump(Transform t, int depth)
    {
        // This tests activeSelf, so an inactive object hides its whole subtree from the dump.
        if (!t.gameObject.activeSelf) return;
        var line = new StringBuilder(new string(' ', depth * 2) + t.name);
        var text = t.GetComponent<Text>();
        if (text != null) line.Append(" \"" + text.text + "\"");
        var image = t.GetComponent<Image>();
        if (image != null) line.Append(" " + image.color + (image.sprite != null ? " " + image.sprite : ""));
        var sprite = t.GetComponent<SpriteRenderer>();
        if (sprite != null) line.Append(" at " + t.position + " " + sprite.color);
        var lineRenderer = t.GetComponent<LineRenderer>();
        if (lineRenderer != null) line.Append(" " + lineRenderer.GetPosition(0) + " to " + lineRenderer.GetPosition(1) + " " + lineRenderer.startColor + (lineRenderer.material.mainTexture != null ? " tiled" : ""));
        var music = t.GetComponent<AudioSource>();
        if (music != null) line.Append(music.isPlaying ? " playing " + music.clip : " silent");
        var dropdown = t.GetComponent<Dropdown>();
        // Empty dropdowns are skipped, since options[value] would be out of range.
        if (dropdown != null && dropdown.options.Count > 0) line.Append(" [" + dropdown.options[dropdown.value].text + "]");
        EngineHost.Print(line.ToString());
        foreach (Transform child in t) Dump(child, depth + 1);
    }
}
