// The host's part: plays Unity's role. It registers the scenes, creates the boot scene with Main,
// runs frames, and reads commands from standard input, one a line (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// Each simulated frame advances time by a sixtieth of a second, and both Run and Do step the
    /// engine by exactly this amount.
    /// </summary>
    public const float FrameTime = 1f / 60;
    /// <summary>
    /// Lets reflection reach private and static members too, so call and set can reach whatever a
    /// button or the inspector could.
    /// </summary>
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static void Main(string[] args)
    {
        var data = "aquarium-data";
        // Arguments are read in pairs, and the i + 1 bound drops a trailing flag that has no
        // value. Unknown flags are skipped, and a repeated flag keeps its last value.
        for (var i = 0; i + 1 < args.Length; i += 2)
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--cross") Scenes.CrossUrl = args[i + 1];
        Start(Path.GetFullPath(data));
        Console.WriteLine("Ready. Commands: call, down, enter, exit, click, key, pinch, swipe, doubletap, set, wait, look");
        string line;
        // Input is read until it ends. Blank lines and lines starting with # are skipped, so a
        // script file can carry notes.
        while ((line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0 && !line.StartsWith("#")) Do(line);
        // Saves PlayerPrefs once, after the last command, on top of any saves the game made during
        // play.
        PlayerPrefs.Save();
    }

    /// <summary>Starts the game on a data folder: the boot scene with Main, then frames until the menu is up.</summary>
    public static void Start(string dataFolder)
    {
        Engine.Reset();
        // Must be set before the boot scene loads, because Main reads save.json from this path.
        Application.persistentDataPath = dataFolder;
        Scenes.Register();
        SceneManager.LoadScene("boot");
        // Run(0.1f) steps six frames, with t at 0, 1/60, up to 5/60; at t = 6/60 the loop
        // condition is no longer met.
        Run(0.1f);
    }

    public static void Run(float seconds)
    {
        // The 1e-4 margin stops float drift in t from adding one extra frame when seconds is a
        // whole number of frames.
        for (var t = 0f; t < seconds - 1e-4f; t += FrameTime) Engine.Frame(FrameTime);
    }

    public static void Do(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // rest is everything after the first word, with inner spaces kept, so object names and set
        // values may contain spaces.
        var rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
        try
        {
            switch (words[0])
            {
                case "call": Call(words[1], words.Skip(2).ToArray()); break;
                // A missing word makes words[1] throw IndexOutOfRangeException, which the catch
                // below logs, so one bad line never stops the loop.
                case "down": case "enter": case "exit": Pointer(words[0], rest); break;
                case "click": Input.mouseDown = Input.mouseUp = true; break;
                case "key": Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
                case "pinch":
                    Input.touchCount = 2;
                    // The event name is "pinch" plus the second word: "pinch in 0.5" raises
                    // "pinchin" with a deltaPinch of 0.5.
                    EasyTouch.Raise("pinch" + words[1], new Gesture { deltaPinch = Number(words[2]) });
                    break;
                case "swipe":
                    Input.touchCount = 2;
                    EasyTouch.Raise("swipe", new Gesture { swipeVector = new Vector2(Number(words[1]), Number(words[2])) });
                    break;
                case "doubletap": EasyTouch.Raise("doubletap", new Gesture()); break;
                case "set": Set(words[1], rest.Substring(words[1].Length).Trim()); break;
                // wait, look and unknown commands return here, so they add no frame; every other
                // command gets one frame at the end, even one that threw.
                case "wait": Run(Number(words[1])); return;
                case "look": Console.Write(Look()); return;
                default: Console.WriteLine("Unknown command: " + words[0]); return;
            }
        }
        catch (Exception e)
        {
            // Call and Set go through reflection, which wraps exceptions, so the inner exception
            // is logged to show the game's own error.
            Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
        }
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Uses the invariant culture, so "0.5" parses the same on any system locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static Type FindType(string name)
    {
        // The game assembly is searched before the engine's, so its type wins when names clash.
        // First throws when no type has that name.
        return new[] { typeof(Main).Assembly, typeof(UnityEngine.Object).Assembly }.SelectMany(a => a.GetTypes()).First(t => t.Name == name);
    }

    /// <summary>The component of a type in the loaded scenes, an active one first, as an inspector reference would hold it.</summary>
    public static Component Find(Type type)
    {
        // Includes inactive objects but prefers an active one, so a hidden duplicate does not
        // shadow the live component.
        var all = SceneManager.Roots().SelectMany(r => r.GetComponentsInChildren<Component>(true)).Where(type.IsInstanceOfType).ToList();
        return all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault();
    }

    public static GameObject FindObject(string name, bool includeInactive = false)
    {
        return SceneManager.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>(includeInactive)).Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    static object Convert(string s, Type t)
    {
        // Checks run in order: strings first, then enums ignoring case, and comma-separated
        // vectors such as "1,2,0". ChangeType handles the rest, such as int, float or bool.
        if (t == typeof(string) || t == typeof(object)) return s;
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t == typeof(Vector3)) { var v = s.Split(',').Select(Number).ToArray(); return new Vector3(v[0], v[1], v[2]); }
        if (t == typeof(GameObject)) return FindObject(s);
        if (t == typeof(Sprite)) return new Sprite(s, 64, 64);
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    /// <summary>call Type.Method [args]: as a Button's OnClick would.</summary>
    static void Call(string target, string[] args)
    {
        // target needs a dot. Without one, IndexOf returns -1, Substring throws, and the exception
        // is logged.
        var dot = target.IndexOf('.');
        var type = FindType(target.Substring(0, dot));
        // Takes the first overload whose required parameters fit. For example, a method (int a,
        // bool b = false) matches one or two arguments.
        var method = type.GetMethods(All).First(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length);
        var ps = method.GetParameters();
        // Parameters with no argument supplied get their declared default values.
        var values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        // An instance method runs on the component Find returns. If none exists, the target is
        // null and Invoke throws.
        method.Invoke(method.IsStatic ? null : Find(type), values);
    }

    /// <summary>set Type.field[.field] value: as the inspector does; a static field needs no object.</summary>
    static void Set(string path, string value)
    {
        var names = path.Split('.');
        var type = FindType(names[0]);
        object target = null;
        MemberInfo member = null;
        // For Main.Config.Demo: at Config the target becomes Find(Main); at Demo the target
        // becomes that Main's Config object, and Demo is the member to set.
        foreach (var name in names.Skip(1))
        {
            if (member != null) target = Get(member, target);
            var t = target?.GetType() ?? type;
            member = (MemberInfo)t.GetField(name, All) ?? t.GetProperty(name, All);
            // An object is looked up only for an instance member at the first step; static fields
            // and properties keep a null target.
            if (target == null && !(member is FieldInfo f && f.IsStatic) && !(member is PropertyInfo p && p.GetMethod.IsStatic)) target = Find(type);
        }
        // The text value is converted to the member's declared type by Convert before it is
        // assigned.
        if (member is FieldInfo field) field.SetValue(target, Convert(value, field.FieldType));
        else ((PropertyInfo)member).SetValue(target, Convert(value, ((PropertyInfo)member).PropertyType));
    }

    static object Get(MemberInfo m, object target) { return m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target); }

    static void Pointer(string kind, string name)
    {
        // Only active objects are searched, which matches the message below.
        var go = FindObject(name);
        if (go == null) { Console.WriteLine("No active object named " + name); return; }
        foreach (var c in go.GetComponents<Component>())
        {
            if (kind == "down" && c is IPointerDownHandler d) d.OnPointerDown(new PointerEventData());
            if (kind == "enter" && c is IPointerEnterHandler e) e.OnPointerEnter(new PointerEventData());
            if (kind == "exit" && c is IPointerExitHandler x) x.OnPointerExit(new PointerEventData());
            // OnMouseDown is sent to each component of the object, beside the pointer-down handler
            // calls.
            if (kind == "down") Engine.Send(c, "OnMouseDown");
        }
    }

    /// <summary>The active scene and its active objects with their texts, sprites and alphas.</summary>
    public static string Look()
    {
        // The first line names the scene; roots follow at depth 1, indented two spaces.
        var sb = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (var root in SceneManager.Roots()) Look(root.transform, 1, sb);
        return sb.ToString();
    }

    static void Look(Transform t, int depth, StringBuilder sb)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!t.gameObject.activeInHierarchy) return;
        var parts = new List<string> { t.name };
        // Scale and rotation are printed only when they differ from their defaults, which keeps
        // lines short.
        if (t.localScale != Vector3.one) parts.Add("scale=" + t.localScale);
        if (t.localEulerAngles != Vector3.zero) parts.Add("rot=" + t.localEulerAngles);
        // Components whose Describe returns null add nothing. Parts are joined by two spaces and
        // indented two spaces per depth.
        parts.AddRange(t.gameObject.GetComponents<Component>().Select(c => c.Describe()).Where(d => d != null));
        sb.Append(new string(' ', depth * 2)).AppendLine(string.Join("  ", parts));
        for (var i = 0; i < t.childCount; i++) Look(t.GetChild(i), depth + 1, sb);
    }
}
