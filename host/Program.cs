// The start: plays the engine's part. Starts the stand-in server, loads the first scene (default "Lobby") with the persistent
// managers, runs frames, then reads one command a line on stdin (the commands are in README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Standin;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Acts as the engine's main loop: the host commands below drive the game one line at a time.
/// </summary>
public static class Program
{
    /// <summary>
    /// The optional first argument names the first scene; the exit code is 0 however the loop ends.
    /// </summary>
    public static int Main(string[] args)
    {
        GameHost.Start(args.Length > 0 ? args[0] : "Lobby");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) GameHost.Execute(line);
        Application.Quit();
        return 0;
    }
}

/// <summary>The host's commands, also used by the tests to drive the game as a player would.</summary>
public static class GameHost
{
    /// <summary>
    /// Resolved on the first Start in the process and reused by every later Start, so repeated
    /// starts share one server.
    /// </summary>
    private static string server;
    /// <summary>
    /// Raw text of each "set" command, keyed by its "Type.field" target; reapplied after each scene
    /// load and cleared by Start.
    /// </summary>
    private static readonly Dictionary<string, string> sceneValues = new Dictionary<string, string>();

    /// <summary>
    /// Starts the stand-in server once per process (unless STANDIN_SERVER already names one) and the first scene.
    /// </summary>
    public static void Start(string firstScene)
    {
        if (server == null)
        {
            server = Environment.GetEnvironmentVariable("STANDIN_SERVER");
            if (string.IsNullOrEmpty(server))
            {
                server = Server.Start();
                Console.WriteLine("Stand-in server: " + server);
            }
        }
        // Written back so anything reading STANDIN_SERVER sees the same address, including one
        // that Server.Start chose.
        Environment.SetEnvironmentVariable("STANDIN_SERVER", server);
        // The order matters: reset the engine, forget earlier scene values, register the scenes,
        // then load the first scene with the persistent managers and run one frame before the
        // first command.
        Engine.Reset();
        sceneValues.Clear();
        Scenes.Register();
        Engine.LoadScene(firstScene, Scenes.Persistent);
        Engine.Frame();
    }

    /// <summary>
    /// The first word picks the command, and rest is the trimmed text after it. In "type field  Jo
    /// Smith", rest starts with "field", so the typed value is "Jo Smith" with its inner space
    /// kept.
    /// </summary>
    public static void Execute(string line)
    {
        // A null separator splits on any whitespace; RemoveEmptyEntries drops the empty pieces
        // between repeated spaces.
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // A blank line does nothing, not even a frame.
        if (words.Length == 0) return;
        string rest = line.Trim().Substring(words[0].Length).Trim();
        try
        {
            switch (words[0])
            {
                case "click": Click(rest); break;
                case "call": Call(words[1], words.Skip(2).ToArray()); break;
                case "type": Find<InputField>(words[1]).text = rest.Substring(words[1].Length).Trim(); break;
                case "set": Set(words[1], rest.Substring(words[1].Length).Trim()); break;
                case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
                case "hit": Trigger(words[1], words[2], "OnTriggerEnter2D"); break;
                case "stay": Trigger(words[1], words[2], "OnTriggerStay2D"); break;
                case "scroll": Scroll(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                // wait, show, prefs and unknown commands return before the trailing frame; wait
                // runs the engine itself for the given seconds.
                case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return;
                case "scene": LoadScene(words[1]); break;
                case "show": Show(); return;
                case "prefs": Prefs(); return;
                case "pref": Pref(words[1], rest.Substring(words[1].Length).Trim()); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("Error: unknown command " + words[0]); return;
            }
        }
        catch (HostError e)
        {
            Console.WriteLine("Error: " + e.Message);
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown inside a method reached by reflection is logged as the game's
            // own error, not as a bad command.
            Engine.LogException(e.InnerException ?? e);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Catches missing words (IndexOutOfRange), bad numbers and unknown enum or key names.
            // Any other exception reaches the caller.
            Console.WriteLine("Error: bad command: " + line.Trim());
        }
        // Runs one frame after every other command, including one that failed.
        Engine.Frame();
    }

    /// <summary>
    /// Marks a player-level mistake; its message is printed as is.
    /// </summary>
    private class HostError : Exception
    {
        public HostError(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Yields every component of every object, active or not, in Engine.Objects order.
    /// </summary>
    private static IEnumerable<Component> Components()
    {
        foreach (GameObject go in Engine.Objects())
            foreach (Component c in go.GetComponents<Component>())
                yield return c;
    }

    /// <summary>The active component of the named type (the first one when several are active).</summary>
    private static Component Script(string typeName)
    {
        // Matches on the short type name, ignoring the namespace. An inactive component is used
        // only when none is active, so call and set still reach scripts on hidden panels.
        Component found = Components().FirstOrDefault(c => c.GetType().Name == typeName && c.gameObject.activeInHierarchy)
            ?? Components().FirstOrDefault(c => c.GetType().Name == typeName);
        if (found == null) throw new HostError("no " + typeName + " in scene " + Engine.ActiveScene);
        return found;
    }

    /// <summary>The active component T of the object NAME, or of the field Component.field.</summary>
    private static T Find<T>(string name) where T : Component
    {
        List<T> matches;
        int dot = name.IndexOf('.');
        // A name containing "[" is always an object name, even if it also has a dot.
        if (dot > 0 && !name.Contains("["))
        {
            object value = Engine.Field(Script(name.Substring(0, dot)), name.Substring(dot + 1));
            // The field may hold a GameObject or a Component; either way its object's components
            // are searched.
            GameObject go = value as GameObject ?? (value as Component)?.gameObject;
            matches = go == null ? new List<T>() : go.GetComponents<Component>().OfType<T>().ToList();
        }
        else
        {
            matches = Components().OfType<T>().Where(c => c.gameObject.name == name).ToList();
        }
        // Exactly one active match is needed. No match, no active match and several active matches
        // are each reported as a separate error.
        if (matches.Count == 0) throw new HostError("no " + typeof(T).Name + " named " + name);
        List<T> active = matches.Where(c => c.gameObject.activeInHierarchy).ToList();
        if (active.Count == 0) throw new HostError(name + " is not active");
        if (active.Count > 1) throw new HostError(active.Count + " objects are named " + name + ": use Component.field");
        return active[0];
    }

    private static void Click(string name)
    {
        // Checks every toggle by name, active or not, so Find may still report an inactive toggle.
        if (Components().OfType<Toggle>().Any(t => t.gameObject.name == name))
        {
            // A tap on a toggle flips it.
            Toggle toggle = Find<Toggle>(name);
            if (!toggle.interactable) throw new HostError(name + " is not interactable");
            toggle.isOn = !toggle.isOn;
            return;
        }
        Button button = Find<Button>(name);
        if (!button.interactable) throw new HostError(name + " is not interactable");
        button.onClick.Invoke();
    }

    private static void Call(string target, string[] args)
    {
        // The method name follows the last dot. A target with no dot makes Substring throw, which
        // is reported as a bad command.
        int dot = target.LastIndexOf('.');
        Component script = Script(target.Substring(0, dot));
        string methodName = target.Substring(dot + 1);
        // The first public method of that name wins if it takes exactly as many arguments, or
        // fewer with a trailing string that absorbs the extra words, or more whose first unfilled
        // parameter is optional.
        MethodInfo method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == methodName && (m.GetParameters().Length == args.Length
                || (m.GetParameters().Length > 0 && m.GetParameters().Length < args.Length && m.GetParameters().Last().ParameterType == typeof(string))
                || (m.GetParameters().Length > args.Length && m.GetParameters()[args.Length].IsOptional)));
        if (method == null) throw new HostError(script.GetType().Name + " has no public method " + methodName + " taking " + args.Length + " arguments");
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            if (i >= args.Length)
            {
                // Omitted optional parameters get their declared defaults.
                values[i] = parameters[i].DefaultValue;
                continue;
            }
            // The last parameter takes every remaining word joined by single spaces. For Foo(int
            // a, string b) with "3 hello world", a=3 and b="hello world".
            string text = i == parameters.Length - 1 ? string.Join(" ", args.Skip(i)) : args[i];
            values[i] = Convert(text, parameters[i].ParameterType);
        }
        object result = method.Invoke(script, values);
        // An iterator method's body runs only when iterated, so a returned IEnumerator is started
        // as a coroutine on the script.
        if (result is IEnumerator routine && script is MonoBehaviour mb) mb.StartCoroutine(routine);
    }

    private static object Convert(string text, Type type)
    {
        if (type == typeof(string)) return text;
        // Enum names parse case-insensitively; other types use the invariant culture, so "1.5"
        // parses the same in any locale.
        if (type.IsEnum) return Enum.Parse(type, text, true);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    private static void Set(string target, string value)
    {
        int dot = target.LastIndexOf('.');
        Component script = Script(target.Substring(0, dot));
        FieldInfo field = Engine.FieldOf(script, target.Substring(dot + 1));
        field.SetValue(script, Convert(value, field.FieldType));
        // Recorded under the full target so a later scene load reapplies it; setting the same
        // target again replaces the earlier value.
        sceneValues[target] = value;
    }

    /// <summary>Loads a scene; the values set so far are the scene's inspector values, so its new scripts get them before Start.</summary>
    private static void LoadScene(string name)
    {
        Engine.LoadScene(name);
        // The dictionary is copied first because Set writes into it during the loop. A value whose
        // type is absent from the new scene is skipped but kept for later scenes.
        foreach (KeyValuePair<string, string> value in sceneValues.ToArray())
            if (Components().Any(c => c.GetType().Name == value.Key.Substring(0, value.Key.LastIndexOf('.')))) Set(value.Key, value.Value);
    }

    private static void Trigger(string name, string tag, string message)
    {
        GameObject target = Engine.Objects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        if (target == null) throw new HostError("no active object named " + name);
        // As in Unity, an object whose colliders are all off gets no trigger.
        Collider2D[] colliders = target.GetComponents<Collider2D>();
        // An object with no colliders still gets the message; only colliders that are all disabled
        // block it.
        if (colliders.Length > 0 && !colliders.Any(c => c.enabled)) throw new HostError(name + "'s collider is off");
        GameObject other = Engine.SceneObject(tag);
        other.tag = tag;
        // A temporary object carrying the tag and a Collider2D is passed as the other collider to
        // every component of the target, then destroyed.
        Collider2D collider = other.AddComponent<Collider2D>();
        foreach (Component c in target.GetComponents<Component>()) Engine.Send(c, message, collider);
        UnityEngine.Object.Destroy(other);
    }

    /// <summary>A drag on a list: moves its content (the active RectTransform NAME) up by PIXELS.</summary>
    private static void Scroll(string name, float pixels)
    {
        RectTransform content = Find<RectTransform>(name);
        // Positive pixels raise y: at y=0, "scroll list 120" leaves y at 120.
        content.anchoredPosition = new Vector2(content.anchoredPosition.x, content.anchoredPosition.y + pixels);
    }

    private static void Show()
    {
        Console.WriteLine("Scene " + Engine.ActiveScene);
        foreach (GameObject go in Engine.Objects())
        {
            if (!go.activeInHierarchy) continue;
            foreach (Text text in go.GetComponents<Component>().OfType<Text>())
                if (text.enabled) Console.WriteLine("  " + go.name + ": " + text.text);
        }
        // Lists the active objects that Engine.IsPanel counts as panels, comma-separated.
        Console.WriteLine("Panels: " + string.Join(", ", Engine.Objects().Where(go => go.activeInHierarchy && Engine.IsPanel(go)).Select(go => go.name)));
    }

    private static void Prefs()
    {
        foreach (KeyValuePair<string, object> p in PlayerPrefs.All())
            Console.WriteLine(p.Key + " = " + System.Convert.ToString(p.Value, CultureInfo.InvariantCulture));
    }

    private static void Pref(string key, string value)
    {
        int i;
        float f;
        // The value's type decides the setter: "5" is stored as an int, "5.0" or "2.5" as a float,
        // and "abc" as a string.
        if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) PlayerPrefs.SetInt(key, i);
        else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) PlayerPrefs.SetFloat(key, f);
        else PlayerPrefs.SetString(key, value);
    }
}
