/*
 * Runs the game without a display and reports it as text. Start steps fixed 0.1-second frames over
 * the loader scene until it requests a level, its flash stops waiting, or 100 frames pass. Only a
 * request for "Main" goes on to build that scene. After that, Execute takes one text command at a
 * time and ends each handled command with one frame and a screen dump to the writer given to the
 * constructor. Call and Convert use reflection to find a method by name and argument count on a
 * named object, then turn each word into that parameter's type. FindObject serves every lookup and
 * throws when no object has the name; Execute catches that and prints it as an error line.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads the loader scene, runs frames until it asks for "Main", builds Main,
/// then runs commands (press, call, wait), a frame after each, and prints the screen.
/// </summary>
public class Host
{
    /// <summary>
    /// Seconds passed to each engine frame. "wait" steps by this amount, so "wait 1" runs about ten
    /// frames; float rounding in the running sum can add one more.
    /// </summary>
    public const float FrameTime = 0.1f;
    /// <summary>
    /// Receives every printed line: screens, call results, "is off" notices and errors.
    /// </summary>
    readonly TextWriter output;

    public Host(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>Runs the loader; false when it stops without asking for the Main scene.</summary>
    public bool Start()
    {
        // The engine loop is cleared before the loader is built, and again before Main, so each
        // scene's frames start from what that scene builds.
        EngineLoop.Clear();
        // Reset so that a level request left over from an earlier Start cannot end the loop before
        // the first frame.
        Application.requestedLevel = null;
        LoadGame loader = LoaderScene.Build();
        // The loop ends at whichever comes first: 100 frames (10 seconds of game time), any level
        // request, or the loader's flash no longer waiting.
        for (int frame = 0; frame < 100 && Application.requestedLevel == null && loader.flash.waiting; frame++)
        {
            Frame();
        }
        // A timeout, another level name, or a stopped flash with no request all print the loader's
        // objects, so its notice text is visible, and then report failure.
        if (Application.requestedLevel != "Main")
        {
            PrintObject(loader.gameObject);
            return false;
        }
        EngineLoop.Clear();
        MainScene.Build();
        // One frame runs before the first print, so the new scene updates once before it is shown.
        Frame();
        PrintScreen();
        return true;
    }

    public void Frame()
    {
        EngineLoop.Frame(FrameTime);
    }

    /// <summary>One command, then a frame, then the screen.</summary>
    public void Execute(string line)
    {
        // Dropping empty entries lets repeated spaces pass. A blank line or a line starting with
        // "#" returns at once, with no frame and no print.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) { return; }
        try
        {
            switch (words[0])
            {
                case "press":
                    // A missing word throws an index error, which is caught below and printed like
                    // any other error; the frame still runs.
                    Press(words[1]);
                    break;
                case "call":
                    // For example, "call Foo Bar 3 x" looks up method Bar with two parameters on
                    // the object Foo and passes the words "3" and "x".
                    Call(words[1], words[2], words.Skip(3).ToArray());
                    break;
                case "wait":
                    // The limit is parsed on every pass, so a non-number fails before any frame
                    // runs. "wait 0" runs none.
                    for (float t = 0f; t < float.Parse(words[1]); t += FrameTime) { Frame(); }
                    break;
                default:
                    // An unknown command returns before the trailing frame and print, so it leaves
                    // the game untouched.
                    output.WriteLine("unknown command: " + words[0]);
                    return;
            }
        }
        catch (Exception e)
        {
            // Method.Invoke wraps whatever the invoked method throws. Unwrapping prints the game's
            // own message instead of the wrapper's.
            if (e is TargetInvocationException) { e = e.InnerException; }
            output.WriteLine("error: " + e.Message);
            Debug.LogException(e);
        }
        // This runs after both successes and caught errors, so every handled command advances
        // exactly one frame and then prints.
        Frame();
        PrintScreen();
    }

    public static GameObject FindObject(string name)
    {
        // Passing true includes inactive objects, so closed panels can still be found. If two
        // objects share a name, the first one returned wins.
        GameObject found = UnityEngine.Object.FindObjectsOfType<GameObject>(true).FirstOrDefault(go => go.name == name);
        if (found == null) { throw new ArgumentException("no object named " + name); }
        return found;
    }

    void Press(string name)
    {
        GameObject go = FindObject(name);
        Button button = go.GetComponent<Button>();
        if (button == null) { throw new ArgumentException(name + " is not a button"); }
        // A button that is hidden or not interactable is reported, not clicked. This is not an
        // error, so the frame and print still follow.
        if (!go.activeInHierarchy || !button.interactable)
        {
            output.WriteLine(name + " is off");
            return;
        }
        button.onClick.Invoke();
    }

    void Call(string name, string methodName, string[] args)
    {
        foreach (Component c in FindObject(name).GetComponents<Component>())
        {
            // Only the name and the parameter count select the method. Components are tried in
            // order and the first match wins, so a matching method on an earlier component hides
            // one on a later component.
            MethodInfo method = c.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null) { continue; }
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++) { values[i] = Convert(args[i], parameters[i].ParameterType); }
            object result = method.Invoke(c, values);
            // Only non-void results are printed. Concatenation turns a null result into "Bar = "
            // with nothing after it.
            if (method.ReturnType != typeof(void)) { output.WriteLine(methodName + " = " + result); }
            return;
        }
        throw new ArgumentException(name + " has no method " + methodName + " with " + args.Length + " arguments");
    }

    /// <summary>A number, a word, a card number for a card (the player's, else a copy of the data's), an object's name for a component.</summary>
    static object Convert(string arg, Type type)
    {
        // The card number is checked against GSI first, so a bad number fails with its own message
        // before any card is fetched.
        if (typeof(CardObject).IsAssignableFrom(type))
        {
            int id = int.Parse(arg);
            if (GamePlaySession.instance.GSI.GetCard(id) == null) { throw new ArgumentException("no card numbered " + arg); }
            return GamePlaySession.instance.GetOwnCardOrClone(id);
        }
        if (type == typeof(GameObject)) { return FindObject(arg); }
        if (typeof(Component).IsAssignableFrom(type))
        {
            // Returns the first component on the named object that fits the parameter type. If
            // none fits, it returns null, and null is passed to the method.
            return FindObject(arg).GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
        }
        // Enum words are matched by name and are case-sensitive, for example "WRESTLER".
        if (type.IsEnum) { return Enum.Parse(type, arg); }
        // The invariant culture makes "0.5" parse the same everywhere. A type that cannot convert
        // from a string throws, and Execute prints that as an error.
        return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>The current panel, the HUD and any open pop-up.</summary>
    public void PrintScreen()
    {
        // With no current handler or no open panel, only the overlays are printed.
        Animator panel = ScreenHandler.current != null ? ScreenHandler.current.GetCurrentPanel() : null;
        if (panel != null) { PrintObject(panel.gameObject); }
        foreach (string overlay in new[] { "HUD", "PopUp" })
        {
            // GameObject.Find returns only active objects, so a hidden HUD or a closed pop-up
            // prints nothing.
            GameObject go = GameObject.Find(overlay);
            if (go != null) { PrintObject(go); }
        }
    }

    void PrintObject(GameObject root)
    {
        output.WriteLine("[" + root.name + "]");
        // Without the includeInactive flag, inactive children are skipped. Each component prints
        // at most one line: the first branch that matches wins.
        foreach (Component c in root.GetComponentsInChildren<Component>())
        {
            if (c is Text text && text.enabled) { output.WriteLine(text.name + ": " + text.text); }
            else if (c is Button button) { output.WriteLine(button.name + ": " + (button.interactable ? "on" : "off")); }
            else if (c is CardSelector selector && selector.cards.Count > 0)
            {
                output.WriteLine(selector.name + ": " + string.Join(", ", selector.cards.Select(card => card.CardNumber + " " + card.name)));
            }
            else if (c is Image image && image.sprite != null)
            {
                // The fill is shown only below 1. For example, a fill of 0.5 prints "stars (fill
                // 0.50)".
                output.WriteLine(image.name + ": " + image.sprite.name + (image.fillAmount < 1f ? " (fill " + image.fillAmount.ToString("0.00") + ")" : ""));
            }
        }
    }
}
