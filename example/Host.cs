/*
 * Drives the game from a console: Main calls Start, then feeds each line from standard input to
 * Command until input ends or a line reads quit. Start applies paired options, registers the Menu
 * and Game builders with Engine by name, loads Menu and runs one frame. Command sets Input state
 * and advances time with Engine.Frame or Engine.Run. Show prints the scene name, the main camera's
 * pose, the text of every Text on an active branch and each Image found, using Tree to walk active
 * children.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part of a Unity player: registers the two scenes, loads the menu, runs frames and
/// turns typed commands into input.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        Start(args);
        // Reading stops at end of input or at a trimmed line equal to quit, so Command never sees
        // quit.
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Command(line);
    }

    public static void Start(params string[] args)
    {
        // Options come in name and value pairs; i + 1 < length drops a trailing name with no
        // value, and unknown names are skipped.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--company") Application.companyName = args[i + 1];
            if (args[i] == "--product") Application.productName = args[i + 1];
            if (args[i] == "--bundle") Application.bundleIdentifier = args[i + 1];
            if (args[i] == "--policy") GBNHZinit.privacyPolicyUrl = args[i + 1];
            // Seeding Random makes repeated runs with the same commands give the same random
            // choices.
            if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
        }
        // Builders are registered before the first load so Engine can look up Menu, and later
        // Game, by name.
        Engine.scenes["Menu"] = MenuScene.Build;
        Engine.scenes["Game"] = GameScene.Build;
        Engine.LoadNow("Menu");
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // Words are split on spaces only, with empty entries removed, so repeated spaces are fine.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // f parses word i with the invariant culture, so decimals always use a dot, e.g. wait 0.5.
        Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "click":
                // The button is looked up by object name; a missing object, a missing Button and a
                // non-interactable button each print a message instead of clicking, and a frame
                // runs in every case.
                GameObject target = GameObject.Find(w[1]);
                Button button = target == null ? null : target.GetComponent<Button>();
                if (button == null) Console.WriteLine("no button " + w[1] + " on screen");
                else if (!button.interactable) Console.WriteLine(w[1] + " is not interactable");
                else button.onClick.Invoke();
                Engine.Frame();
                break;
            case "hold":
                // hold only stores the two axes, clamped to -1 to 1, and runs no frame.
                Input.axes["Horizontal"] = Mathf.Clamp(f(1), -1, 1);
                Input.axes["Vertical"] = Mathf.Clamp(f(2), -1, 1);
                break;
            case "drag":
                GameObject area = GameObject.Find(w[1]);
                EventTrigger trigger = area == null ? null : area.GetComponent<EventTrigger>();
                if (trigger == null) { Console.WriteLine("nothing to drag at " + w[1]); break; }
                // A drag starts at screen centre, presses, then moves in ten frames of a tenth
                // each. Trace: drag LookArea 50 20 moves 5 and 2 per frame, ends 50 and 20 from
                // centre, then releases.
                Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                trigger.pointerDown.Invoke();
                Input.mouseDown[0] = true;
                Engine.Frame();
                for (int i = 0; i < 10; i++)
                {
                    Input.mousePosition = Input.mousePosition + new Vector3(f(2) / 10, f(3) / 10, 0);
                    Engine.Frame();
                }
                Input.mouseUp[0] = true;
                trigger.pointerUp.Invoke();
                Engine.Frame();
                break;
            case "key":
                // The key name is parsed ignoring case, so key escape works.
                Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                Engine.Frame();
                break;
            case "wait":
                Engine.Run(f(1));
                break;
            case "screen":
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("commands: click NAME, hold H V, drag NAME DX DY, key CODE, wait SECONDS, screen, quit");
                break;
        }
    }

    public static string Show()
    {
        StringWriter s = new StringWriter();
        s.WriteLine("scene " + Engine.sceneName);
        Camera head = Camera.main;
        if (head != null) s.WriteLine("camera at " + head.transform.position + " facing " + Mathf.RoundToInt(head.transform.rotation.eulerAngles.y));
        // Only root transforms start the walk, and Tree skips inactive children, so hidden panels
        // and their texts are not printed.
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).SelectMany(Tree).Select(t => t.GetComponent<Text>()).Where(t => t != null))
            s.WriteLine(t.name + ": " + t.text);
        // Each Image prints its sprite name, or nothing when it has no sprite, and its anchored
        // position.
        foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image>())
            s.WriteLine(i.name + ": [" + (i.sprite == null ? "" : i.sprite.name) + "] at " + ((RectTransform)i.transform).anchoredPosition);
        return s.ToString();
    }

    static System.Collections.Generic.IEnumerable<Transform> Tree(Transform t)
    {
        // The given transform is always yielded, active or not; only children are checked with
        // activeSelf, and an inactive child cuts off its whole branch.
        yield return t;
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf)
                foreach (Transform c in Tree(t.GetChild(i))) yield return c;
    }
}
