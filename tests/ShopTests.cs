/*
 * Exercises the shop, the sale pack, themes and free-coin rewards, mostly by measuring gold before
 * and after commands. Run executes each command and keeps the last report, and S fetches a screen
 * by its SceneName index. Gain returns how much gold an action adds. Draw sets gold and chapter,
 * opens GoldReward and returns what a spin or the first shell paid. SetTime writes DateTime ticks
 * shifted by some days into prefs, where the trial, offer and reward timers read them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VELMENEX.DevKit;
using Xunit;
using Scene = SceneManager.SceneName;

// J13-J16: shop and sale pack, themes, rewards, videos.
public class ShopTests
{
    const string Watch = "tap ThemeBuyTipNoSaleScene.Watch";

    static object Args(int i) => Fresh.Arg<object>(i);

    /// <summary>
    /// Aggregate drops each earlier report, so the result is only the last command's, but every
    /// command still runs.
    /// </summary>
    static string Run(params string[] lines) => lines.Aggregate("", (o, l) => Commands.Execute(l));

    /// <summary>
    /// Casts the scene at the enum's index; the cast throws if that slot holds another type.
    /// </summary>
    static T S<T>(Scene s) where T : SceneCtrl => (T)SceneManager.instance.Scenes[(int)s];

    /// <summary>
    /// Stores the ticks of now plus days as a string; e.g. days = 1/48 is 30 minutes ahead.
    /// </summary>
    static void SetTime(string key, double days) => PlayerPrefs.SetString(key, DateTime.Now.AddDays(days).Ticks.ToString());

    // A spin's or a shell's coins: over Home daily, over the Game screen after a chapter.
    static int Draw(int gold, int ch, bool spin)
    {
        GoldReward r = S<GoldReward>(Scene.GoldReward);
        GameManager.Gold = gold;
        ChapterScene.CurrentChapter = ch;
        SceneManager.instance.OpenScene(Scene.GoldReward);
        // Engine.Run(6) lets the spin or shell pay out before gold is read. FreeGoldTip is then
        // closed and one more step runs before the next draw.
        int won = Gain(() => { if (spin) r.Spin(); else r.OpenShell(r.shells[0]); Engine.Run(6); });
        SceneManager.instance.CloseScene(Scene.FreeGoldTip);
        Engine.Run(1);
        return won;
    }

    static int Gain(Action act)
    {
        // Can be negative if the action spends gold.
        int g = GameManager.Gold;
        act();
        return GameManager.Gold - g;
    }

    [Fact]
    public void ShopPaysOnlyWhenPaidAndPackGoesForGood()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("1_1");
            // The first visit logs the shop view. Buying 0.99 without a paid answer leaves gold at
            // 500 and logs no T0C1 line.
            Assert.Contains("S=Home_Shop T=1", Fresh.Log(() => Run("tap HomeScene.OpenShop", "tap ShopScene.Close")));
            string log = Fresh.Log(() => Run("tap HomeScene.OpenShop", "tap ShopScene.Buy 0.99", "tap ShopScene.Close"));
            Assert.Equal(500, GameManager.Gold);
            Assert.DoesNotContain("T0C1", log);
            APurchase.AnswerPaid = true;
            // Once paid, the pack adds 960 to 500, giving 1460, and both the pack flag and the
            // pack button go away.
            Assert.Contains("screens: Home\ngold: 1460\n", Run("tap HomeScene.OpenPackage", "tap PackageScene.Buy"));
            Assert.False(GameManager.Bo_ShowPackage || HomeScene.instance.Btn_Package.activeSelf);
        });
    }

    [Fact]
    public void EveryPriceBuysItsProduct()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("2_1");
            Run("tap HomeScene.Play", "tap GameScene.OpenShop");
            APurchase.AnswerPaid = true;
            // Coins A, sale pack, coins B to F, remove ads.
            foreach (var (price, coins) in new[] { ("0.99", 240), ("1.99", 960), ("2.99", 720), ("4.99", 1320), ("9.99", 2880),
                ("19.99", 6240), ("49.99", 18000), ("-1", 0) })
            {
                // Price -1 pays no coins; after the loop the pack button, the shop's ad object and
                // the banner are all hidden.
                Assert.Equal(coins, Gain(() => Run("tap ShopScene.Buy " + price)));
            }
            Assert.False(HomeScene.instance.Btn_Package.activeSelf);
            Assert.False(S<ShopScene>(Scene.Shop).adObj.activeSelf);
            Assert.False(Polymer.PolyBaseApi.BannerShown);
        });
    }

    [Fact]
    public void ThemeReloadsPicturesAndThirdVideoStartsTrial()
    {
        Fresh.Game(() =>
        {
            // Themes 2 and 3 open past chapter 16; before chapter 5 the answer slots' backing is the same in every theme.
            Fresh.Returning("2_1", "Chapter=17");
            // ChooseTheme 4 leaves ThemeID at 1. Choosing 3 returns to Game, after which no image
            // uses a Theme1 sprite and the letters use Theme3's.
            Run("tap HomeScene.Play", "tap GameScene.OpenMenu", "tap MenuScene.OpenTheme", "tap ThemeScene.ChooseTheme 4");
            Assert.Equal(1, GameManager.ThemeID);
            Assert.Contains("screens: Game\n", Run("tap ThemeScene.ChooseTheme 3"));
            var themes = Engine.SceneObjects(false).SelectMany(o => o.GetComponents<Image>()).Select(i => i.sprite?.name + "").ToList();
            Assert.DoesNotContain(themes, n => n.StartsWith("Theme1/"));
            Assert.Contains(themes, n => n.StartsWith("Theme3/Letters/"));
            // Two watched videos grant nothing; the third sets ThemeID 5, saves the previous theme
            // 3 as beforeChapter, and the offer's countdown starts just under three hours.
            Run("tap GameScene.OpenMenu", "tap MenuScene.OpenTheme", "tap ThemeScene.ChoosePayTheme", "tap ThemeBuyTipNoSaleScene.Go");
            Run(Watch, Watch);
            Assert.Equal(0, PlayerPrefs.GetInt("ChapterPay1"));
            Run(Watch);
            Assert.Equal(5, GameManager.ThemeID);
            Assert.Equal(3, PlayerPrefs.GetInt("beforeChapter"));
            Run("tap SceneManager.OpenScene ThemeBuyTip");
            Text t = S<ThemeBuyTipScene>(Scene.ThemeBuyTip).timeText;
            Assert.StartsWith("02:59:", t.text);
            // Moving ThemeBuyTime to 30 minutes ahead makes the next tick show 00:29.
            SetTime("ThemeBuyTime", 1 / 48.0);
            Run("wait 1");
            Assert.StartsWith("00:29:", t.text);
        });
    }

    /// <summary>
    /// Each row gives the chapter reached, how many of the first three unlock tips are hidden and
    /// the icon ThemeTip then shows; chapter 6 opens none and shows no icon.
    /// </summary>
    [Theory]
    [InlineData(6, 0, null)]
    [InlineData(7, 1, "Theme2/Icon")]
    [InlineData(17, 2, "Theme3/Icon")]
    [InlineData(25, 3, "Theme4/Icon")]
    public void ThemesUnlockAfterChapters6_16_24(int ch, int open, string icon)
    {
        Fresh.Game(() =>
        {
            Fresh.Returning(Args(0) + "_1");
            Run("tap SceneManager.OpenScene Theme");
            Assert.Equal(Args(1), S<ThemeScene>(Scene.Theme).Array_UnlockTip.Take(3).Count(t => !t.activeSelf));
            var tip = S<ThemeTipScene>(Scene.ThemeTip);
            // The icon is cleared first, so the check proves ThemeTip sets it on opening.
            tip.ThemeIcon.sprite = null;
            Run("tap ThemeScene.Close", "tap SceneManager.OpenScene ThemeTip");
            Assert.Equal(Args(2), tip.ThemeIcon.sprite?.name);
        }, ch, open, icon);
    }

    [Theory]
    [InlineData(2.99, 5, "Home\n")]
    [InlineData(3.01, 2, "Home > TryOutOfDate\n")]
    public void TrialEndsAfterThreeDays(double days, int theme, string screens)
    {
        Fresh.Game(() =>
        {
            // A trial started 2.99 days ago keeps theme 5 and ChapterPay1. At 3.01 days
            // TryOutOfDate opens, the theme returns to beforeChapter's 2, ChapterPay1 is cleared,
            // and Go leads to the no-sale offer.
            SetTime("TryTime", -(double)Args(0));
            Assert.Contains("screens: " + Args(2), Fresh.Returning("7_1", "ChapterPay1=1", "ThemeID=5", "beforeChapter=2"));
            Assert.Equal(Args(1), GameManager.ThemeID);
            Assert.Equal(Args(1).Equals(5), PlayerPrefs.GetInt("ChapterPay1") == 1);
            Assert.Equal(Args(1).Equals(2), Run("tap TryOutOfDateScene.Go").Contains("> ThemeBuyTipNoSale\n"));
        }, days, theme, screens);
    }

    [Fact]
    public void GiftAtItsSlotSpinPaysWhatReelsShow()
    {
        Fresh.Game(() =>
        {
            // efftime lies a hundredth of a day in the past, so the box is due.
            SetTime("efftime", -0.01);
            Fresh.Returning("7_1");
            UnityEngine.Random.InitState(3);
            Assert.Contains("screens: Home > GoldReward\n", Run("tap HomeScene.OpenBox"));
            DateTime now = DateTime.Now, noon = now.Date.AddHours(12);
            // Opening moves efftime to the next slot: 12:00 today if it is before noon, 18:00 if
            // it is before that, else noon tomorrow; e.g. opened at 14:30 it becomes 18:00 today.
            DateTime slot = now < noon ? noon : now < noon.AddHours(6) ? noon.AddHours(6) : noon.AddDays(1);
            Assert.Equal(slot.Ticks.ToString(), PlayerPrefs.GetString("efftime"));
            Text[] reels = S<GoldReward>(Scene.GoldReward).Text_Reward;
            int won = Gain(() => Run("tap GoldReward.Spin", "wait 4"));
            // won.ToString("000") must equal reels 2, 1, 0 joined, so reel 2 is the hundreds
            // digit; e.g. 64 reads "0", "6", "4". Watching the FreeGoldTip video then pays the
            // same amount again.
            Assert.Equal(reels[2].text + reels[1].text + reels[0].text, won.ToString("000"));
            Assert.InRange(won, 60, 69);
            Assert.Equal(won, Gain(() => Run("tap FreeGoldTipScene.Watch")));
            Assert.Contains("tip: Daily Rewards preparing\n", Run("tap HomeScene.OpenBox"));
        });
    }

    [Fact]
    public void RewardAmountsStayInTheirRanges()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("7_1");
            // Seeded so the draws repeat. On Home a spin pays 70-89 and a shell 150. On Game the
            // spin range depends on gold and chapter: at chapter 7, 500 gold gives 30-39 and 100
            // gives 40-54; at chapter 11, 20-39 and 40-59.
            UnityEngine.Random.InitState(5);
            Assert.InRange(Draw(100, 7, true), 70, 89);
            Assert.Equal(150, Draw(500, 7, false));
            Run("tap HomeScene.Play");
            Assert.InRange(Draw(500, 7, true), 30, 39);
            Assert.InRange(Draw(100, 7, true), 40, 54);
            Assert.InRange(Draw(500, 11, true), 20, 39);
            Assert.InRange(Draw(100, 11, true), 40, 59);
            int[] shells = Enumerable.Range(0, 12).Select(i => Draw(500, 7, false)).ToArray();
            // Twelve shell draws on Game give 150 or an amount in 40-59, and both occur; folding
            // 40-59 into 40 leaves exactly {40, 150}.
            Assert.Equal(new[] { 40, 150 }, shells.Select(c => c >= 40 && c < 60 ? 40 : c).Distinct().OrderBy(c => c));
        });
    }

    [Fact]
    public void VideosPayUpToTheDailyCap()
    {
        Fresh.Game(() =>
        {
            // A video count of 4 leaves one paid FreeGoldTip video (25 coins) before the cap
            // message. ClickGoldTip still pays 50, and FreeTipTip pays no gold but reveals exactly
            // one answer slot's word.
            Fresh.Returning("8_4", "freeCoin_videocount=4");
            Run("tap HomeScene.Play");
            Assert.Equal(25, Gain(() => Run("tap GameScene.OpenFreeGold", "tap FreeGoldTipScene.Watch")));
            Assert.Contains("tip: No more free coins today.\n", Run("tap GameScene.OpenFreeGold"));
            Assert.Equal(50, Gain(() => Run("tap SceneManager.OpenScene ClickGoldTip", "tap ClickGoldTipScene.Watch")));
            Assert.Equal(0, Gain(() => Run("tap SceneManager.OpenScene FreeTipTip", "tap FreeTipTipScene.Watch")));
            Assert.Single(GameScene.instance.GetComponentsInChildren<Empty>(), e => e.Img_Word.enabled);
            // With no reward video ready every watch pays nothing: gold stays at 575 (500 + 25 +
            // 50) and a load failure message is shown.
            Polymer.PolyBaseApi.RewardReady = false;
            foreach (string s in new[] { "FreeGoldTip", "ClickGoldTip", "FreeTipTip" })
            {
                string o = Run("tap SceneManager.OpenScene " + s, "tap " + s + "Scene.Watch");
                Assert.Contains("screens: Game\ngold: 575\n", o);
                Assert.Contains("Failed to load videos. Please try it again later.", o);
            }
        });
    }
}
