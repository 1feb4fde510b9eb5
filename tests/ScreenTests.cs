/*
 * Drives the game's screens through text commands and checks what each screen shows: the chapter
 * list and its level rows, the settings switches and links, the how-to-play pages, store restores,
 * and the daily challenge calendar and its medals. Each test runs inside Fresh.Game and seeds
 * saved progress with Fresh.Returning, using a level such as "4_2" plus optional "key=value"
 * prefs. It then calls Execute with commands such as "tap Screen.Method" or "swipe word", and
 * reads back either the returned screen report or the live components. The static helpers find
 * screens, chapter rows and level buttons so the assertions can reach the objects the commands
 * just changed.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Commands;
using Product = VELMENEX.DataManager.Product;

public class ScreenTests
{
    /// <summary>
    /// Returns the first scene of type T in SceneManager's list; First throws if the list holds
    /// none of that type.
    /// </summary>
    static T Screen<T>() => SceneManager.instance.Scenes.OfType<T>().First();
    /// <summary>
    /// Gives the name of the month `back` months before now, cast through DailyScene.Ab_Month so it
    /// matches the calendar header's label; e.g. back = 3 in May gives the Ab_Month name for 2.
    /// </summary>
    static string Month(int back) => ((DailyScene.Ab_Month)DateTime.Now.AddMonths(-back).Month).ToString();
    /// <summary>
    /// Returns the chapter row titled "Chapter {id}", or null when the scroll list has no such row
    /// built.
    /// </summary>
    static Chapter Row(int id) => ChapterScene.instance.LSR_Chapter.content.GetComponentsInChildren<Chapter>().FirstOrDefault(c => c.Title.text == "Chapter " + id);
    /// <summary>
    /// Opens the chapter list from the game screen through its menu and returns both command
    /// reports joined, so callers can check the tail.
    /// </summary>
    static string Chapters() => Execute("tap GameScene.OpenMenu") + Execute("tap MenuScene.OpenChapter");
    /// <summary>
    /// Returns the level buttons now under chapter id's row, empty until that row's BuildLevel is
    /// tapped; throws if Row finds no row.
    /// </summary>
    static Level[] Levels(int id) => Row(id).GetComponentsInChildren<Level>();

    [Fact]
    public void ChapterListFromMenu() => Fresh.Game(() =>
    {
        // Puts the player at chapter 4, level 2, so chapters 1-3 count as finished and chapter 5
        // as ahead.
        Fresh.Returning("4_2");
        Execute("tap HomeScene.Play");
        // After Home > Play > Menu > Chapter the report lists only the Chapter screen and the
        // unchanged 500 gold.
        Assert.EndsWith("screens: Chapter\ngold: 500\n", Chapters());
        LoopScrollRect list = ChapterScene.instance.LSR_Chapter;
        // The first row whose top lies at or below the content's scroll offset (with 1 unit of
        // slack) must be chapter 4, so the list opens scrolled to the current chapter.
        Assert.Equal("Chapter 4", list.content.GetComponentsInChildren<Chapter>().First(c => -((RectTransform)c.transform).anchoredPosition.y >= list.content.anchoredPosition.y - 1).Title.text);
        // The current chapter shows levels done over its five levels, and the next chapter is
        // dimmed to half alpha.
        Assert.Equal("2/5", Row(4).LvProgress.text);
        Assert.Equal(0.5f, Row(5).GetComponent<CanvasGroup>().alpha);
        // Scrolling to the far end must build the last chapter's row; scrolling back brings
        // chapter 1, which reads Clear.
        Execute("scroll LSR_Chapter 5000");
        Assert.NotNull(Row(ChapterScene.instance.ChapterCount));
        Execute("scroll LSR_Chapter -5000");
        Assert.Equal("Clear", Row(1).LvProgress.text);
        // Tapping a dimmed chapter's BuildLevel expands nothing.
        Execute("tap Chapter[Chapter 5].BuildLevel");
        Assert.Empty(Levels(5));
        Execute("tap Chapter[Chapter 4].BuildLevel");
        // At level 2 of chapter 4, level 1 shows its finish mark, level 2 uses the BtnSP sprite
        // and level 3 is dimmed; a second tap collapses the list.
        Level[] levels = Levels(4);
        Assert.True(levels[0].FinishObj.activeSelf);
        Assert.Equal(levels[1].BtnSP, levels[1].Img_Btn.overrideSprite);
        Assert.Equal(0.5f, levels[2].GetComponent<CanvasGroup>().alpha);
        Execute("tap Chapter[Chapter 4].BuildLevel");
        Assert.Empty(Levels(4));
        Execute("tap Chapter[Chapter 3].BuildLevel");
        // Starting a past level from its button reports it as the current level; Back from a
        // reopened chapter list returns to it, and Home returns to the Home screen.
        Assert.Contains("level: 3-5\n", Execute("tap Level[Level 3_5].Play"));
        Chapters();
        Assert.Contains("level: 3-5\n", Execute("tap ChapterScene.Back"));
        Chapters();
        Assert.StartsWith("screens: Home\n", Execute("tap ChapterScene.Home"));
    });

    [Fact]
    public void CurrentChapterClearOnlyPastItsLastLevel() => Fresh.Game(() =>
    {
        Fresh.Returning("2_5");
        // A row built from the prefab, outside the scroll list, reads progress from prefs: at 2_5
        // it shows 5/5, and it reads Clear only after Chapter2 is raised to 6, one past the last
        // level.
        Chapter row = UnityEngine.Object.Instantiate(ChapterScene.instance.Pref_Chapter);
        row.Set(2);
        Assert.Equal("5/5", row.LvProgress.text);
        PlayerPrefs.SetInt("Chapter2", 6);
        row.Set(2);
        Assert.Equal("Clear", row.LvProgress.text);
    });

    [Fact]
    public void SettingsSwitchesAndLinks() => Fresh.Game(() =>
    {
        Fresh.Returning("5_2");
        Execute("tap HomeScene.OpenSettings");
        SettingsScene s = Screen<SettingsScene>();
        Transform[] knobs = { s.Tran_SoundSwitch, s.Tran_MusicSwitch, s.Tran_Notification, s.Tran_VideoADs };
        string[] keys = { "SoundSwitch", "MusicSwitch", "Notification", "VideoADs" };
        // Each switch starts on (knob at x = 0.31), and one tap saves 0 under its key, moves the
        // knob to -0.31 and greys it. The tap name drops "Switch" and adds it back, so
        // "Notification" becomes "NotificationSwitch" and "SoundSwitch" stays "SoundSwitch".
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(0.31f, knobs[i].localPosition.x);
            Execute("tap SettingsScene." + keys[i].Replace("Switch", "") + "Switch");
            Assert.Equal(0, PlayerPrefs.GetInt(keys[i]));
            Assert.Equal(-0.31f, knobs[i].localPosition.x);
            Assert.Equal(Color.gray, knobs[i].GetComponent<Image>().color);
        }
        // With video ads switched off the free-coin button hides, and switching them back on shows
        // it again.
        Assert.False(GameScene.instance.FreeCoin.activeSelf);
        Execute("tap SettingsScene.VideoADsSwitch");
        Assert.True(GameScene.instance.FreeCoin.activeSelf);
        // The privacy link only opens a URL, so it is checked through the captured log.
        Assert.Contains("OpenURL: https://policy.example/policy/policy-GP-android", Fresh.Log(() => Execute("tap SettingsScene.PrivacyPolicy")));
        Execute("tap SettingsScene.OpenExplanation");
        ExplanationScene x = Screen<ExplanationScene>();
        // Walks the pages forward: the left arrow shows from page 2, the right arrow until page 5,
        // and the current page's dot takes Sp_Point. On page 5 it steps back once, so the title
        // checked after the loop is page 4's.
        for (int page = 1; page <= 5; page++)
        {
            Assert.Equal(page > 1, x.LeftArrow.activeSelf);
            Assert.Equal(page < 5, x.RightArrow.activeSelf);
            Assert.Equal(x.Sp_Point, x.Array_Points[page - 1].overrideSprite);
            Execute(page < 5 ? "tap ExplanationScene.AddPage" : "tap ExplanationScene.ReducePage");
        }
        Assert.Equal("Extra Words", x.Text_Title.text);
        Execute("tap ExplanationScene.Close");
        // ConnectUs opens RateUs over Home with its o3 panel showing.
        Assert.Contains("screens: Home > RateUs\n", Execute("tap SettingsScene.ConnectUs"));
        Assert.True(Screen<RateUsScene>().o3.activeSelf);
    });

    [Fact]
    public void SoundAndMusicOffBeforeTheirChapters() => Fresh.Game(() =>
    {
        // Chapter4 is stored at 5 so the last case only has to raise it; the cases read 2 then 3
        // for chapter 3, then 6 for chapter 4.
        Fresh.Returning("3_2", "Chapter4=5");
        SettingsScene s = Screen<SettingsScene>();
        // The knobs show each switch off (x = -0.31) until its chapter's progress passes the gate.
        foreach (var (chapter, progress, sound, music) in new[] { ("Chapter3", 2, -0.31f, -0.31f), ("Chapter3", 3, 0.31f, -0.31f), ("Chapter4", 6, 0.31f, 0.31f) })
        {
            // Each case is checked on a newly opened Settings screen that is closed again
            // afterwards.
            PlayerPrefs.SetInt(chapter, progress);
            Execute("tap HomeScene.OpenSettings");
            Assert.Equal((sound, music), (s.Tran_SoundSwitch.localPosition.x, s.Tran_MusicSwitch.localPosition.x));
            Execute("tap SettingsScene.Close");
        }
    });

    /// <summary>
    /// Each row gives the index of the owned product (Remove_Ads, theme_gift, theme_steam_punk),
    /// whether the store answers paid, and the expected Bo_NoAdv and ChapterPay1. For example,
    /// theme_gift grants both no-ads and the paid theme, steam punk grants only the theme, and an
    /// unpaid answer grants nothing.
    /// </summary>
    [Theory]
    [InlineData(0, true, true, 0)]
    [InlineData(1, true, true, 1)]
    [InlineData(2, true, false, 1)]
    [InlineData(1, false, false, 0)]
    public void RestoreGrantsWhatTheStoreFinds(int product, bool paid, bool noAds, int pay) => Fresh.Game(() =>
    {
        Fresh.Returning("5_2");
        Execute("tap HomeScene.OpenSettings");
        // The row's values are read back through Fresh.Arg by their position in the arguments
        // passed after the lambda.
        VELMENEX.DevKit.APurchase.AnswerPaid = Fresh.Arg<bool>(1);
        VELMENEX.DevKit.APurchase.Owned.Add(new[] { Product._Remove_Ads, Product._theme_gift, Product._theme_steam_punk }[Fresh.Arg<int>(0)]);
        Execute("tap SettingsScene.Restore");
        Assert.Equal(Fresh.Arg<bool>(2), GameManager.Bo_NoAdv);
        Assert.Equal(Fresh.Arg<int>(3), PlayerPrefs.GetInt("ChapterPay1"));
    }, product, paid, noAds, pay);

    [Fact]
    public void DailyChallengeFiveLevels() => Fresh.Game(() =>
    {
        Fresh.Returning("8_1");
        // Seeds Unity's random generator so each run draws the same daily puzzles.
        UnityEngine.Random.InitState(3);
        // The first visit shows Explanation over the Daily calendar.
        Assert.StartsWith("screens: Daily > Explanation\n", Execute("tap HomeScene.ToDailyScene"));
        Execute("tap ExplanationScene.Close");
        DailyScene d = DailyScene.instance;
        Assert.Equal(Month(0), d.Text_Month.text);
        Assert.Equal(DateTime.Now.Day.ToString(), DailyScene.CD.Text_Day.text);
        Assert.True(d.Btn_Play.activeSelf);
        // The weekday headers are labels: no button passes them to the calendar.
        Assert.StartsWith("error: no button passes 'Mon'", Execute("tap DailyScene.CheckChooseDay Mon"));
        int gold = GameManager.Gold;
        // Gives each level's letter count, score target and gold paid; e.g. the third level has 5
        // letters, needs 80 and pays 40.
        int[] sizes = { 4, 4, 5, 5, 6 }, targets = { 45, 60, 80, 100, 120 }, pay = { 20, 30, 40, 60, 80 };
        for (int lv = 0; lv < 5; lv++)
        {
            // From the second level on, Continue on the success screen starts the next level; a
            // free-gold tip that opens first is closed.
            if (Execute(lv == 0 ? "tap DailyScene.Play" : "tap SuccessScene.Continue").Contains("FreeGoldTip"))
                Execute("tap FreeGoldTipScene.Close");
            Assert.Equal(sizes[lv], GameScene.CurrentGameData.Letters.Length);
            Assert.Equal("0/" + targets[lv], GameScene.instance.Text_DailyScore.text);
            int score = 0;
            // Swipes answers in order until the target is reached. A word scores by its length (2
            // letters 15, 3 letters 20, 4 letters 25, 5 letters 35, 6 letters 55), and the shown
            // score stops at the target; e.g. with target 45, words of 3, 3 and 4 letters give 20,
            // 40 and 65, which shows as 45/45.
            foreach (string w in GameScene.CurrentGameData.Answers.TakeWhile(w => score < targets[lv]))
            {
                Execute("swipe " + w);
                score += new[] { 0, 0, 15, 20, 25, 35, 55 }[w.Length];
                Assert.Equal(Math.Min(score, targets[lv]) + "/" + targets[lv], GameScene.instance.Text_DailyScore.text);
            }
            // Gold rises by the level's pay, and stars go 1, 1, 2, 2, 3, which is (lv + 2) / 2 for
            // lv 0 to 4.
            Assert.Equal(gold += pay[lv], GameManager.Gold);
            Assert.Equal((lv + 2) / 2, DailyScene.StarNum);
            Execute("wait 1");
        }
        // After the fifth level, Continue returns to the calendar, which now shows the solved
        // button.
        Assert.StartsWith("screens: Daily\n", Execute("tap SuccessScene.Continue"));
        Assert.True(d.Btn_Solved.activeSelf);
    });

    [Fact]
    public void DailyLockedOnHomeTipLeadsThereArrowsPageThreeMonths() => Fresh.Game(() =>
    {
        // With DailyHelp at 0, opening Daily shows no Explanation on top, as the reports below
        // expect.
        PlayerPrefs.SetInt("DailyHelp", 0);
        Fresh.Returning("7_6");
        // At 7_6 the daily challenge is locked, so the tap stays on Home and reports the unlock
        // level.
        Assert.Equal("screens: Home\ngold: 500\ntip: UNLOCK AT LEVEL 36\n", Execute("tap HomeScene.ToDailyScene"));
        SceneManager.instance.OpenScene(SceneManager.SceneName.DailyTip);
        Assert.StartsWith("screens: Daily\n", Execute("tap DailyTipScene.Go"));
        DailyScene d = DailyScene.instance;
        // Four left taps stop at three months back, where the left arrow dims to half alpha; four
        // right taps stop at the current month, with the right arrow dimmed.
        for (int i = 0; i < 4; i++) Execute("tap DailyScene.LeftArrow");
        Assert.Equal(Month(3), d.Text_Month.text);
        Assert.Equal(0.5f, d.Img_LR.color.a);
        for (int i = 0; i < 4; i++) Execute("tap DailyScene.RightArrow");
        Assert.Equal(Month(0), d.Text_Month.text);
        Assert.Equal(0.5f, d.Img_RR.color.a);
    });

    [Theory]
    [InlineData(24, 0)]
    [InlineData(25, 1)]
    [InlineData(50, 2)]
    [InlineData(80, 3)]
    public void MedalsLightAtStarCounts(int stars, int lit) => Fresh.Game(() =>
    {
        DateTime now = DateTime.Now;
        // Spreads the stars three per day from day 1 of this month under keys "DailyStarNum" +
        // year + two-digit month + two-digit day; e.g. 25 stars fill days 1-8 with 3 and day 9
        // with 1.
        for (int n = Fresh.Arg<int>(0), day = 1; n > 0; n -= 3, day++)
            PlayerPrefs.SetInt("DailyStarNum" + now.Year + now.Month.ToString("00") + day.ToString("00"), Math.Min(3, n));
        PlayerPrefs.SetInt("DailyHelp", 0);
        Fresh.Returning("8_2");
        Execute("tap HomeScene.ToDailyScene");
        DailyScene d = DailyScene.instance;
        // The rows expect the medals to light at 25, 50 and 80 stars; the first medal's tip shows
        // progress toward 25, capped at 25.
        Assert.Equal(Fresh.Arg<int>(1), d.Img_Medals.Count(m => m.color.a == 1f));
        Execute("tap DailyScene.ClickMedal 1");
        Assert.Equal(Math.Min(25, Fresh.Arg<int>(0)) + "/25", d.Text_MedalTip.text);
    }, stars, lit);
}
