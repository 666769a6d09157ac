// The example host: it does the Unity editor's and the player's part. It builds the scenes in code
// (Scenes.cs), starts the one named on the command line and reads typed commands until input ends
// or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Host
{
    /// <summary>
    /// registered makes the scene registration and the quitting subscription happen once, however
    /// often Start runs; quit is set by the Application.quitting handler and ends the command loop
    /// in Main.
    /// </summary>
    private static bool registered, quit;

    /// <summary>Registers the scenes in build order, loads one and runs the frame that builds it.</summary>
    public static void Start(string scene)
    {
        if (!registered)
        {
            SceneManager.AddScene("Menu", Scenes.Menu);
            SceneManager.AddScene("Game", Scenes.Game);
            SceneManager.AddScene("Loading", Scenes.Loading);
            Application.quitting += () => quit = true;
            registered = true;
        }
        // Cleared on every Start, so a quit from an earlier run does not end the command loop of
        // the next one.
        quit = false;
        SceneManager.LoadScene(scene);
        // Until this frame runs the scene's objects do not exist, so commands such as find or
        // click would see nothing.
        EngineLoop.Frame();
    }

    public static int Main(string[] args)
    {
        // With no argument the menu scene starts.
        Start(args.Length > 0 ? args[0] : "Menu");
        string line;
        // quit is checked before each read, so a command that makes the game quit stops the loop
        // before any further line is read.
        while (!quit && (line = Console.ReadLine()) != null)
            Execute(line);
        // Quit is called here only when input ended first, so quitting is not requested a second
        // time.
        if (!quit)
            Application.Quit();
        return 0;
    }

    /// <summary>Runs one command line; a bad one prints why.</summary>
    public static void Execute(string line)
    {
        // A null separator splits on any whitespace, and empty entries are dropped: "  wait   2 "
        // gives ["wait", "2"].
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        float number;
        // Only click and find use the rest of the line; the others read single words.
        string rest = Rest(line);
        switch (words[0])
        {
            // The invariant culture makes "0.5" parse the same on every machine locale.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number):
                EngineLoop.Run(number);
                return;
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Input.QueueKeyDown(key);
                return;
            case "axis" when words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number):
                CrossPlatformInputManager.SetAxis(words[1], number);
                return;
            case "seed" when words.Length == 2 && int.TryParse(words[1], out int seed):
                UnityEngine.Random.InitState(seed);
                return;
            case "click" when words.Length >= 2:
                var button = GameObject.Find(rest)?.GetComponent<Button>();
                if (button != null && button.enabled && button.interactable)
                    button.onClick.Invoke();
                else
                    Console.WriteLine("can't click " + rest);
                return;
            case "call" when words.Length == 3 || words.Length == 4:
                Call(words[1], words[2], words.Length == 4 ? words[3] : null);
                return;
            case "find" when words.Length >= 2:
                // FindObjectsOfTypeAll also returns inactive objects, so find can report objects
                // that click, which uses GameObject.Find, cannot reach; the first exact name match
                // wins.
                var found = Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(go => go.name == rest);
                Console.WriteLine(found == null ? rest + " not found"
                    : found.name + ": " + (found.activeInHierarchy ? "active" : "inactive") + " at " + found.transform.position);
                return;
            case "show" when words.Length == 1:
                Show();
                return;
        }
        // Reached by an unknown word and by any case whose guard fails, such as a wrong word count
        // or a number that does not parse.
        Console.WriteLine("bad command: " + line + " (wait SECONDS, key KEYCODE, axis NAME VALUE, click NAME, "
            + "call NAME COMPONENT.METHOD [ARG], show, find NAME, seed N)");
    }

    /// <summary>The line after its command word: a name may hold spaces ("Main Camera").</summary>
    private static string Rest(string line)
    {
        // Example: "click  Main Camera" gives IndexOf 5, Substring(6) " Main Camera", and the
        // final Trim leaves "Main Camera".
        line = line.Trim();
        return line.Substring(line.IndexOf(' ') + 1).Trim();
    }

    private static void Call(string objectName, string target, string argument)
    {
        // "Player.Attack" splits into the component type name "Player" and the method name
        // "Attack".
        var names = target.Split('.');
        // The component is matched by its simple type name, and the first such component on the
        // object is used.
        var component = GameObject.Find(objectName)?.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == names[0]);
        // The method must be public and non-static with exactly zero parameters when no argument
        // is given, or one when one is; a target without exactly one dot gives null.
        var method = names.Length != 2 || component == null ? null : component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Length == (argument == null ? 0 : 1));
        if (method == null)
        {
            Console.WriteLine("can't call " + target + " on " + objectName);
            return;
        }
        try
        {
            // The text is converted to the parameter's type, e.g. "2.5" to a float; text that does
            // not convert lands in the first catch.
            var arguments = argument == null ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            // A void method returns null, so it prints nothing.
            var result = method.Invoke(component, arguments);
            if (result != null)
                Console.WriteLine(result);
        }
        catch (Exception e) when (e is FormatException || e is InvalidCastException)
        {
            Console.WriteLine("bad argument " + argument + " for " + target);
        }
        catch (TargetInvocationException e)
        {
            // Exceptions thrown inside the called method arrive wrapped; only the inner one's type
            // and message are printed.
            Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
    }

    private static void Show()
    {
        foreach (var go in Resources.FindObjectsOfTypeAll<GameObject>().Where(o => o.activeInHierarchy))
        {
            foreach (var text in go.GetComponents<Text>().Where(t => t.enabled))
                Console.WriteLine(go.name + ": " + text.text.Replace("\n", " "));
            foreach (var image in go.GetComponents<Image>().Where(i => i.enabled))
                Console.WriteLine(go.name + ": fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            foreach (var bar in go.GetComponents<Bar>())
                Console.WriteLine(go.name + ": bar " + bar.Fill);
            foreach (var button in go.GetComponents<Button>())
                Console.WriteLine(go.name + ": button " + (button.enabled && button.interactable ? "on" : "off"));
        }
    }
}
