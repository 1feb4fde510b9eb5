/*
 * Builds one of three scenes for the host: the full game, the store test page or the level
 * designer, each between Engine.BeginScene and Engine.EndScene. The game build runs in a fixed
 * order: camera, event system, canvas and managers; then the prefab assets, one hidden screen per
 * SceneName, and hand-wired screen parts. Fill then gives each still-empty public field a
 * generated object through Make, and Buttons attaches OnClick handlers. Order matters: Make looks
 * prefabs up in Assets and screens in Screens, and Buttons reads fields that Fill created. The
 * static Camera, Creater, Cross and Tips are what the command runner reads back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using SceneName = SceneManager.SceneName;

/// <summary>
/// Builds the scene the scripts expect, wired as the inspector would: the screens under MainCanvas,
/// the managers and services, the game screen's parts and the prefabs. Explicit wiring comes first;
/// then every still empty inspector field of the game's components gets a blank object named after
/// the field (so names looked up by string, like "o1", exist), arrays get the lengths the scripts index.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// The frame time the command runner hands to Engine.Run and Engine.Step for every frame it
    /// advances.
    /// </summary>
    public const float Step = 0.02f;
    /// <summary>
    /// The UI camera of the latest build; Make hands it to every Camera field, and the command
    /// runner uses it to turn tile positions into screen points and to test raycast filters.
    /// </summary>
    public static Camera Camera;
    /// <summary>
    /// Set only by BuildDesigner; the status grid reads its level cells.
    /// </summary>
    public static LevelCreater Creater;
    public static TestCross Cross;
    /// <summary>The tip texts the game fades in (text, its fading group).</summary>
    public static readonly List<KeyValuePair<Text, CanvasGroup>> Tips = new List<KeyValuePair<Text, CanvasGroup>>();

    // Array lengths the scripts index (GAPS F.3); other arrays get 3 entries.
    static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
    {
        ["AudioCp"] = 28, ["Sp_Combo"] = 4, ["ConnectBoardSp"] = 4, ["Tran_Reward"] = 6, ["Text_Reward"] = 6,
        ["facs"] = 7, ["Array_Points"] = 6, ["LettersObj"] = 6, ["sprites"] = 5, ["Tran_Theme"] = 5,
        ["Array_ThemeImg"] = 4, ["Array_UnlockTip"] = 4,
    };
    // Components the scripts get from an object besides the field's own type.
    static readonly Dictionary<string, Type> Extra = new Dictionary<string, Type>
    {
        ["GoldTipObj"] = typeof(CanvasGroup), ["scaleRoot"] = typeof(CanvasGroup), ["doubleText"] = typeof(Text),
        ["skipBtn"] = typeof(Text), ["Tran_ScoreEffect"] = typeof(ParticleSystem), ["Img_Latter"] = typeof(Animation),
    };
    // Objects that start hidden; the scripts show them when needed.
    static readonly HashSet<string> Hidden = new HashSet<string>
    {
        "guide", "gameMask", "Anim", "bubble", "line", "light2", "ConnectWordsImg", "Img_ConnectLetter", "levelRoot",
        "rain", "skipBtn", "iosView", "androidView", "ChapterGift", "GoldTipObj", "FingerAnimObj",
    };
    /// <summary>
    /// Prefab assets keyed by the field name that should receive them. Make checks this first, so a
    /// field named "Pref_Letter" gets the Letter prefab instead of a blank object.
    /// </summary>
    static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
    /// <summary>
    /// One SceneCtrl per SceneName, in enum order; Get and Make find screens here by type.
    /// </summary>
    static readonly List<SceneCtrl> Screens = new List<SceneCtrl>();
    /// <summary>
    /// The GameManager that Make puts into every GameManager field.
    /// </summary>
    static GameManager manager;

    /// <summary>Builds the game's scene and wakes it like a scene load.</summary>
    public static void Build()
    {
        // All wiring happens before EndScene, so the components' fields are already set when the
        // scene wakes.
        Engine.BeginScene();
        Camera = Add<Camera>(null, "UICam");
        // Set directly because the swipe command builds its PointerEventData from
        // EventSystem.current.
        EventSystem.current = Add<EventSystem>(null, "EventSystem");
        Transform canvas = Add<Transform>(null, "MainCanvas");
        // The command runner walks up to MainCanvas to find which screen a control sits in, and
        // looks for "ForbidClick" under it.
        Add<SceneManager>(null, "SceneManager").MainCanvas = canvas;
        manager = Add<GameManager>(null, "GameManager");
        foreach (Type t in new[] { typeof(AudioManager), typeof(TJGA), typeof(TJAvidly), typeof(TJFacebook), typeof(TJGooglePlay), typeof(TJGameCenter), typeof(TJBugly), typeof(TJGame) })
        {
            // Each service object is named after its type.
            Add(t, null, t.Name);
        }
        Add<CurvySpline>(null, "SplineOuter");
        // Prefabs must be registered before any Fill call, because Make resolves fields by name
        // from Assets.
        Prefabs();
        // Loops over every SceneName below none. The component type is found by name,
        // "{name}Scene" first and then "{name}" in the Game assembly; for example, Game gives
        // GameScene.
        for (SceneName s = 0; s < SceneName.none; s++)
        {
            GameObject go = New(s.ToString(), canvas);
            // Screens start inactive, so none shows until the game opens one.
            go.SetActive(false);
            go.AddComponent<CanvasGroup>();
            Screens.Add((SceneCtrl)go.AddComponent(Type.GetType(s + "Scene, Game") ?? Type.GetType(s + ", Game")));
        }
        // Hand-wired fields are set before Fill, so Fill sees them as non-null and only fills the
        // rest.
        GameScreen();
        HomeScreen();
        OtherScreens();
        // Passing true includes inactive objects, which is needed because every screen starts
        // inactive.
        foreach (GameObject go in Engine.SceneObjects(true))
        {
            foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
            {
                if (IsGame(c.GetType()))
                {
                    Fill(c, 0);
                }
            }
        }
        // Runs after Fill because it wires fields Fill created, such as startBtn, hints3 and the
        // Btn_Watch buttons.
        Buttons();
        Engine.EndScene();
    }

    /// <summary>Builds the store test page: the devkit store test, test1's consent flow and the Facebook Pay example.</summary>
    public static void BuildTest()
    {
        Engine.BeginScene();
        Camera = Add<Camera>(null, "UICam");
        // Registers the GDPRDialog resource before the page's components are added.
        Consent();
        GameObject page = New("Test", null);
        page.AddComponent<test>();
        page.AddComponent<test1>();
        // Pay is looked up by name in the assembly that holds the Facebook example MenuBase.
        page.AddComponent(typeof(Facebook.Unity.Example.MenuBase).Assembly.GetType("Facebook.Unity.Example.Pay"));
        Engine.EndScene();
    }

    /// <summary>Builds the level designer (TestCross with its LevelCreater) over the XML of levels in file.</summary>
    public static void BuildDesigner(string file)
    {
        Engine.BeginScene();
        Camera = Add<Camera>(null, "UICam");
        Transform canvas = Add<Transform>(null, "Canvas");
        // The cell template, with a child Text. The status grid reads each placed cell's
        // anchoredPosition divided by 40 and its child Text.
        Image cell = Add<Image>(null, "Cell");
        Add<Text>(cell, "Text");
        Creater = Add<LevelCreater>(canvas, "LevelCreater");
        // MakeAsset takes the template out of the scene, so only clones placed by the LevelCreater
        // show in the grid.
        Creater.prefab = Engine.MakeAsset(cell.gameObject);
        Cross = Add<TestCross>(canvas, "TestCross");
        Cross.levelCreater = Creater;
        // Reads the whole levels file at build time; File.ReadAllText throws if the file is
        // missing.
        Cross.textAsset = new TextAsset(File.ReadAllText(file));
        Cross.input = Add<InputField>(canvas, "Index");
        // Both fields start at "1". Tapping SetIndex or SetTime with an argument overwrites this
        // text first.
        Cross.input.text = "1";
        Cross.time = Add<InputField>(canvas, "Time");
        Cross.time.text = "1";
        Engine.EndScene();
    }

    static void Prefabs()
    {
        // Img_Word starts disabled, so the status prints '_' for a slot until the game enables its
        // word image.
        Prefab<Empty>("Pref_Empty", e => e.Img_Word.enabled = false);
        Prefab<EmptyAnswer>("Pref_EA", e => e.gameObject.AddComponent<HorizontalLayoutGroup>());
        Prefab<Letter>("Pref_Letter", l => l.gameObject.AddComponent<Image>());
        // The Level prefab's Img_Btn calls Play on the Level itself; each clone's OnClick points
        // at that clone's own Level.
        Prefab<Level>("Pref_Level", l =>
        {
            l.gameObject.AddComponent<CanvasGroup>();
            Wire(l.Img_Btn, l, "Play");
        });
        // Fill runs before setup, so shell already exists here; the Pearl effect starts inactive
        // under it.
        Prefab<LevelItem>("levelPrefab", l => Add<ParticleSystem>(l.shell.transform, "Pearl").gameObject.SetActive(false));
        Prefab<MyCurve>("coinPrefab", c => c.gameObject.AddComponent<Image>());
        // Prefab names this Image object "BonusWord"; it gets a child Text for the word.
        Prefab<Image>("wordPrefab", w => Add<Text>(w, "Text"));
        // Called inside Prefabs so the game build also registers the consent dialog, as the test
        // page does.
        Consent();
    }

    /// <summary>The consent dialog resource: permission rows from its file, Yes and No in each platform view.</summary>
    static void Consent()
    {
        // Registered before the dialog is built, so a dialog field with this name is filled from
        // Assets during its Fill.
        Prefab<PermissionRow>("rowPrefab", null);
        Engine.RegisterResource("GDPRDialog", Prefab<GDPRDialog>("GDPRDialog", g =>
        {
            // Two tab-separated rows of three columns each.
            g.permissionFile = new TextAsset("Advertising ID\tShows ads that fit you\tAds\nDevice info\tKeeps the game running well\tAnalytics\n");
            // iosView and androidView already exist here because Fill made them, hidden by the
            // Hidden list, before setup ran.
            foreach (GameObject view in new[] { g.iosView, g.androidView })
            {
                Wire(Add<Button>(view.transform, "Yes"), g, "Yes");
                Wire(Add<Button>(view.transform, "No"), g, "No");
            }
        }).gameObject);
    }

    /// <summary>A prefab asset: built, set up, filled like a scene object, then taken out of the scene.</summary>
    static T Prefab<T>(string key, Action<T> setup) where T : Component
    {
        // The object name is the type name except for two cases: Image becomes "BonusWord" and
        // MyCurve becomes "Coin". For example, Prefab<Letter> makes an object named "Letter".
        T c = Add<T>(null, typeof(T) == typeof(Image) ? "BonusWord" : typeof(T) == typeof(MyCurve) ? "Coin" : typeof(T).Name);
        if (IsGame(typeof(T)))
        {
            // Only game types are filled; Image and other library types have no fields to fill.
            Fill(c, 0);
        }
        setup?.Invoke(c);
        // Assets stores what MakeAsset returns. The component itself is returned so Consent can
        // register its object as a resource.
        Assets[key] = Engine.MakeAsset(c);
        return c;
    }

    static void GameScreen()
    {
        GameScene g = Get<GameScene>();
        g.gameObject.AddComponent<LineRenderer>();
        g.gameGuide = Add<GameGuide>(g, "GameGuide");
        g.gameGuide.gameObject.AddComponent<CanvasGroup>();
        g.gameGuide.gameObject.AddComponent<Image>();
        g.gameGuide.Background = Themed(g, "Background");
        ScrollRect answers = Add<ScrollRect>(g, "Answers");
        g.SR_Answers = answers;
        g.mapRoot = answers.gameObject;
        g.AnswerGroup = Add<VerticalLayoutGroup>(answers, "AnswerGroup");
        g.HAnswerGroup = Add<HorizontalLayoutGroup>(answers, "HAnswerGroup");
        g.HAnswerGroup.gameObject.AddComponent<CanvasGroup>();
        // Three columns under HAnswerGroup. Because the field is set here, Fill does not make its
        // own array. The status reads the active columns plus AnswerGroup.
        g.Array_AnswerGroup = Enumerable.Range(1, 3).Select(i => Add<VerticalLayoutGroup>(g.HAnswerGroup, "Column" + i).transform).ToArray();
        Themed(g, "LetterBoard");
        Add<Image>(g, "TopBar").gameObject.AddComponent<ThemeCtrlWithBanner>();
        g.LettersGroup = Add<Transform>(g, "LettersGroup");
        g.Text_Tip = Tip(g);
        // Tran_Tip is the faded "Tip" group that holds the tip text.
        g.Tran_Tip = g.Text_Tip.transform.parent;
        CurvySpline spline = Add<CurvySpline>(g, "Spline2");
        // Two control points, the second placed away from the first.
        spline.Add();
        spline.Add().transform.localPosition = new Vector3(2.5f, 4.5f, 0);
        g.curvySpline2 = spline;
        g.DailyTipObj = Add<Transform>(g, "DailyTipObj").gameObject;
        g.DailyTipObj.SetActive(false);
        // Three score tips, with IDs 0 to 2, under the hidden DailyTipObj.
        for (int i = 0; i < 3; i++)
        {
            Add<DailyScoreTip>(g.DailyTipObj.transform, "ScoreTip" + i).ID = i;
        }
        // The found bonus words are listed on the game screen (AddWord needs an active hierarchy).
        ExtraWordsScene x = Get<ExtraWordsScene>();
        x.openExtraWoed = Add<Image>(g, "BonusWords").gameObject;
        x.wordsContent = Add<VerticalLayoutGroup>(x.openExtraWoed.transform, "Words").gameObject;
        // Unlocks at id "3_2", in chapter_level form. Buttons later finds this item by the name
        // "PrizeBox", so the two names must stay the same.
        Add<FishState>(Item(g, "PrizeBox", "3_2", "Find extra words to fill the prize box!", true), "FishState").gameObject.AddComponent<Image>();
        Item(g, "Tools", "5_1", "Use a hint or shuffle the letters when you are stuck.", true);
        g.FreeCoin = Item(g, "FreeCoin", "8_3", "Free coins!", true).gameObject;
        Gold(g);
    }

    static void HomeScreen()
    {
        HomeScene h = Get<HomeScene>();
        Themed(h, "HomeBG");
        h.Text_Tip = Tip(h);
        h.Tran_Tip = h.Text_Tip.transform.parent.gameObject;
        h.guideText = Add<GuideText>(h, "GuideText").gameObject;
        h.waterobj = Add<Water2>(h, "Water").gameObject;
        h.waterobj.SetActive(false);
        // The Button is added to the item's own object, so the later Wire call reuses it instead
        // of adding a second one.
        h.boxegg = Item(h, "Boxegg", "6_4", "Daily gifts are ready at 12:00 and 18:00.", false).gameObject.AddComponent<Button>();
        // The daily button is pressable before its item shows: locked, it tells the level it opens at.
        h.dailyBtn = Add<Button>(Item(h, "Daily", "9_5", "Daily challenges are open!", false), "DailyBtn");
        Add<Boat>(h, "Boat");
        Add<LogoEffect>(h, "Logo");
        Gold(h);
    }

    static void OtherScreens()
    {
        ChapterScene c = Get<ChapterScene>();
        // Chapter level counts come from the game's data file (see LevelCounts).
        c.LvCount = LevelCounts();
        LoopVerticalScrollRect list = Add<LoopVerticalScrollRect>(c, "LSR_Chapter");
        ((RectTransform)list.transform).sizeDelta = new Vector2(700, 1000);
        list.content = (RectTransform)Add<VerticalLayoutGroup>(list, "Content").transform;
        c.LSR_Chapter = list;
        c.ChapterGroup = list.content;
        // A template placed in the list and hidden; it is not a row of its own.
        c.Pref_Chapter = Add<Chapter>(list, "Chapter");
        c.Pref_Chapter.gameObject.AddComponent<CanvasGroup>();
        c.Pref_Chapter.gameObject.AddComponent<VerticalLayoutGroup>();
        ((RectTransform)c.Pref_Chapter.transform).sizeDelta = new Vector2(700, 150);
        c.Pref_Chapter.gameObject.SetActive(false);

        SuccessScene s = Get<SuccessScene>();
        Transform bubbles = Add<Transform>(s, "Bubbles");
        // Three success letters, each with four hidden bubbles. The bubbles sit under the shared
        // Bubbles object and target their letter.
        s.successLetters = Enumerable.Range(0, 3).Select(i => Add<SuccessLetter>(s, "SuccessLetter" + i)).ToArray();
        foreach (SuccessLetter l in s.successLetters)
        {
            l.bubbles = Enumerable.Range(0, 4).Select(i => Add<LittleBubble>(bubbles, "Bubble")).ToArray();
            foreach (LittleBubble b in l.bubbles)
            {
                b.target = l.transform;
                b.gameObject.SetActive(false);
            }
        }

        DailyScene d = Get<DailyScene>();
        Transform calendar = Add<Transform>(d, "Calendar");
        // 49 cells form seven rows of seven.
        for (int i = 0; i < 49; i++)
        {
            CalendarDate cell = Add<CalendarDate>(calendar, "Date" + i);
            cell.Text_Day = Add<Text>(cell, "Text");
            // The first row names the weekdays: labels, not buttons.
            if (i >= 7)
            {
                // The cell itself is the objectArgument. A tap on DailyScene.CheckChooseDay with a
                // cell's name or day text matches only the button of that cell.
                Wire(cell, d, "CheckChooseDay", null, cell);
            }
        }

        GoldReward r = Get<GoldReward>();
        // Six reels, each with a Text, set directly so the field is not left to Fill.
        r.Tran_Reward = Enumerable.Range(0, 6).Select(i => Add<Transform>(r, "Reel" + i)).ToArray();
        r.Text_Reward = r.Tran_Reward.Select(t => Add<Text>(t, "Text")).ToArray();
        // Three shells, each with an Animator and a CoinF image.
        r.shells = Enumerable.Range(0, 3).Select(i => (RectTransform)Add<Animator>(r, "Shell" + i).transform).ToArray();
        foreach (RectTransform shell in r.shells)
        {
            Add<Image>(shell, "CoinF");
        }

        RateUsScene u = Get<RateUsScene>();
        // Row makes five images named after the row, for example "Stars0" to "Stars4".
        u.starsRoot = Row(u, "Stars");
        u.starsBGRoot = Row(u, "StarsBG");
        Get<ThemeBuyTipScene>().videoTip = Add<Text>(Add<Image>(Get<ThemeBuyTipScene>(), "VideoTip"), "Text");
        Get<ThemeBuyTipNoSaleScene>().videoTip = Add<Text>(Add<Image>(Get<ThemeBuyTipNoSaleScene>(), "VideoTip"), "Text");
        Get<ExplanationScene>().FingerAnimObj = Add<FinderAnim>(Get<ExplanationScene>(), "FingerAnimObj").gameObject;
        // The shop's gold display.
        Gold(Get<ShopScene>());
    }

    /// <summary>
    /// Wires the buttons whose state the scripts set (shown, hidden, locked) to their handlers, as
    /// the inspector's onClick does; the start program presses only these when they are usable.
    /// </summary>
    static void Buttons()
    {
        HomeScene h = Get<HomeScene>();
        // Buttons hidden or locked by the game refuse taps until they are shown and interactable.
        Wire(h.startBtn, h, "Play");
        Wire(h.dailyBtn, h, "ToDailyScene");
        Wire(h.Btn_Package, h, "OpenPackage");
        Wire(h.boxegg, h, "OpenBox");
        MenuScene m = Get<MenuScene>();
        Wire(m.dailyBtn, m, "ChangeToDaily");
        Wire(m.Btn_Daily, m, "ChangeToDaily");
        Wire(m.Btn_Chapter, m, "OpenChapter");
        GameScene g = Get<GameScene>();
        Wire(g.hints3, g, "Show3Tips");
        Wire(g.FreeCoin, g, "OpenFreeGold");
        Wire(g.transform.Find("PrizeBox"), g, "OpenExtraWords");
        Wire(g.gameGuide.skipBtn, g, "SkipGuide");
        Wire(Get<DailyScene>().Btn_Play, Get<DailyScene>(), "Play");
        Wire(Get<ClickGoldTipScene>().Btn_Watch, Get<ClickGoldTipScene>(), "Watch");
        Wire(Get<FreeGoldTipScene>().Btn_Watch, Get<FreeGoldTipScene>(), "Watch");
        Wire(Get<FreeTipTipScene>().Btn_Watch, Get<FreeTipTipScene>(), "Watch");
        Wire(Get<GoldReward>().Btn_Spin, Get<GoldReward>(), "Spin");
        Wire(Get<ThemeBuyTipScene>().btnwatch, Get<ThemeBuyTipScene>(), "Watch");
        Wire(Get<ThemeBuyTipNoSaleScene>().btnwatch, Get<ThemeBuyTipNoSaleScene>(), "Watch");
        Wire(Get<ExplanationScene>().LeftArrow, Get<ExplanationScene>(), "ReducePage");
        Wire(Get<ExplanationScene>().RightArrow, Get<ExplanationScene>(), "AddPage");
        Wire(Get<ExtraWordsScene>().Btn_Collect, Get<ExtraWordsScene>(), "GetReward");
        RateUsScene u = Get<RateUsScene>();
        // Parenting the button under o1 makes its activeInHierarchy follow o1, so it is shown only
        // while o1 is.
        u.rateBtn.transform.SetParent(u.o1.transform, false);
        Wire(u.rateBtn, u, "Submit1");
        // Every price button of the shop: remove ads (-1) in adObj, the bundle (1.99) in PackageObj.
        ShopScene s = Get<ShopScene>();
        // Each price text is converted to Buy's parameter type when pressed. "tap ShopScene.Buy
        // 1.99" matches the button whose converted argument equals 1.99.
        foreach (string price in new[] { "-1", "0.99", "1.99", "2.99", "4.99", "9.99", "19.99", "49.99" })
        {
            Transform row = price == "-1" ? s.adObj.transform : price == "1.99" ? s.PackageObj.transform : s.Tran_Board;
            // Prices other than -1 and 1.99 go on Tran_Board, one button each, named "Buy
            // {price}".
            Wire(Add<Button>(row, "Buy " + price), s, "Buy", price);
        }
    }

    /// <summary>Sets the button on c's object (added if missing) to call target's method with that argument.</summary>
    static void Wire(Component c, Component target, string method, string argument = null, Object objectArgument = null)
    {
        // An existing Button is kept. OnClick's Awake attaches its call to the object's Button.
        if (c.GetComponent<Button>() == null)
        {
            c.gameObject.AddComponent<Button>();
        }
        OnClick call = c.gameObject.AddComponent<OnClick>();
        call.target = target;
        call.method = method;
        call.argument = argument;
        call.objectArgument = objectArgument;
    }

    static void Wire(GameObject go, Component target, string method)
    {
        // Overload for fields typed as GameObject.
        Wire(go.transform, target, method);
    }

    /// <summary>Levels per chapter, counted from the level data (ids are chapter_level).</summary>
    static int[] LevelCounts()
    {
        // The data file is read from the Resources folder next to the running program.
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "ConnectWordsGameData.txt");
        // The id is the first tab-separated column, split on '_'. Only two-part ids with a
        // nonempty, all-digit chapter count; they are grouped by chapter.
        var counts = File.ReadLines(path).Select(l => l.Split('\t')[0].Split('_')).Where(p => p.Length == 2 && p[0].All(char.IsDigit) && p[0].Length > 0)
            .GroupBy(p => int.Parse(p[0])).ToDictionary(x => x.Key, x => x.Count());
        // Chapter k goes at index k-1, and chapters with no levels get 0. For example, ids 1_1,
        // 1_2 and 3_1 give [2, 0, 1]; a file with no ids gives an empty array.
        return Enumerable.Range(1, counts.Count == 0 ? 0 : counts.Keys.Max()).Select(k => counts.TryGetValue(k, out int n) ? n : 0).ToArray();
    }

    static T Get<T>() where T : SceneCtrl
    {
        // First throws if no screen of type T was built.
        return (T)Screens.First(s => s is T);
    }

    /// <summary>A picture whose sprite is Theme{ThemeID}/{name}.png.</summary>
    static GameObject Themed(Component parent, string name)
    {
        return Add<Image>(parent, name).gameObject.AddComponent<ThemeCtrl>().gameObject;
    }

    /// <summary>An item that appears at unlockLevel (ItemLimit, previewed by ItemTip then).</summary>
    static ItemLimit Item(Component parent, string name, string level, string tip, bool fly)
    {
        ItemLimit item = Add<ItemLimit>(parent, name);
        item.gameObject.AddComponent<CanvasGroup>();
        item.gameObject.AddComponent<Image>();
        item.unlockLevel = level;
        item.tipText = tip;
        item.needFly = fly;
        return item;
    }

    /// <summary>The tip board (faded CanvasGroup) with its text, watched by the start program.</summary>
    static Text Tip(Component parent)
    {
        // Alpha starts at 0, so the tip watcher records the text only once the game fades it in.
        CanvasGroup group = Add<CanvasGroup>(parent, "Tip");
        group.alpha = 0;
        Text text = Add<Text>(group, "Text");
        Tips.Add(new KeyValuePair<Text, CanvasGroup>(text, group));
        return text;
    }

    static void Gold(Component parent)
    {
        Add<Text>(parent, "Gold").gameObject.AddComponent<ShowData>().Type = GameManager.DataType.Gold;
    }

    static GameObject Row(Component parent, string name)
    {
        Transform row = Add<Transform>(parent, name);
        for (int i = 0; i < 5; i++)
        {
            Add<Image>(row, name + i);
        }
        return row.gameObject;
    }

    static bool IsGame(Type t)
    {
        // Game scripts are MonoBehaviours in the global namespace. UnityEngine.UI types such as
        // Image, and the Facebook example types, are not, so they are never filled.
        return t.Namespace == null && typeof(MonoBehaviour).IsAssignableFrom(t);
    }

    /// <summary>Sets every empty inspector field of c as a wired scene would have it.</summary>
    static void Fill(Component c, int depth)
    {
        // Only public instance fields are filled.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            object v = f.GetValue(c);
            // Fields marked HideInInspector and fields already set are skipped. Unity objects are
            // compared with Unity's overloaded !=, so a destroyed reference counts as empty.
            // Value-type fields box to non-null, so ints, floats, enums and structs are never
            // touched.
            if (f.IsDefined(typeof(HideInInspector), true) || (v is Object o ? o != null : v != null))
            {
                continue;
            }
            // When Make returns null, the field stays empty.
            object made = Make(f.FieldType, f.Name, c.transform, depth);
            if (made != null)
            {
                f.SetValue(c, made);
            }
        }
    }

    static object Make(Type t, string name, Transform parent, int depth)
    {
        // The field name picks the asset, and a GameObject field gets the prefab's object instead
        // of its component.
        if (Assets.TryGetValue(name, out Object asset))
        {
            return t == typeof(GameObject) ? ((Component)asset).gameObject : (object)asset;
        }
        if (t == typeof(string))
        {
            return string.Empty;
        }
        if (t == typeof(AnimationCurve))
        {
            return new AnimationCurve();
        }
        if (t == typeof(Sprite))
        {
            // The sprite or clip is loaded by the field's name; if the load returns null, the
            // field stays empty.
            return Resources.Load<Sprite>(name);
        }
        if (t == typeof(AudioClip))
        {
            return Resources.Load<AudioClip>(name);
        }
        if (t == typeof(Camera))
        {
            return Camera;
        }
        if (t == typeof(GameManager))
        {
            return manager;
        }
        if (typeof(SceneCtrl).IsAssignableFrom(t))
        {
            // Screen fields point at the built screen of that type.
            return Screens.FirstOrDefault(t.IsInstanceOfType);
        }
        if (t.IsArray)
        {
            Type e = t.GetElementType();
            // Only arrays of Unity objects get entries: Lengths[name], or 3 when the name is not
            // listed. Arrays of other types are empty. Elements are named name plus index, so
            // Sp_Combo gets four sprites loaded as "Sp_Combo0" to "Sp_Combo3".
            Array a = Array.CreateInstance(e, typeof(Object).IsAssignableFrom(e) ? (Lengths.TryGetValue(name, out int n) ? n : 3) : 0);
            for (int i = 0; i < a.Length; i++)
            {
                a.SetValue(Make(e, name + i, parent, depth), i);
            }
            return a;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            return Activator.CreateInstance(t);
        }
        bool prefabbed = new[] { typeof(Letter), typeof(EmptyAnswer), typeof(Empty), typeof(Chapter), typeof(Level), typeof(LevelItem) }.Contains(t);
        // Returns null in three cases: plain classes, prefab-made types (which come from Assets by
        // name or are cloned by the scripts), and depth past 3. The depth limit stops game
        // components whose fields make further game components from nesting without end.
        if (t != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(t) || prefabbed || depth > 3))
        {
            return null;
        }
        // The new object is named after the field and placed under the component that owns it.
        GameObject go = New(name, parent);
        Extra.TryGetValue(name, out Type extra);
        if (extra != null)
        {
            go.AddComponent(extra);
        }
        // Unity allows one Graphic per object. The Image is therefore added only where neither the
        // field's type nor the extra component is already a Graphic, so plain objects, buttons and
        // game components still have something to show.
        bool graphic = typeof(Graphic).IsAssignableFrom(t) || (extra != null && typeof(Graphic).IsAssignableFrom(extra));
        if (!graphic && (t == typeof(GameObject) || typeof(Transform).IsAssignableFrom(t) || t == typeof(Button) || t == typeof(Toggle) || IsGame(t)))
        {
            go.AddComponent<Image>();
        }
        // Names in Hidden start inactive.
        go.SetActive(!Hidden.Contains(name));
        if (t == typeof(GameObject))
        {
            return go;
        }
        // A Transform field gets the object's own transform. Other types reuse a matching
        // component, for example the Image just added or the extra one, before adding one.
        Component c = typeof(Transform).IsAssignableFrom(t) ? go.transform : go.GetComponent(t) ?? go.AddComponent(t);
        if (IsGame(t))
        {
            // A nested game component is filled one level deeper.
            Fill(c, depth + 1);
        }
        return c;
    }

    static GameObject New(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // Passing false keeps the new object's local position and scale as set rather than its
            // world position.
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    static Component Add(Type t, Transform parent, string name)
    {
        GameObject go = New(name, parent);
        // A second Transform cannot be added, so a Transform request returns the new object's own
        // transform.
        return typeof(Transform).IsAssignableFrom(t) ? go.transform : go.AddComponent(t);
    }

    static T Add<T>(Transform parent, string name) where T : Component
    {
        return (T)Add(typeof(T), parent, name);
    }

    static T Add<T>(Component parent, string name) where T : Component
    {
        // A null parent makes the object a scene root.
        return Add<T>(parent == null ? null : parent.transform, name);
    }
}
