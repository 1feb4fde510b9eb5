/*
 * Tests the level designer, the home and game screen pieces, the animation and input components,
 * and the new-day logic. Designer writes the Levels answers to a temporary XML file and starts the
 * designer mode on it. The crossword, XML and timer tests build on that file. Frames advance
 * through Steps, and results are read from command text, component fields or PlayerPrefs. The
 * Start helper seeds the day and extra-word prefs, runs game start, and checks that
 * ExtraWordsCount always ends at the length of the word list.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

// J24-J26: level designer, components, new day.
public class ToolTests
{
    // Undrawable: level 4 tries xy before bzy is placed; level 5 shares no letter.
    static string[] Levels = { "open;nope;pen;one", "abcd;akq;qrs;cmrd", "abc;bzy;xy", "abc;xy;bzy", "xyz;abc" };
    /// <summary>
    /// These are the daily keys that the new-day tests expect to be cleared or kept.
    /// </summary>
    static string[] Daily = { "DailyLv1", "DailyLv2", "DailyLv5", "freeCoin_videocount", "DailyReward" };

    static string Designer()
    {
        string f = Path.GetTempPath() + "j24.xml";
        // Each Levels entry becomes a level with id i+1, so Levels[0] is level 1, with the letter
        // "a" and the entry as its answers.
        File.WriteAllText(f, "<objects>" + string.Concat(Levels.Select((a, i) => $"<level id=\"{i + 1}\" letters=\"a\" answers=\"{a}\"/>")) + "</objects>");
        return Commands.Start("designer", f);
    }

    static T Add<T>(string name) where T : Component
    {
        GameObject g = new GameObject(name);
        // A new GameObject already carries a Transform, so Add<Transform> returns that one rather
        // than adding a second.
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }

    static T Find<T>() => Engine.SceneObjects(false).Select(o => o.GetComponent<T>()).First(c => c != null);

    /// <summary>
    /// Each step advances 0.02 s, so Steps(50) covers one second.
    /// </summary>
    static void Steps(int n) => Enumerable.Range(0, n).ToList().ForEach(i => Engine.Step(0.02f));

    static string Do(string c) => Commands.Execute(c);

    [Fact]
    public void DesignerStepsByFieldsAndTimer() => Fresh.Game(() =>
    {
        // Dots are empty cells. "open" runs along the second row, and "nope" runs down column 2
        // through its o. "pen" runs down column 4 through its e. "one" ends on the e of "nope".
        EndsWith("level: 1\n..n.p.\n..open\n..p.n.\none...\n", Designer());
        Do("tap TestCross.SetIndex 2");
        Do("tap TestCross.SetTime 5");
        StartsWith("level: 2\n...c\n", Do("tap TestCross.CreatLevelBySecond"));
        StartsWith("level: 3\n", Do("wait 4"));
        Do("tap TestCross.StopCreat");
        // Six more seconds after StopCreat leave the designer on level 3, so the timer has stopped
        // advancing.
        StartsWith("level: 3\n", Do("wait 6"));
    });

    [Fact]
    public void CrosswordCrossesPlacedWordsWithoutOverlap() => Fresh.Game(() =>
    {
        Designer();
        for (int i = 0; i < Levels.Length; i++)
        {
            SceneBuilder.Cross.index = i;
            SceneBuilder.Cross.CreatLevel();
            Steps(1);
            // Dividing anchored positions by 40 turns them into grid coordinates, one unit per
            // cell.
            var cells = SceneBuilder.Creater.level.Where(o => o != null)
                .Select(o => (P: ((RectTransform)o.transform).anchoredPosition / 40, C: o.GetComponentInChildren<Text>().text)).ToList();
            // A cell a letter, the longest word across from the origin, one shared cell a crossing.
            string[] words = i < 3 ? Levels[i].Split(';') : new[] { "" };
            string first = words[0];
            Equal(string.Concat(words), string.Concat(cells.Select(c => c.C)));
            Equal(first.Select((c, j) => new Vector2(j, 0)), cells.Take(first.Length).Select(c => c.P));
            // Each word after the first must add one crossing. For level 1 the words hold 14
            // letters on 14 cells, and 14 + 1 - 4 = 11 positions, each holding a single agreeing
            // letter.
            Equal(cells.Count + 1 - words.Length, cells.GroupBy(c => c.P).Count(g => g.Select(c => c.C).Distinct().Count() == 1));
        }
    });

    // LevelData: ';' lists drop empty entries; digit lists drop what follows the last digit.
    // Only levels laid out completely are written, each once.
    [Fact]
    public void CreateXmlRewritesOnlyAnExistingFileWithTheLevelsLaidOut() => Fresh.Game(() =>
    {
        string f = Directory.CreateDirectory(Application.dataPath).FullName + "/test2.xml";
        // The file is deleted first, so the first CreateXML finds no file to rewrite.
        File.Delete(f);
        Designer();
        LevelCreater c = SceneBuilder.Creater;
        SceneBuilder.Cross.CreatLevel();
        // These are added after level 1 was laid out by CreatLevel. The third entry reuses the
        // undrawable level 5 answers.
        foreach (LevelData d in new[] { new LevelData("30", "a;c;t", "cat;;act;"), new LevelData("2", "dog", "dog1god2x", " d o1"), new LevelData("5", "x", Levels[4]) })
            c.Create(d);
        c.CreateXML();
        False(File.Exists(f));
        File.WriteAllText(f, "old");
        c.CreateXML();
        // Skip(1) drops each element's first attribute. Ordinal order sorts "a " before "a;"
        // because a space comes before ';'.
        var rows = XDocument.Load(f).Root.Elements().Select(e => string.Join(" ", e.Attributes().Skip(1).Select(x => x.Value))).OrderBy(r => r, StringComparer.Ordinal);
        File.Delete(f);
        // The trailing spaces are an empty last attribute. The level 5 answers produce no row
        // because that level was never laid out.
        Equal(new[] { "a open;nope;pen;one ", "a;c;t cat;act ", "d;o;g dog;god do" }, rows);
    });

    // Home: GuideText, GuangBiao, Boat, LogoEffect, Water2, ShowData.
    [Fact]
    public void HomeScreenPiecesRunOnTheFrameLoop() => Fresh.Game(() =>
    {
        Fresh.Start();
        // 25 steps is half a second of frames.
        Steps(25);
        GuideText guide = Find<GuideText>();
        Equal("NULL", guide.t1.text);
        Same(guide.t2.transform, guide.guangBiao.transform.parent);
        Equal(0.2f * Mathf.Sin(Time.time), Find<Boat>().transform.position.y, 3);
        InRange(Find<LogoEffect>().fadeImage.color.a, 0.72f, 0.95f);
        InRange(Find<Water2>().I1.color.a + Find<Water2>().I2.color.a, 0.99f, 1.21f);
        GameManager.Gold = 42;
        // The label shows the new gold with no frame stepped after the change.
        Equal("42", Find<ShowData>().GetComponent<Text>().text);
        // Five seconds on Home reach level 1-1 with no tap.
        Contains("level: 1-1", Do("wait 5"));
    });

    // Game: FishState, DailyScoreTip.
    [Fact]
    public void GameScreenPiecesFollowTheGame() => Fresh.Game(() =>
    {
        // The fixed seed keeps the random picks on the game screen the same on every run.
        UnityEngine.Random.InitState(1);
        Array.ForEach(new[] { "Chapter5", "ThemeID", "First" }, k => PlayerPrefs.SetInt(k, 3));
        PlayerPrefs.SetInt("ExtraWordsCollect", 12);
        PlayerPrefs.SetString("CurrentLevel", "1_1");
        Fresh.Start();
        Do("tap HomeScene.Play");
        FishState fish = Find<FishState>();
        Same(fish.sprites[4], fish.GetComponent<Image>().sprite);
        True(fish.light2.activeSelf);
        GameObject tips = GameScene.instance.DailyTipObj;
        tips.SetActive(true);
        // The tips are read in child order, from the largest score to the smallest.
        Equal("+25 Points|+20 Points|+15 Points", string.Join("|", tips.GetComponentsInChildren<DailyScoreTip>().Select(t => t.Text_Points.text)));
        Do("swipe pen");
        // After "pen", swiping "open" brings the success result.
        Contains("Success", Do("swipe open"));
    });

    // RotateSelf, TempCameraMove, SizeFitter, FinderAnim, WaterAni, MainButtonEffect with BubbleEffect.
    [Fact]
    public void MovingPiecesMoveTheirObjects() => Fresh.Game(() =>
    {
        Screen.width = 900;
        Engine.BeginScene();
        // All pieces are created between BeginScene and EndScene, so they start together.
        Transform rot = Add<RotateSelf>("R").transform, cam = Add<TempCameraMove>("C").transform, fit = Add<SizeFitter>("F").transform;
        fit.GetComponent<SizeFitter>().specialRight = true;
        FinderAnim finger = Add<FinderAnim>("A");
        Transform[] l = finger.Array_Letter = new[] { Add<Transform>("L0"), Add<Transform>("L1") };
        WaterAni wave = Add<WaterAni>("W");
        ((RectTransform)wave.transform).sizeDelta = new Vector2(100, 50);
        (wave.offset, wave.lang, wave.canvasGroup) = (20, Add<RectTransform>("Lang"), wave.gameObject.AddComponent<CanvasGroup>());
        MainButtonEffect button = Add<MainButtonEffect>("Btn");
        Transform face = button.button = Add<Transform>("Face"), bubbles = (button.bubbleEffect = Add<BubbleEffect>("Bubbles")).transform;
        button.bubbleEffect.bubble = Add<Image>("Bubble").gameObject;
        Engine.EndScene();
        Input.SetKey(KeyCode.W, true);
        Steps(15);
        Equal(-120, wave.transform.localPosition.x);
        Equal(1f / 6, ((RectTransform)fit).anchoredPosition.x, 4);
        True(l[0].localPosition.y > l[1].localPosition.y && l[1].localPosition.y > -0.1f);
        Steps(35);
        // After 50 steps (1 s), the idle button has spawned two bubbles.
        Equal(2, bubbles.childCount);
        // SendMessage calls the press handler directly, without any pointer input.
        button.gameObject.SendMessage("OnMouseDown");
        wave.Play();
        Steps(100);
        // A held press keeps the face at 0.9 scale and clears the bubbles.
        Equal(Vector3.one * 0.9f, face.localScale);
        Equal(0, bubbles.childCount);
        Equal(Vector3.zero, wave.transform.localPosition);
        Equal(0, wave.canvasGroup.alpha);
        // After 150 steps (3 s), 300 degrees means 100 degrees per second. It stays under 360, so
        // the angle is read without wrapping. The camera moves 200 units per second.
        Equal(300, rot.localEulerAngles.z, 2);
        Equal(600, cam.localPosition.z, 2);
        button.gameObject.SendMessage("OnMouseUp");
        Steps(35);
        // Releasing restores the scale, and bubbles spawn again.
        Equal(Vector3.one, face.localScale);
        Equal(1, bubbles.childCount);
        // A quick tap: the bubbles go on after the release.
        button.gameObject.SendMessage("OnMouseDown");
        Steps(5);
        button.gameObject.SendMessage("OnMouseUp");
        Steps(100);
        True(bubbles.childCount > 0);
    });

    // Underline, ToggleShow, TestInput.
    [Fact]
    public void InputPiecesAnswerThePlayer() => Fresh.Game(() =>
    {
        Engine.BeginScene();
        Add<Camera>("Cam");
        Text label = Add<Text>("U");
        (label.text, label.fontSize) = ("hello", 20);
        label.gameObject.AddComponent<Underline>();
        Toggle toggle = Add<Toggle>("T");
        toggle.isOn = false;
        GameObject shown = new GameObject("Shown");
        toggle.gameObject.AddComponent<ToggleShow>().gos = new[] { shown };
        CurvySpline spline = Add<TestInput>("I").csroot = Add<CurvySpline>("S");
        Engine.EndScene();
        Input.mousePosition = new Vector3(3, 4, 7);
        Input.SetKey(KeyCode.Mouse0, true);
        Steps(2);
        // The control point keeps the mouse's x and y and drops its z of 7.
        Equal(new Vector3(3, 4, 0), spline.ControlPoints.Single().transform.position);
        // The Underline child is built with one underscore per character of "hello".
        Equal("_____", label.transform.Find("Underline").GetComponent<Text>().text);
        False(shown.activeSelf);
        toggle.isOn = true;
        // Turning the toggle on shows the object without a frame being stepped.
        True(shown.activeSelf);
    });

    // Today, and the same day a month ago, as the game stores dates.
    static int Today => Fresh.Date(DateTime.Now);
    static int LastMonth => Fresh.Date(DateTime.Now.AddMonths(-1));

    static string[] Start(int newDay, int checkDay, int extraCount)
    {
        // A trailing newline in the file leaves an empty last entry, so the checks skip empty
        // words.
        string[] w = File.ReadAllText(AppContext.BaseDirectory + "Resources/ExtraWords.txt").Split('\n');
        PlayerPrefs.SetInt("NewDay", newDay);
        PlayerPrefs.SetInt("CheckDay", checkDay);
        // A negative count is taken from the end of the list: -3 means all but the last three
        // words are already registered.
        PlayerPrefs.SetInt("ExtraWordsCount", extraCount < 0 ? w.Length + extraCount : extraCount);
        // The first word starts out marked as found, with value 1.
        PlayerPrefs.SetInt("Extra" + w[0], 1);
        Array.ForEach(Daily, k => PlayerPrefs.SetInt(k, 2));
        Fresh.Start();
        Equal(w.Length, PlayerPrefs.GetInt("ExtraWordsCount"));
        return w;
    }

    [Fact]
    public void NewDayResetsDailyCountersAndRegistersExtraWords() => Fresh.Game(() =>
    {
        // Both days a month old send start down the new-day path.
        string[] w = Start(LastMonth, LastMonth, 0);
        Equal(Today, PlayerPrefs.GetInt("NewDay"));
        DoesNotContain(Daily, PlayerPrefs.HasKey);
        // The default of -1 tells a missing key from 0. Every word, w[0] included, must be
        // registered with 0.
        All(w.Where(x => x != ""), x => Equal(0, PlayerPrefs.GetInt("Extra" + x, -1)));
    });

    // Same day: counters kept (a new CheckDay clears DailyLv1); extra words resume.
    [Fact]
    public void SameDayKeepsCountersAndExtraWordsResume() => Fresh.Game(() =>
    {
        string[] w = Start(Today, LastMonth, -3);
        Equal(Daily.Skip(1), Daily.Where(PlayerPrefs.HasKey));
        // w[^2] lies at Length-2, past the resume point Length-3, so it gets registered. w[1] lies
        // before that point and stays absent.
        True(PlayerPrefs.HasKey("Extra" + w[^2]));
        False(PlayerPrefs.HasKey("Extra" + w[1]));
        Equal(1, PlayerPrefs.GetInt("Extra" + w[0]));
    });
}
