using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SceneName = SceneManager.SceneName;

/// <summary>
/// The start: dotnet run --project host [-- --prefs FILE] [-- --scene designer FILE.xml | test]. Builds the
/// scene, lets it settle, prints the status, then runs the player's commands from standard input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "player.prefs";
        string scene = null;
        string file = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs" && i + 1 < args.Length)
            {
                prefs = args[++i];
            }
            else if (args[i] == "--scene" && i + 2 < args.Length && args[i + 1] == "designer")
            {
                scene = "designer";
                file = args[i + 2];
                i += 2;
            }
            else if (args[i] == "--scene" && i + 1 < args.Length && args[i + 1] == "test")
            {
                scene = args[++i];
            }
            else
            {
                Console.Error.WriteLine("usage: dotnet run --project host [-- --prefs FILE] [--scene designer FILE.xml | --scene test]");
                return 2;
            }
        }
        Engine.PrefsFile = Path.GetFullPath(prefs);
        Console.Write(Commands.Start(scene, file));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Commands.Execute(line));
            Console.Out.Flush();
        }
        return 0;
    }
}

/// <summary>
/// The player's commands (tap, swipe, scroll, wait) and the status printed after each; the tests
/// drive the game through the same class.
/// </summary>
public static class Commands
{
    static readonly Regex TapRx = new Regex(@"^(\w+)(?:\[(.*?)\])?\.(\w+)\s*(.*)$");
    static readonly List<string> shown = new List<string>();
    static string scene;

    /// <summary>Builds the game, or the scene named: "designer" over the XML file of levels, or the "test" page; settles and returns the status.</summary>
    public static string Start(string sceneName = null, string file = null)
    {
        scene = sceneName;
        shown.Clear();
        if (scene == "designer")
        {
            SceneBuilder.BuildDesigner(file);
        }
        else if (scene == "test")
        {
            SceneBuilder.BuildTest();
        }
        else
        {
            SceneBuilder.Build();
        }
        Engine.Frame -= WatchTips;
        Engine.Frame += WatchTips;
        return Settle();
    }

    /// <summary>Runs one command line and returns what it prints (an error line, then the status).</summary>
    public static string Execute(string line)
    {
        int hash = line.IndexOf('#');
        line = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
        if (line.Length == 0)
        {
            return string.Empty;
        }
        shown.Clear();
        string[] parts = line.Split(new[] { ' ' }, 2);
        string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        string error;
        try
        {
            switch (parts[0])
            {
                case "tap":
                    error = Tap(rest);
                    break;
                case "swipe":
                    error = Swipe(rest);
                    break;
                case "scroll":
                    error = Scroll(rest);
                    break;
                case "wait":
                    Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture), SceneBuilder.Step);
                    error = null;
                    break;
                default:
                    error = "unknown command '" + parts[0] + "' (tap, swipe, scroll, wait)";
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
        {
            error = e.Message;
        }
        catch (Exception e)
        {
            // As the event system does, a handler's exception is logged and the game goes on.
            Debug.LogException(e);
            error = null;
        }
        return (error == null ? string.Empty : "error: " + error + "\n") + Settle();
    }

    static string Settle()
    {
        Engine.Run(2f, SceneBuilder.Step);
        PlayerPrefs.Save();
        return Status();
    }

    /// <summary>The status lines: screens, gold, and on the game screen level, letters and answers; then the tips shown.</summary>
    public static string Status()
    {
        StringBuilder sb = new StringBuilder();
        if (scene == "designer")
        {
            Grid(sb);
        }
        else
        {
            sb.Append("screens: ").Append(scene == "test" ? "Test" : string.Join(" > ", SceneManager.SceneList))
                .Append(Dialog() != null ? " > GDPRDialog" : string.Empty).Append('\n');
        }
        if (scene == null)
        {
            sb.Append("gold: ").Append(GameManager.Gold).Append('\n');
            GameScene g = GameScene.instance;
            if (g != null && g.gameObject.activeSelf)
            {
                sb.Append("level: ").Append(g.Text_CurrentLevel.text).Append('\n');
                sb.Append("letters: ").Append(string.Join(" ", Tiles().Select(l => l.Content))).Append('\n');
                IEnumerable<EmptyAnswer> rows = g.Array_AnswerGroup.Where(t => t.gameObject.activeSelf)
                    .SelectMany(t => t.GetComponentsInChildren<EmptyAnswer>(true)).Concat(g.AnswerGroup.GetComponentsInChildren<EmptyAnswer>(true));
                sb.Append("answers: ").Append(string.Join(" | ", rows.Select(r => new string(r.List_Empty
                    .Select((e, i) => e != null && e.Img_Word.enabled ? r.Answer[i] : '_').ToArray())))).Append('\n');
            }
        }
        foreach (string tip in shown)
        {
            sb.Append("tip: ").Append(tip).Append('\n');
        }
        return sb.ToString();
    }

    /// <summary>The level designer's grid: one row of letters a line, '.' for an empty cell.</summary>
    static void Grid(StringBuilder sb)
    {
        sb.Append("level: ").Append(SceneBuilder.Cross.input.text).Append('\n');
        var cells = SceneBuilder.Creater.level.Where(o => o != null).Select(o => new
        {
            P = ((RectTransform)o.transform).anchoredPosition / 40,
            C = o.GetComponentInChildren<Text>().text,
        }).Select(c => new { X = Mathf.RoundToInt(c.P.x), Y = Mathf.RoundToInt(c.P.y), c.C }).ToList();
        if (cells.Count == 0)
        {
            sb.Append("(empty)\n");
            return;
        }
        for (int y = cells.Max(c => c.Y); y >= cells.Min(c => c.Y); y--)
        {
            for (int x = cells.Min(c => c.X); x <= cells.Max(c => c.X); x++)
            {
                sb.Append(cells.FirstOrDefault(c => c.X == x && c.Y == y)?.C ?? ".");
            }
            sb.Append('\n');
        }
    }

    /// <summary>Each distinct tip text faded in during the command.</summary>
    static void WatchTips()
    {
        foreach (KeyValuePair<Text, CanvasGroup> tip in SceneBuilder.Tips)
        {
            if (tip.Key != null && tip.Value.alpha > 0 && tip.Value.gameObject.activeInHierarchy
                && !string.IsNullOrEmpty(tip.Key.text) && !shown.Contains(tip.Key.text))
            {
                shown.Add(tip.Key.text);
            }
        }
    }

    /// <summary>The letter tiles in wheel order: counterclockwise from the top, where the first is placed.</summary>
    static List<Letter> Tiles()
    {
        return GameScene.instance.LettersGroup.GetComponentsInChildren<Letter>().Where(l => l != null)
            .OrderBy(l => Mathf.Repeat(Mathf.Atan2(l.transform.localPosition.y, l.transform.localPosition.x) - Mathf.PI / 2 + 0.01f, Mathf.PI * 2)).ToList();
    }

    static IEnumerable<GameObject> ActiveObjects()
    {
        return Engine.SceneObjects(false);
    }

    /// <summary>
    /// A button press: Type.Method [arg] on the active component of that type (Type[label]: the one
    /// whose object is named label or shows it in a Text).
    /// </summary>
    static string Tap(string s)
    {
        Match m = TapRx.Match(s);
        if (!m.Success)
        {
            return "usage: tap Component[label].Method [arg]";
        }
        Type type = typeof(SceneCtrl).Assembly.GetTypes().FirstOrDefault(t => t.Name == m.Groups[1].Value && typeof(Component).IsAssignableFrom(t));
        if (type == null)
        {
            return "unknown component " + m.Groups[1].Value;
        }
        string label = m.Groups[2].Success ? m.Groups[2].Value : null;
        Component target = ActiveObjects().SelectMany(o => o.GetComponents<Component>().Where(type.IsInstanceOfType))
            .FirstOrDefault(c => label == null || c.gameObject.name == label || c.GetComponentsInChildren<Text>().Any(t => t.text == label));
        if (target == null)
        {
            return "no active " + m.Groups[1].Value + (label == null ? string.Empty : "[" + label + "]");
        }
        string covered = Covered(target);
        if (covered != null)
        {
            return covered;
        }
        string arg = m.Groups[4].Value.Trim();
        int given = arg.Length > 0 ? 1 : 0;
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == m.Groups[3].Value && !x.ContainsGenericParameters
            && x.GetParameters().Count(p => !p.IsOptional) <= given && x.GetParameters().Length >= given);
        if (method == null)
        {
            return "unknown method " + type.Name + "." + m.Groups[3].Value + (given == 1 ? " with an argument" : " without arguments");
        }
        object[] values = method.GetParameters().Select((p, i) => i < given ? Convert(arg, p.ParameterType) : p.DefaultValue).ToArray();
        if (scene == "designer" && given == 1 && (method.Name == "SetIndex" || method.Name == "SetTime"))
        {
            // The designer's input fields call these when edited: the typed text goes into the field.
            (method.Name == "SetIndex" ? SceneBuilder.Cross.input : SceneBuilder.Cross.time).text = arg;
        }
        // A tap is a finger on a button: where buttons are wired to this handler, one of them must
        // be shown and interactable, and (with an argument) pass that argument.
        List<OnClick> wired = Engine.SceneObjects(true).SelectMany(o => o.GetComponents<OnClick>())
            .Where(w => w.target == target && w.method == method.Name).ToList();
        List<OnClick> passing = wired.Where(w => given == 0 || Equals(w.Argument, values[0])).ToList();
        OnClick press = passing.FirstOrDefault(w => w.gameObject.activeInHierarchy && w.GetComponent<Button>().interactable);
        if (wired.Count > 0 && passing.Count == 0)
        {
            return "no button passes '" + arg + "' to " + type.Name + "." + method.Name;
        }
        if (wired.Count > 0 && press == null)
        {
            OnClick shown = passing.FirstOrDefault(w => w.gameObject.activeInHierarchy);
            return shown != null ? shown.name + " is locked" : passing[0].name + " is hidden";
        }
        try
        {
            if (press != null)
            {
                press.GetComponent<Button>().onClick.Invoke();
            }
            else
            {
                method.Invoke(target, values);
            }
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
        return null;
    }

    /// <summary>The consent dialog while it is open: it lies over every screen.</summary>
    static GDPRDialog Dialog()
    {
        return ActiveObjects().Select(o => o.GetComponent<GDPRDialog>()).FirstOrDefault(d => d != null);
    }

    /// <summary>An argument as the parameter's type: number, string, bool, enum name or an object named so or showing that text.</summary>
    static object Convert(string arg, Type type)
    {
        if (type == typeof(string))
        {
            return arg;
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, arg, true);
        }
        if (type.IsPrimitive)
        {
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }
        List<GameObject> objects = ActiveObjects().ToList();
        foreach (GameObject o in objects.Where(o => o.name == arg).Concat(objects.Where(o => o.GetComponents<Text>().Any(t => t.text == arg))))
        {
            for (Transform t = o.transform; t != null; t = t.parent)
            {
                Component c = type == typeof(GameObject) ? t : t.GetComponent(type);
                if (c != null)
                {
                    return type == typeof(GameObject) ? (object)c.gameObject : c;
                }
            }
        }
        throw new ArgumentException("no " + type.Name + " named or showing '" + arg + "'");
    }

    /// <summary>A finger drag across the tiles in the word's order, then release, as the event system delivers it.</summary>
    static string Swipe(string word)
    {
        if (GameScene.instance == null || !GameScene.instance.gameObject.activeInHierarchy)
        {
            return "the game screen is not open";
        }
        List<Letter> tiles = Tiles();
        List<Letter> path = new List<Letter>();
        foreach (char ch in word.Trim().ToLowerInvariant())
        {
            Letter tile = tiles.FirstOrDefault(l => l.Content == ch.ToString() && !path.Contains(l)) ?? tiles.FirstOrDefault(l => l.Content == ch.ToString());
            if (tile == null)
            {
                return "no tile '" + ch + "'";
            }
            path.Add(tile);
        }
        PointerEventData data = new PointerEventData(EventSystem.current);
        Letter pressed = null;
        for (int i = 0; i < path.Count; i++)
        {
            Input.mousePosition = SceneBuilder.Camera.WorldToScreenPoint(path[i].transform.position);
            data.position = Input.mousePosition;
            if (i == 0)
            {
                Input.SetKey(KeyCode.Mouse0, true);
            }
            if (Hit(path[i]))
            {
                path[i].OnPointerEnter(data);
                if (i == 0)
                {
                    path[i].OnPointerDown(data);
                    pressed = path[i];
                }
            }
            Frames(3);
        }
        Input.SetKey(KeyCode.Mouse0, false);
        if (pressed == null)
        {
            Frames(1);
            string top = Dialog() != null ? "GDPRDialog" : SceneManager.CurrentScene.ToString();
            return "the tiles took no touch (" + (top == "Game" ? "not playing now" : top + " is on top") + ")";
        }
        pressed.OnPointerUp(data);
        Frames(1);
        return null;
    }

    /// <summary>Whether the event system's raycast reaches c: the game screen on top, no click blocker, every raycast filter up the hierarchy passing.</summary>
    static bool Hit(Component c)
    {
        if (c == null || !c.gameObject.activeInHierarchy || SceneManager.CurrentScene != SceneName.Game || Dialog() != null)
        {
            return false;
        }
        Transform forbid = SceneManager.instance.MainCanvas.Find("ForbidClick");
        if (forbid != null && forbid.gameObject.activeSelf)
        {
            return false;
        }
        Vector2 at = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        for (Transform t = c.transform; t != null; t = t.parent)
        {
            if (t.GetComponents<Component>().OfType<ICanvasRaycastFilter>().Any(f => !f.IsRaycastLocationValid(at, SceneBuilder.Camera)))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>A button under the consent dialog, or on a screen under the top one, cannot be pressed: the one above takes the touch.</summary>
    static string Covered(Component c)
    {
        // The object c sits in: a screen under MainCanvas, or a root such as the dialog.
        Transform root = c.transform;
        while (root.parent != null && root.parent != SceneManager.instance?.MainCanvas)
        {
            root = root.parent;
        }
        GDPRDialog dialog = Dialog();
        if (dialog != null)
        {
            return root == dialog.transform ? null : root.name + " is covered by GDPRDialog";
        }
        SceneName top = SceneManager.CurrentScene;
        SceneCtrl screen = root.parent != null ? root.GetComponent<SceneCtrl>() : null;
        if (screen == null || top == SceneName.none)
        {
            return null;
        }
        return screen == SceneManager.instance.Scenes[(int)top] ? null : root.name + " is covered by " + top;
    }

    /// <summary>Drags the named loop scroll view's content by pixels (towards later cells when positive).</summary>
    static string Scroll(string s)
    {
        int space = s.LastIndexOf(' ');
        if (space < 0)
        {
            return "usage: scroll Name pixels";
        }
        string name = s.Substring(0, space).Trim();
        float pixels = float.Parse(s.Substring(space + 1), CultureInfo.InvariantCulture);
        LoopScrollRect list = ActiveObjects().Where(o => o.name == name).Select(o => o.GetComponentInChildren<LoopScrollRect>()).FirstOrDefault(l => l != null);
        if (list == null)
        {
            return "no scroll view " + name;
        }
        string covered = Covered(list);
        if (covered != null)
        {
            return covered;
        }
        for (int i = 0; i < 5; i++)
        {
            list.ScrollBy(pixels / 5);
            Frames(1);
        }
        return null;
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Step(SceneBuilder.Step);
        }
    }
}
