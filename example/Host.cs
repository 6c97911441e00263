// The host's loop: runs frames on game time and takes the player's taps as typed commands
// (tap, type, key, wait, show, add), printing after each what changed on the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Holds one game session. The constructor resets the static Engine and loads scene 0. Run parses
/// and runs one line, then prints what the engine reported since the last Run. Dispose unhooks the
/// static Engine.Reported event, so a later Host does not also feed this one.
/// </summary>
public class Host : IDisposable
{
    readonly TextWriter output;
    /// <summary>
    /// Reports other than text, kept in the order they arrived; emptied each time Changes prints
    /// them.
    /// </summary>
    readonly List<string> changes = new List<string>();
    /// <summary>
    /// Latest value per text key: several text reports for one key between two commands print only
    /// the last.
    /// </summary>
    readonly Dictionary<string, string> texts = new Dictionary<string, string>();
    /// <summary>
    /// The liveScreen printed last. It starts null, so the first command after the game controller
    /// exists prints the screen line.
    /// </summary>
    string screen;

    public Host(TextWriter output, GameModeControl.GameMode mode, string prefsPath, string cloudPath)
    {
        this.output = output;
        // Reset comes first so objects, pending work and time from an earlier session are gone
        // before the new scene is built.
        Engine.Reset();
        Engine.Reported += OnReported;
        // The prefs and cloud paths are set before LoadScene, which builds the scene and then
        // wakes the built objects at its end.
        PlayerPrefs.FilePath = prefsPath;
        Trollpants.CloudOnce.Cloud.FilePath = cloudPath;
        Scene.Mode = mode;
        // The builder must be set before LoadScene, because LoadScene only calls whatever
        // SceneBuilder holds.
        Engine.SceneBuilder = Scene.Build;
        Engine.LoadScene(0);
    }

    public void Dispose() { Engine.Reported -= OnReported; }

    /// <summary>
    /// A text report replaces the stored value for its key. Any other kind is queued as kind, key
    /// and value, with the key left out when it is empty, so ("sound", "", "x") gives "sound: x".
    /// </summary>
    void OnReported(string kind, string key, string value)
    {
        if (kind == "text")
        {
            texts[key] = value;
            return;
        }
        changes.Add(kind + (key == "" ? "" : " " + key) + ": " + value);
    }

    /// <summary>Runs frames until that much game time has passed.</summary>
    public void Wait(float seconds)
    {
        // With time stopped (timeScale 0) the same number of frames still runs.
        double end = Time.time + seconds;
        // The 1e-4 slack keeps float rounding of Time.time from adding a frame: with timeScale 1
        // and Step 0.1, wait 6 runs 60 frames, and wait 0 or a negative wait runs none. While
        // timeScale is above 0 only game time ends the loop, so at timeScale 0.5 the same wait
        // runs 120 frames.
        for (int frames = 0; Time.time < end - 1e-4 && (Time.timeScale > 0f || frames < seconds / Engine.Step); frames++)
            Engine.Frame();
    }

    /// <summary>Runs one command line and returns what it printed.</summary>
    public string Run(string line)
    {
        var log = new StringWriter();
        var words = Split(line);
        // A blank line prints nothing and leaves pending reports for the next command.
        if (words.Count == 0) return "";
        try
        {
            // tap, type and add run one frame afterwards, so Start, Update and coroutine steps
            // react before changes are read. show and unknown commands run no frame, and wait runs
            // its own.
            switch (words[0])
            {
                case "tap": Tap(words, log); Engine.Frame(); break;
                case "type": TypeText(words); Engine.Frame(); break;
                // Input.NextFrame runs at the end of each frame, so the press is seen in the first
                // frame's Update. The second frame gives what that started, such as a Start or a
                // coroutine step, a turn before changes are printed.
                case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Engine.Frame(); Engine.Frame(); break;
                case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "show": Show(words.Count > 1 ? words[1] : null, log); break;
                case "add": AddObject(words[1]); Engine.Frame(); break;
                default: log.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is HostError || e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
        {
            // Only bad input lands here: a missing word (the list indexer's
            // ArgumentOutOfRangeException), an unparsable number (FormatException), an unknown key
            // or enum name (ArgumentException) or a HostError. Other exceptions leave Run.
            log.WriteLine("error: " + e.Message);
        }
        // An exception in a tapped method is logged and the game goes on, as in Unity.
        catch (TargetInvocationException e) { Engine.LogException(e); }
        // The command's own lines always come before the reported changes, both in what is written
        // and in what is returned.
        var text = log.ToString() + Changes();
        output.Write(text);
        return text;
    }

    string Changes()
    {
        var sb = new System.Text.StringBuilder();
        // liveScreen is read fresh each time. With no GameController it is null, which prints once
        // as an empty screen line if a screen was shown before.
        var live = GameController.me != null ? GameController.me.liveScreen.ToString() : null;
        if (live != screen) { screen = live; sb.AppendLine("screen: " + live); }
        // Texts print before other reports, and both stores are emptied so each report is printed
        // once.
        foreach (var kv in texts) sb.AppendLine("text " + kv.Key + ": " + OneLine(kv.Value));
        texts.Clear();
        foreach (var c in changes) sb.AppendLine(OneLine(c));
        changes.Clear();
        return sb.ToString();
    }

    /// <summary>
    /// Carriage returns are dropped and line feeds are shown as a backslash and n, so a multi-line
    /// value stays on one output line. A null value prints as nothing.
    /// </summary>
    static string OneLine(string s) { return s == null ? "" : s.Replace("\r", "").Replace("\n", "\\n"); }

    /// <summary>
    /// Thrown for a malformed or unresolvable command; Run prints its message as an error line.
    /// </summary>
    class HostError : Exception { public HostError(string m) : base(m) { } }

    static List<string> Split(string line)
    {
        var words = new List<string>();
        var parts = line.Trim().Split(new[] { ' ' }, 2);
        // A blank or all-space line gives no words.
        if (parts[0] == "") return words;
        words.Add(parts[0]);
        // For type, the third word is everything after the target, with inner spaces kept: "type
        // Box hello  world" gives type, Box and "hello  world", and "type Box" gives an empty
        // text. Other commands split on spaces, with empty entries dropped.
        if (parts[0] == "type" && parts.Length > 1)
        {
            var rest = parts[1].Split(new[] { ' ' }, 2);
            words.Add(rest[0]);
            words.Add(rest.Length > 1 ? rest[1] : "");
            return words;
        }
        if (parts.Length > 1) words.AddRange(parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        return words;
    }

    // ---- finding things ----
    static Type FindType(string name)
    {
        // Looks only in the assembly holding GameController and only at Component types, matching
        // the simple name. Where two namespaces share a name, the first one found wins.
        var t = typeof(GameController).Assembly.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
        return t ?? throw new HostError("no class " + name);
    }

    /// <summary>The n-th live instance of a class (CLASS or CLASS#n), then any .FIELD steps.</summary>
    public static object Resolve(string target)
    {
        var steps = target.Split('.');
        var head = steps[0].Split('#');
        var type = FindType(head[0]);
        // n counts from 0: "Button#2.label" takes the third live Button, then reads its label
        // field.
        int n = head.Length > 1 ? int.Parse(head[1]) : 0;
        var all = Live(type);
        if (n >= all.Count) throw new HostError("no " + steps[0] + " (" + all.Count + " live)");
        object o = all[n];
        foreach (var step in steps.Skip(1))
        {
            if (o == null) throw new HostError(target + ": null before " + step);
            // Fields are searched at any visibility and properties only when public. A field wins
            // over a property of the same name. A null partway along stops the walk with a
            // HostError instead of a NullReferenceException.
            var f = o.GetType().GetField(step, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            var p = f == null ? o.GetType().GetProperty(step) : null;
            if (f == null && p == null) throw new HostError("no field " + step + " on " + o.GetType().Name);
            o = f != null ? f.GetValue(o) : p.GetValue(o);
        }
        return o;
    }

    public static List<Component> Live(Type type)
    {
        // Instances come in Engine.Objects order, then in component order on each object. Inactive
        // objects and those already marked for Destroy are left out, and subclasses of the type
        // count.
        return Engine.Objects.Where(g => g.activeInHierarchy && !Engine.IsDying(g)).SelectMany(g => g.GetComponents(type)).ToList();
    }

    // ---- commands ----
    void Tap(List<string> words, TextWriter log)
    {
        // A Selectable or input field that is not interactable is reported and the tap is skipped
        // before anything is invoked, though Run still runs its frame.
        if (words.Count < 3) throw new HostError("tap TARGET METHOD [ARGS]");
        var target = Resolve(words[1]) as Component ?? throw new HostError(words[1] + " is not a component");
        var go = target.gameObject;
        foreach (var sel in new[] { go.GetComponent<Selectable>(), go.GetComponent<TMP_InputField>() })
            if (sel != null && !sel.interactable) { log.WriteLine("not interactable: " + Engine.PathOf(go)); return; }
        var args = words.Skip(3).ToList();
        // Owners are tried in order: the target, every component on its GameObject, then, for
        // TARGET.FIELD, the component holding the field. The first owner with a match is used.
        var owners = new List<Component> { target };
        owners.AddRange(AllComponents(go));
        // A button wired to a method of the component whose field holds it: TARGET.FIELD METHOD.
        int dot = words[1].LastIndexOf('.');
        if (dot > 0 && Resolve(words[1].Substring(0, dot)) is Component holder) owners.Add(holder);
        foreach (var c in owners)
        {
            // Methods match by name and by the count of non-pointer parameters, not by parameter
            // types, so among overloads with the same count the first one listed is called.
            var m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == words[2] && x.GetParameters().Count(p => p.ParameterType != typeof(PointerEventData)) == args.Count);
            if (m != null)
            {
                // A pointer event is the press itself: it takes no typed argument.
                var typed = new Queue<string>(args);
                var values = m.GetParameters().Select(p => p.ParameterType == typeof(PointerEventData) ? new PointerEventData() : Convert(typed.Dequeue(), p.ParameterType)).ToArray();
                var result = m.Invoke(c, values);
                // A returned IEnumerator is started as a coroutine on that component, so its first
                // step runs now. On a component that is not a MonoBehaviour it is dropped.
                if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
                return;
            }
            var prop = c.GetType().GetProperty(words[2]);
            // With no fitting method, a writable public property of that name takes a single
            // argument, so "tap X enabled false" sets enabled on X.
            if (prop != null && prop.CanWrite && args.Count == 1) { prop.SetValue(c, Convert(args[0], prop.PropertyType)); return; }
        }
        // Reached only when no owner has a method or settable property that fits both the name and
        // the argument count.
        throw new HostError("no public " + words[2] + " with " + args.Count + " arguments on " + words[1]);
    }

    static Component[] AllComponents(GameObject go) { return go.GetComponents(typeof(Component)); }

    static object Convert(string s, Type t)
    {
        if (t == typeof(string)) return s;
        if (t == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
        if (t == typeof(float)) return float.Parse(s, CultureInfo.InvariantCulture);
        // bool accepts true or false in any letter case. Enums take a name in any case, or a
        // number.
        if (t == typeof(bool)) return bool.Parse(s);
        if (t.IsEnum) return Enum.Parse(t, s, true);
        // A Unity object argument is a target resolved like TARGET. An instance of the wanted type
        // is passed as it is, a GameObject is taken from a component, and otherwise the first
        // component of the type on that GameObject or below it is used.
        if (typeof(UnityEngine.Object).IsAssignableFrom(t))
        {
            var o = Resolve(s);
            if (t.IsInstanceOfType(o)) return o;
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (t == typeof(GameObject) && go != null) return go;
            var found = go == null ? null : Find(go.transform, t);
            return found ?? throw new HostError(s + " is no " + t.Name);
        }
        throw new HostError("cannot read " + s + " as " + t.Name);
    }

    static Component Find(Transform t, Type type)
    {
        // Depth-first: the object's own components come before any child, and children are visited
        // in order. Gives null when nothing fits.
        var c = AllComponents(t.gameObject).FirstOrDefault(type.IsInstanceOfType);
        for (int i = 0; c == null && i < t.childCount; i++) c = Find(t.GetChild(i), type);
        return c;
    }

    void TypeText(List<string> words)
    {
        var o = Resolve(words[1]);
        // The text is assigned directly in one step rather than typed character by character. An
        // input field is tried before the two text types.
        if (o is TMP_InputField input) input.text = words[2];
        else if (o is TMP_Text tmp) tmp.text = words[2];
        else if (o is Text text) text.text = words[2];
        else throw new HostError(words[1] + " is no input field");
    }

    void AddObject(string className)
    {
        // Unlike FindType, this needs a MonoBehaviour. Outside a scene load the new GameObject is
        // registered and made live at once, so AddComponent runs Awake and OnEnable right away,
        // and the frame that Run adds calls Start.
        var t = typeof(GameController).Assembly.GetTypes().FirstOrDefault(x => x.Name == className && typeof(MonoBehaviour).IsAssignableFrom(x))
            ?? throw new HostError("no class " + className);
        new GameObject(className).AddComponent(t);
    }

    void Show(string target, TextWriter log)
    {
        // The clock and liveScreen lines are printed on every show, with or without a target.
        if (ClockController.me != null) log.WriteLine("clock: " + ClockController.me.GetDateTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        if (GameController.me != null) log.WriteLine("liveScreen: " + GameController.me.liveScreen);
        // With a target, only objects at or below its GameObject are listed. A target that is
        // neither a component nor a GameObject lists everything.
        var under = target == null ? null : (Resolve(target) as Component)?.gameObject ?? Resolve(target) as GameObject;
        foreach (var go in Engine.Objects)
        {
            if (!go.activeInHierarchy || Engine.IsDying(go) || (under != null && !IsUnder(go, under)) || Hidden(go)) continue;
            foreach (var c in AllComponents(go))
            {
                // A text counts as visible only when its component is enabled and both its colour
                // alpha and its canvasAlpha are above 0. Empty texts are skipped too.
                string s = c is TMP_Text tmp && tmp.enabled && tmp.color.a > 0f && tmp.canvasAlpha > 0f ? tmp.text
                         : c is Text txt && txt.enabled && txt.color.a > 0f && txt.canvasAlpha > 0f ? txt.text : null;
                if (!string.IsNullOrEmpty(s)) log.WriteLine("  " + Engine.PathOf(go) + ": " + OneLine(s));
            }
        }
    }

    static bool IsUnder(GameObject go, GameObject root)
    {
        // The root counts as under itself.
        for (var t = go.transform; t != null; t = t.parent) if (t.gameObject == root) return true;
        return false;
    }

    static bool Hidden(GameObject go)
    {
        // Any CanvasGroup at alpha 0 on the object or on an ancestor hides it, whatever the text's
        // own alpha.
        for (var t = go.transform; t != null; t = t.parent)
        {
            var g = t.gameObject.GetComponent<CanvasGroup>();
            if (g != null && g.alpha <= 0f) return true;
        }
        return false;
    }
}
