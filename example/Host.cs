/*
 * Turns each typed command line into input for the Engine's frame loop, or into a printout of the
 * active objects. Run treats the first word as the command and the rest as one argument, usually a
 * slash path that GameObject.Find resolves among active objects. A press, click or toggle is
 * followed by exactly one Engine.Frame, so a scene load it asks for happens at the end of that
 * same frame. Show and ContextMenu both walk the active hierarchy through Tree.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part that Unity does for the scripts: the build list of scenes, the frames, and
/// the player's key presses, clicks and toggles; the editor's context menu; and a text view of
/// what is on screen.
/// </summary>
public static class Host
{
    public static void Boot() => Engine.Boot(("Main Menu", Scenes.BuildMainMenu), ("Game", Scenes.BuildGame));

    public static void Run(string line)
    {
        // Only the first space splits, so "click Canvas/Choose Skin" gives the command "click" and
        // the argument "Canvas/Choose Skin", spaces and all.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "":
                break;
            case "space":
                // The key goes into Input.down before the frame, and the frame clears it after
                // Update, so GetKeyDown sees it for this one frame only.
                Input.Press(KeyCode.Space);
                Engine.Frame();
                break;
            case "wait":
                // A failed parse leaves frames at 0, and a negative number also runs no loop, so
                // after the message nothing happens.
                if (!int.TryParse(argument, out int frames))
                    Console.WriteLine("wait takes a number of frames");
                for (int i = 0; i < frames; i++)
                    Engine.Frame();
                break;
            case "click":
                // Find sees only active objects, so a button under a hidden panel is reported
                // missing; the click runs as the frame's input, after pending Start calls and
                // before FixedUpdate.
                Button button = GameObject.Find(argument)?.GetComponent<Button>();
                if (button == null)
                    Console.WriteLine("no active button at " + argument);
                else
                    Engine.Frame(button.onClick.Invoke);
                break;
            case "toggle":
                Toggle toggle = GameObject.Find(argument)?.GetComponent<Toggle>();
                if (toggle == null)
                    Console.WriteLine("no active toggle at " + argument);
                else
                    Engine.Frame(() => toggle.isOn = !toggle.isOn);
                break;
            case "context":
                ContextMenu(argument);
                break;
            case "show":
                // An empty argument lists every root of the scene; otherwise Find may give null,
                // which the check reports and the filter then skips.
                GameObject[] shown = argument == "" ? SceneManager.GetActiveScene().GetRootGameObjects() : new[] { GameObject.Find(argument) };
                if (shown[0] == null)
                    Console.WriteLine("no active object at " + argument);
                foreach (GameObject gameObject in shown.Where(o => o != null))
                    Show(gameObject.transform);
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    // Runs the method marked [ContextMenu(menuItem)] on the first active component that has it.
    private static void ContextMenu(string menuItem)
    {
        foreach (GameObject gameObject in SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(o => Tree(o.transform)))
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                foreach (MethodInfo method in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (method.GetCustomAttribute<ContextMenuAttribute>()?.menuItem == menuItem)
                    {
                        // The method is called with no arguments; the first match, in hierarchy
                        // order and then component order, wins.
                        method.Invoke(behaviour, null);
                        return;
                    }
        Console.WriteLine("no context menu " + menuItem);
    }

    /// <summary>
    /// Pre-order: an object comes before its children, and an inactive object hides its whole
    /// subtree.
    /// </summary>
    private static GameObject[] Tree(Transform transform) => !transform.gameObject.activeSelf ? new GameObject[0]
        : Enumerable.Range(0, transform.childCount).SelectMany(i => Tree(transform.GetChild(i))).Prepend(transform.gameObject).ToArray();

    // The renderer's stand-in: a line for each active object, with its text, sprite, alpha or state.
    private static void Show(Transform transform)
    {
        foreach (GameObject gameObject in Tree(transform))
        {
            Vector3 position = gameObject.transform.position;
            // The format rounds to two decimals and drops trailing zeros, so x 1.5 and y -2.004
            // print as (1.5, -2).
            string line = Path(gameObject.transform) + string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", position.x, position.y);
            if (gameObject.GetComponent<Text>() is Text text)
                line += " \"" + text.text + "\"";
            if (gameObject.GetComponent<SpriteRenderer>()?.sprite is Sprite sprite)
                line += " sprite " + sprite.name;
            if (gameObject.GetComponent<Image>() is Image image)
                line += " alpha " + image.color.a.ToString(CultureInfo.InvariantCulture);
            if (gameObject.GetComponent<Toggle>() is Toggle toggle)
                line += toggle.isOn ? " on" : " off";
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// Names run from the root down, as in Canvas/Shop/Coins, the same form that Find and the click
    /// command accept.
    /// </summary>
    private static string Path(Transform transform) => transform.parent == null ? transform.name : Path(transform.parent) + "/" + transform.name;
}
