/*
 * Checks the game's ties to outside services through commands and the captured log: the rate-us
 * flow, which how-to pages each opener shows, item unlock tips, the consent dialog, ad and banner
 * rules, analytics, leaderboard sign-in, sharing and the store test page. Tests set prefs directly
 * or through Fresh.Returning, start the game and drive it with Execute or Run. They read the
 * results from PolyBaseApi, APurchase and prefs, or from the lines Fresh.Log collects. C finds a
 * live component by type and optional object name.
 */
using System;
using System.IO;
using System.Linq;
using Polymer;
using UnityEngine;
using VELMENEX.DevKit;
using Xunit;
using static Commands;
using static UnityEngine.PlayerPrefs;

// Jobs J17-J23.
public class ServiceTests
{
    /// <summary>
    /// Prefs file shared by the two Fresh.Game runs of ConsentAskedOnceAndSent, so the second start
    /// sees what the first saved; it is deleted before and after.
    /// </summary>
    static readonly string Saved = Path.Combine(Path.GetTempPath(), "ServiceTests.prefs");
    /// <summary>
    /// Returns the argument as dynamic, so it compares with strings, ints and bools and adds
    /// without casts, e.g. Arg(1) + Arg(3) in BannerAndInterstitialRules.
    /// </summary>
    static dynamic Arg(int i) => Fresh.Arg<object>(i);

    /// <summary>
    /// With no name, any T matches; otherwise the object's name must equal it. Returns null when
    /// nothing matches.
    /// </summary>
    static T C<T>(string name = null) where T : Component =>
        Engine.SceneObjects(true).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null && (name ?? c.name) == c.name);

    /// <summary>
    /// Runs every newline-separated command in order. ToArray forces all of them before Last picks
    /// the final report, since Select alone is lazy.
    /// </summary>
    static string Run(string lines) => lines.Split('\n').Select(Execute).ToArray().Last();

    /// <summary>
    /// Rebuild goes Menu &gt; Home &gt; Play, which leaves the game screen and reopens it.
    /// </summary>
    const string G = "screens: Game\n", Rebuild = "tap GameScene.OpenMenu\ntap MenuScene.Home\ntap HomeScene.Play";

    [Fact]
    public void RateUsOpensOnceAndRoutesByStars() => Fresh.Game(() =>
    {
        // With Chapter8 at 4, the first Play shows only Game, and the first Rebuild opens RateUs
        // over it.
        SetInt("Chapter8", 4);
        Fresh.Start();
        Assert.Contains(G, Execute("tap HomeScene.Play"));
        Assert.Contains("screens: Game > RateUs\n", Run(Rebuild));
        RateUsScene r = C<RateUsScene>();
        // Rate stays disabled until a star is chosen; SelectStar 2 lights the stars up to child 2
        // and no further.
        Assert.False(r.rateBtn.interactable);
        Execute("tap RateUsScene.SelectStar 2");
        Transform stars = r.starsRoot.transform;
        Assert.True(r.rateBtn.interactable && stars.GetChild(2).gameObject.activeSelf && !stars.GetChild(3).gameObject.activeSelf);
        // This three-star submit swaps o1 for o3, whose mail button starts an Android activity and
        // returns to Game; later Rebuilds no longer open RateUs.
        Execute("tap RateUsScene.Submit1");
        Assert.True(r.o3.activeSelf && !r.o1.activeSelf);
        Assert.Contains("currentActivity.startActivity(", Fresh.Log(() => Assert.Contains(G, Execute("tap RateUsScene.CallMail"))));
        Assert.Contains(G, Run(Rebuild));
        // Opened by hand: five stars go to the review.
        Assert.Contains("OpenURL: market://", Fresh.Log(() => Assert.Contains(G, Run("tap SceneManager.OpenScene RateUs\ntap RateUsScene.SelectStar 4\ntap RateUsScene.Submit1"))));
        Assert.Contains(G, Run("tap SceneManager.OpenScene RateUs\ntap RateUsScene.Close"));
    });

    /// <summary>
    /// Each row gives the level, the commands that open the pages (null opens Explanation directly)
    /// and the last word of each page title joined by '|'. A single word means one page with no
    /// dots or left arrow; the settings route at 2_5 shows all five pages.
    /// </summary>
    [Theory]
    [InlineData("1_1", null, "word!|blocks")]
    [InlineData("1_3", null, "Shuffle")]
    [InlineData("3_2", null, "Words")]
    [InlineData("2_5", "tap HomeScene.OpenSettings\ntap SettingsScene.OpenExplanation", "word!|blocks|Shuffle|Words|Challenge")]
    [InlineData("2_5", null, "Challenge")]
    [InlineData("2_5", "tap HomeScene.ToDailyScene", "Challenge")]
    [InlineData("3_3", "tap HomeScene.Play\ntap GameScene.OpenExtraWords\ntap ExtraWordsScene.Help", "Words")]
    public void HowToPlayPagesByOpener(string level, string open, string pages) => Fresh.Game(() =>
    {
        Fresh.Returning(Arg(0), "Chapter8=1");
        Run(Arg(1) ?? "tap SceneManager.OpenScene Explanation");
        ExplanationScene e = C<ExplanationScene>();
        // Collects the last word of each title while the right arrow shows, up to five pages; each
        // page's dot must use Sp_Point before moving on.
        string seen = e.Text_Title.text.Split(' ').Last();
        for (int n = 1; e.RightArrow.activeSelf && n < 6; n++)
        {
            Assert.Same(e.Sp_Point, e.Array_Points[n - 1].overrideSprite);
            Execute("tap ExplanationScene.AddPage");
            seen += "|" + e.Text_Title.text.Split(' ').Last();
        }
        Assert.Equal(Arg(2), seen);
        // After paging, the dots and left arrow show exactly when more than one page was seen.
        Assert.Equal(seen.Contains('|'), e.PointsObj.activeSelf && e.LeftArrow.activeSelf);
    }, level, open, pages);

    [Fact]
    public void ItemUnlockAndKeyWords() => Fresh.Game(() =>
    {
        Fresh.Returning("3_2");
        ItemLimit box = C<ItemLimit>("PrizeBox");
        // PrizeBox gets the key word before the level starts. The item tip then opens at once, the
        // box is hidden at alpha 0, the tip shows the box's text, and only the fourth answer slot
        // shows its line.
        box.keyWords = new[] { "WEST" };
        Assert.Contains("screens: Game > ItemTip\n", Execute("tap HomeScene.Play"));
        Assert.True(box.GetComponent<CanvasGroup>().alpha == 0 && C<ItemTipScene>().text.text == box.tipText);
        Assert.Equal(new[] { false, false, false, true }, GameScene.List_EmptyAnswer.Select(a => a.gameObject.GetComponentInChildren<Empty>().line.gameObject.activeSelf));
        Assert.Contains(G, Execute("tap ItemTipScene.Close"));
        // Closing the tip shows the box, while FreeCoin stays hidden at this level.
        Assert.Equal(1, box.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(0, C<ItemLimit>("FreeCoin").GetComponent<CanvasGroup>().alpha);
    });

    [Theory]
    [InlineData("8_3", "Game > GoldReward\n")]
    [InlineData("6_4", "s: Home\n")]
    [InlineData("9_5", "s: Daily")]
    [InlineData("5_1", G)]
    public void ItemTipFollowUps(string level, string screens) => Fresh.Game(() =>
    {
        Fresh.Returning(Arg(0), "MusicSwitch=0");
        Assert.Contains("screens: Game > ItemTip\n", Execute("tap HomeScene.Play"));
        // The saved switch mutes the music (the first audio source); only the tools' tip at 5_1 turns it back on.
        Assert.Equal(Arg(0) == "5_1" ? 1 : 0, AudioManager.Instance.GetComponent<AudioSource>().volume);
        Assert.Contains((string)Arg(1), Execute("tap ItemTipScene.Close"));
        // After the tip closes the banner is up in every row except 6_4, where closing returns
        // Home.
        Assert.Equal(Arg(0) != "6_4", PolyBaseApi.BannerShown);
    }, level, screens);

    /// <summary>
    /// Answering Yes saves privacy status 1, and No saves 2.
    /// </summary>
    [Theory]
    [InlineData("Yes", 1)]
    [InlineData("No", 2)]
    public void ConsentAskedOnceAndSent(string answer, int status)
    {
        // Starts with no saved prefs file, so the dialog must appear.
        File.Delete(Saved);
        Fresh.Game(() =>
        {
            Engine.PrefsFile = Saved;
            Start();
            GDPRDialog d = C<GDPRDialog>();
            // Only the Android view shows, and the SDK stays uninitialized until an answer is
            // given; the dialog lists two permission rows.
            Assert.True(d.androidView.activeSelf && !d.iosView.activeSelf && !PolyBaseApi.Initialized);
            Assert.Equal(new[] { "Advertising ID", "Device info" }, d.rowsContent.GetComponentsInChildren<PermissionRow>().Select(r => r.info1.text));
            Execute("tap GDPRDialog." + Arg(0));
            Assert.True(PolyBaseApi.Initialized && GetInt(PolyBaseApi.PrivacyKey) == Arg(1));
        }, answer, status);
        // The SDK keeps the answer for the next start.
        Fresh.Game(() =>
        {
            Engine.PrefsFile = Saved;
            Start();
            Assert.True(PolyBaseApi.Initialized && C<GDPRDialog>() == null && GetInt(PolyBaseApi.PrivacyKey) == Arg(1));
            // test1 asks the same way.
            Engine.PrefsFile = null;
            DeleteKey(PolyBaseApi.PrivacyKey);
            PolyBaseApi.Initialized = false;
            // test1 is added on a new object and one SceneBuilder step runs before the dialog is
            // answered.
            new GameObject("Page").AddComponent<test1>();
            Engine.Step(SceneBuilder.Step);
            Execute("tap GDPRDialog." + Arg(0));
            Assert.True(PolyBaseApi.Initialized && GetInt(PolyBaseApi.PrivacyKey) == Arg(1));
        }, answer, status);
        File.Delete(Saved);
    }

    /// <summary>
    /// Each row gives the chapter, the interstitials already shown, the no-ads flag and the
    /// expected new shows. Of these rows, only chapter 3 with a zero count and ads on shows one.
    /// The banner is up unless no-ads is set, and levelClear_intcount rises by the number of shows.
    /// </summary>
    [Theory]
    [InlineData(3, 0, false, 1)]
    [InlineData(2, 0, false, 0)]
    [InlineData(3, 10, false, 0)]
    [InlineData(3, 0, true, 0)]
    public void BannerAndInterstitialRules(int chapter, int shown, bool noAds, int shows) => Fresh.Game(() =>
    {
        if (Arg(2)) SetInt("Bo_NoAdv", 1);
        Fresh.Returning("3_1", "Chapter=" + Arg(0), "levelClear_intcount=" + Arg(1));
        Run("tap HomeScene.Play\nswipe are\nswipe red\nswipe dear\nswipe read");
        Assert.Equal(!Arg(2), PolyBaseApi.BannerShown);
        Assert.Equal(Arg(3), PolyBaseApi.InterstitialShows);
        Assert.Equal(Arg(1) + Arg(3), GetInt("levelClear_intcount"));
    }, chapter, shown, noAds, shows);

    [Fact]
    public void TopBannerIsRemovedFromTheTop() => Fresh.Game(() =>
    {
        Fresh.Start();
        // A banner shown with these flags must be gone after ShowBanner(false).
        TJAvidly.ShowBanner(true, "b", true);
        TJAvidly.ShowBanner(false);
        Assert.False(PolyBaseApi.BannerShown);
    });

    [Fact]
    public void AnalyticsReachTheService() => Fresh.Game(() =>
    {
        // Play is tapped only when Fresh.Start returns non-null; otherwise an empty command runs.
        // The log must carry the start line, the Home_Play count and event, and the first level.
        string log = Fresh.Log(() => Execute(Fresh.Start() != null ? "tap HomeScene.Play" : ""));
        Assert.Contains("T0F: U=00000000-0000-0000-0000-000000000001 A=500 C=1 D=0 E=0", log);
        Assert.Contains("Count = Home_Play", log);
        Assert.Contains("T06: Home_Play", log);
        Assert.Contains("0001 M=0 G=Level 1_1", log);
    });

    [Fact]
    public void LeaderboardSignIn() => Fresh.Game(() =>
    {
        Fresh.Start();
        // The first show before sign-in asks to connect, and a failed connect shows a sign-in
        // message. After a successful connect the score is submitted and the board is shown; on
        // the iPhone platform a different sign-in message appears.
        Action show = () => TJGame.ShowLeaderboard(TJGame.LeaderboardType.Score_Ranking);
        Assert.Contains("TJGooglePlay.Connect", Fresh.Log(show));
        string log = Fresh.Log(() => C<TJGooglePlay>().TJGooglePlay_OnConnectResult("x|onConnectionFailed"));
        Assert.Contains("TJAPP.ShowMessage(Please Sign in to Google Play)", log);
        show();
        log = Fresh.Log(() => C<TJGooglePlay>().TJGooglePlay_OnConnectResult("x|onConnected"));
        Assert.Contains("SubmitScore(CgkI4IOq0dcMEAIQAQ, 0)", log);
        Assert.Contains("ShowLeaderboards(CgkI4IOq0dcMEAIQAQ)", log);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Contains("ShowMessage = Please Sign in to Game Center", Fresh.Log(show));
    });

    [Fact]
    public void FacebookShareCallsBackItsOutcome() => Fresh.Game(() =>
    {
        Fresh.Start();
        // got records the order of callbacks: a cancelled share fires 失败, a plain share fires 成功,
        // and a share with an error fires 失败.
        string got = "";
        CallbackInfo cbi = new CallbackInfo();
        cbi.Add(VELMENEX.DevKit.EventType.成功, () => got += "成功");
        cbi.Add(VELMENEX.DevKit.EventType.失败, () => got += "失败");
        foreach (bool cancel in new[] { true, false })
        {
            Facebook.Unity.FB.Cancel = cancel;
            TJFacebook.Share("t", "x", "", "https://a.b", cbi);
        }
        Assert.Equal("失败成功", got);
        Facebook.Unity.FB.Error = "network";
        TJFacebook.Share("t", "x", "", "https://a.b", cbi);
        Assert.Equal("失败成功失败", got);
    });

    [Fact]
    public void StorePage() => Fresh.Game(() =>
    {
        // Starting the test page brings GDPRDialog over it, and taps on the page fail until it is
        // answered. Without a paid answer the coin purchase calls back 失败 and the query lists
        // nothing; once paid, Remove_Ads succeeds and shows in the query.
        Assert.Equal("screens: Test > GDPRDialog\n", Commands.Start("test"));
        Assert.StartsWith("error: Test is covered by GDPRDialog", Execute("tap test.Purchase false"));
        string log = Fresh.Log(() => Run("tap GDPRDialog.Yes\ntap test.Purchase false\ntap test.QueryAll false\ntap Pay.Press Call Pay"));
        Assert.True(PolyBaseApi.Initialized);
        Assert.Contains("失败 = Package_Coins_A", log);
        Assert.DoesNotContain("Query =", log);
        APurchase.AnswerPaid = true;
        log = Fresh.Log(() => Run("tap test.Purchase true\ntap test.QueryAll false"));
        Assert.Contains("成功 = Remove_Ads", log);
        Assert.Contains("Query = Remove_Ads", log);
    });
}
