// The typed commands the host reads: hold KEY, release KEY, press KEY (held one frame, then
// released), type TEXT, axis NAME VALUE, wait SECONDS, show, inspect OBJECT, move OBJECT X Y,
// load SCENE, quit. KEY is a KeyCode name. What the game logs is printed as it happens, a line
// repeated frame after frame only once with its count.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Drives the game from typed lines and prints its log with repeated lines collapsed. Run splits a
/// line into a verb and its words, changes input or runs frames through Input and Engine, and
/// answers through Say. Unknown keys, bad numbers, unknown objects and missing words are printed as
/// messages rather than thrown. Print and Flush share lastMessage and repeats: Print holds back a
/// message equal to the last one, and every Flush prints the held count and starts afresh; each Say
/// and each Run makes such a Flush.
/// </summary>
public static class Commands
{
    static string lastMessage;
    static int repeats;

    public static void Print(string line)
    {
        // Only the text after the first ']' is compared, so "[   1.50] hit" followed by "[   1.52]
        // hit" counts as a repeat. A line without ']' gives IndexOf -1, and the whole line is
        // compared.
        string message = line.Substring(line.IndexOf(']') + 1);
        if (message == lastMessage) { repeats++; return; }
        Flush();
        lastMessage = message;
        Console.WriteLine(line);
    }

    public static void Flush()
    {
        if (repeats > 0) Console.WriteLine("          (the line above {0} more times)", repeats);
        repeats = 0;
        lastMessage = null;
    }

    static void Say(string text) { Flush(); Console.WriteLine(text); }

    static KeyCode Key(string name)
    {
        KeyCode key;
        // The match ignores case, and the second try lets "left" name LeftArrow.
        if (Enum.TryParse(name, true, out key)) return key;
        if (Enum.TryParse(name + "Arrow", true, out key)) return key;
        throw new ArgumentException("no key named " + name);
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    static GameObject Object(string name)
    {
        GameObject go = Engine.FindAny(name);
        if (go == null) throw new ArgumentException("no object named " + name + " in the scene");
        return go;
    }

    public static void Run(string line)
    {
        // The line is split at the first space only, so "type hello world" types "hello world".
        // args holds rest's words without empty entries, and reading a missing one raises
        // IndexOutOfRangeException.
        string[] words = line.Split(new[] { ' ' }, 2);
        string verb = words[0].ToLowerInvariant(), rest = words.Length > 1 ? words[1].Trim() : "";
        string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (verb)
            {
                case "hold": Input.SetKey(Key(rest), true); Say("holding " + Key(rest)); break;
                case "release": Input.SetKey(Key(rest), false); Say("released " + Key(rest)); break;
                case "press":
                    // The key is down through one frame and up through the next, so the game sees
                    // the press and the release in separate frames.
                    Input.SetKey(Key(rest), true);
                    Engine.Frame();
                    Input.SetKey(Key(rest), false);
                    Engine.Frame();
                    Say("pressed " + Key(rest));
                    break;
                case "type": Input.Type(rest); Engine.Frame(); Say("typed \"" + rest + "\""); break;
                case "axis": Input.SetAxis(args[0], Number(args[1])); Say("axis " + args[0] + " = " + Number(args[1])); break;
                case "wait":
                    // Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames and
                    // "wait 0.01" runs 1.
                    Engine.RunFrames((int)Math.Round(Number(rest) * 60));
                    Say(string.Format(CultureInfo.InvariantCulture, "waited {0} s, game time {1:0.00}", rest, Time.time));
                    break;
                case "show": Show(); break;
                case "inspect": Inspect(Object(rest)); break;
                case "move":
                    GameObject go = Object(args[0]);
                    go.transform.position = new Vector3(Number(args[1]), Number(args[2]), go.transform.position.z);
                    Say("moved " + go.name + " to " + go.transform.position);
                    break;
                // An unknown name reaches LoadScene as index -1 and is reported as not in the
                // build.
                case "load": Engine.LoadScene(rest); Flush(); break;
                default: Say("commands: hold KEY, release KEY, press KEY, type TEXT, axis NAME VALUE, wait SECONDS, show, inspect OBJECT, move OBJECT X Y, load SCENE, quit"); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Say(e is IndexOutOfRangeException ? "missing argument: " + line : e.Message);
        }
        Flush();
    }

    static void Show()
    {
        Say("scene " + Application.loadedLevel + " \"" + Application.loadedLevelName + "\", game time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
        foreach (string control in Engine.LastGui) Console.WriteLine("  " + control);
    }

    /// <summary>Every field of each component, private ones too, as the inspector's debug mode
    /// shows them; the Transform's position and rotation first.</summary>
    static void Inspect(GameObject go)
    {
        Say(go.name + " (tag " + go.tag + ")" + (go.activeInHierarchy ? "" : " inactive"));
        Vector3 e = go.transform.rotation.eulerAngles;
        Console.WriteLine("  Transform: position {0}, rotation ({1:0.#}, {2:0.#}, {3:0.#})", go.transform.position, Signed(e.x), Signed(e.y), Signed(e.z));
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform) continue;
            Behaviour b = c as Behaviour;
            Console.WriteLine("  " + c.GetType().Name + (b != null && !b.enabled ? " (disabled)" : ""));
            // Components whose type is in Engine's assembly list their public fields and read-only
            // public properties; all other components list their private fields too.
            bool standIn = c.GetType().Assembly == typeof(Engine).Assembly;
            // Each pass takes the fields declared on one type, from the concrete type up to
            // MonoBehaviour, Behaviour or Component, so each field shows once. Names containing
            // '<' and constants are skipped.
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly | (standIn ? 0 : BindingFlags.NonPublic);
                foreach (FieldInfo f in t.GetFields(flags).Where(f => !f.Name.Contains("<") && !f.IsLiteral))
                    Console.WriteLine("    {0}{1} = {2}", f.Name, f.IsStatic ? " (static)" : "", Format(f.GetValue(f.IsStatic ? null : c)));
                if (standIn)
                    foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(p => p.CanRead && !p.CanWrite))
                        Console.WriteLine("    {0} = {1}", p.Name, Format(p.GetValue(c, null)));
            }
        }
    }

    /// <summary>
    /// Maps eulerAngles from 0..360 to -180..180, so 270 shows as -90.
    /// </summary>
    static float Signed(float angle) { return angle > 180 ? angle - 360 : angle; }

    static string Format(object value)
    {
        // A null value fails the is test and is handled by the next line. 'null (destroyed)'
        // appears only when the Object's own comparison with null is true.
        if (value is UnityEngine.Object) return value as UnityEngine.Object == null ? "null (destroyed)" : ((UnityEngine.Object)value).name;
        if (value == null) return "null";
        if (value is string) return "\"" + value + "\"";
        // Values below 0.01 keep three significant digits so they don't show as 0: 0.0012345 gives
        // "0.00123", while 3.14159 gives "3.142".
        if (value is float) return ((float)value).ToString(Math.Abs((float)value) < 0.01f ? "G3" : "0.###", CultureInfo.InvariantCulture);
        if (value is Quaternion) { Vector3 e = ((Quaternion)value).eulerAngles; return string.Format("rotation ({0:0.#}, {1:0.#}, {2:0.#})", Signed(e.x), Signed(e.y), Signed(e.z)); }
        if (value is RebindableKey) return ((RebindableKey)value).inputName + " " + ((RebindableKey)value).input;
        if (value is GUIStyle) return "style " + ((GUIStyle)value).name;
        // Any KeyValuePair, matched by type name, shows as "key: value". This is how dictionary
        // entries appear in the list form below.
        if (value.GetType().Name.StartsWith("KeyValuePair"))
            return Format(value.GetType().GetProperty("Key").GetValue(value, null)) + ": " + Format(value.GetType().GetProperty("Value").GetValue(value, null));
        IEnumerable items = value as IEnumerable;
        if (items != null && !(value is string))
            return "[" + string.Join(", ", items.Cast<object>().Take(30).Select(Format)) + "]";
        return value.ToString();
    }
}
