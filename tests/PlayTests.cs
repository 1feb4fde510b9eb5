/*
 * Checks hints, three-hint reveals, tile shuffling, the bonus-word prize box and the pause menu by
 * tapping named buttons through Commands.Execute and reading the status text it returns. Every
 * test but one plays level 5_3 as a returning player. Slots and Places read the built level
 * directly: Slots gives the answer letter slots in answer order, and Places gives the tiles' local
 * positions. Theories pass their rows through Fresh.Game's arguments and read them back with
 * Fresh.Arg.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J5-J9: hint, three hints, shuffle, prize box, pause menu.
public class PlayTests
{
    // Level 5_3: letters e k s s e; answers eke see seek sees seeks; bonus word ekes.
    static string Tap(string s) => Commands.Execute("tap " + s);

    /// <summary>
    /// Flattens each answer's slots in order, so Slots()[0] is the first letter of the first
    /// answer.
    /// </summary>
    static Empty[] Slots() => GameScene.instance.HAnswerGroup.GetComponentsInChildren<EmptyAnswer>().SelectMany(a => a.List_Empty).ToArray();

    static Vector3[] Places() => GameScene.instance.LettersGroup.GetComponentsInChildren<Letter>().Select(l => l.transform.localPosition).ToArray();

    [Fact]
    public void HintRevealsNextLetterHalfTransparentAndKeepsItOnRebuild()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("5_3");
            Tap("HomeScene.Play");
            string o = Tap("GameScene.Tip");
            // A returning player with no Gold pref has 500, as the prize-box check reads, so one
            // hint costs 120 here and leaves 380; the revealed e is drawn at half alpha.
            Assert.Contains("gold: 380\n", o);
            Assert.Contains("answers: e__ | ___ |", o);
            Assert.Equal(0.5f, Slots()[0].Img_Word.color.a);
            Tap("GameScene.OpenMenu");
            Tap("MenuScene.Home");
            // Going Home and playing again rebuilds the level, and the hinted e is still shown
            // half transparent.
            o = Tap("HomeScene.Play");
            Assert.Contains("answers: e__ | ___ |", o);
            Assert.Equal(0.5f, Slots()[0].Img_Word.color.a);
            // Found by a swipe, the word keeps no hint key.
            Commands.Execute("swipe eke");
            Assert.False(PlayerPrefs.HasKey("Tip5_3eke0"));
        });
    }

    [Theory]
    [InlineData("Tip", 13, 500, 5, 420, "Game")]
    [InlineData("Show3Tips", 13, 500, 5, 350, "Game")]
    [InlineData("Tip", 0, 119, 2, 119, "Game > Shop")]
    [InlineData("Tip", 0, 100, 1, 100, "Game")]
    public void HintPriceOrShop(string tap, int chapter16, int gold, int chapter4, int left, string screens)
    {
        Fresh.Game(() =>
        {
            // Arg indices follow the row: 0 tap, 1 Chapter16, 2 Gold, 3 Chapter4, 4 gold left, 5
            // screens. At Chapter16=13 a hint costs 80 (500 to 420) and three cost 150 (500 to
            // 350). At Chapter4=2, 119 gold is one short of the 120 paid above, so the shop opens.
            // At Chapter4=1 the hint leaves 100 untouched.
            Fresh.Returning("5_3", "Gold=" + Fresh.Arg<int>(2), "Chapter16=" + Fresh.Arg<int>(1), "Chapter4=" + Fresh.Arg<int>(3));
            Tap("HomeScene.Play");
            Assert.StartsWith("screens: " + Fresh.Arg<string>(5) + "\ngold: " + Fresh.Arg<int>(4) + "\n", Tap("GameScene." + Fresh.Arg<string>(0)));
        }, tap, chapter16, gold, chapter4, left, screens);
    }

    [Fact]
    public void ShopClosedUnboughtOffersFreeHint()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("5_3", "Gold=100");
            Tap("HomeScene.Play");
            Assert.Contains("screens: Game > Shop\n", Tap("GameScene.Tip"));
            // Gold=100 doesn't cover a hint at Chapter4=20, so the shop opens; closing it unbought
            // offers a watched hint, which reveals e and costs no gold.
            Assert.Contains("screens: Game > FreeTipTip\n", Tap("ShopScene.Close"));
            string o = Tap("FreeTipTipScene.Watch");
            Assert.StartsWith("screens: Game\ngold: 100\n", o);
            Assert.Contains("answers: e__ |", o);
        });
    }

    [Fact]
    public void HintsGoToFirstOpenAnswerAndCompleteItAsFound()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("5_3");
            Tap("HomeScene.Play");
            Tap("GameScene.Tip");
            Tap("GameScene.Tip");
            // The third hint fills eke's last slot, so eke counts as found: it is saved in
            // FindedWords5_3 without a hint key, and the next hint goes to see's first letter.
            Assert.Contains("answers: eke | ___ |", Tap("GameScene.Tip"));
            Assert.Equal("eke", PlayerPrefs.GetString("FindedWords5_3"));
            Assert.False(PlayerPrefs.HasKey("Tip5_3eke0"));
            Assert.Contains("answers: eke | s__ |", Tap("GameScene.Tip"));
        });
    }

    [Fact]
    public void ThreeHintsRevealThreeDifferentLetters()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("5_3");
            Tap("HomeScene.Play");
            // 270 is 500 less 230; with nothing found yet, exactly three slots now show a letter.
            Assert.Contains("gold: 270\n", Tap("GameScene.Show3Tips"));
            Assert.Equal(3, Slots().Count(e => e.Img_Word.enabled));
        });
    }

    [Fact]
    public void ThreeHintsRevealAllOfTheLastThreeAndMenuStaysShutAfter()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("2_1", "Chapter5=5"); // art rat tar
            Tap("HomeScene.Play");
            Commands.Execute("swipe art");
            Commands.Execute("swipe rat");
            // With art and rat found, only tar's three letters remain, so three hints finish the
            // level and Success opens; after that the menu no longer opens.
            Assert.Contains("Success", Tap("GameScene.Show3Tips"));
            Assert.Empty(GameScene.List_EmptyAnswer);
            Assert.False(PlayerPrefs.HasKey("Tip2_1tar0"));
            GameScene.instance.OpenMenu();
            Engine.Run(0.5f);
            Assert.DoesNotContain(SceneManager.SceneName.Menu, SceneManager.SceneList);
        });
    }

    [Fact]
    public void ShuffleMovesTilesToEachOthersPlaces()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("5_3");
            Tap("HomeScene.Play");
            Vector3[] before = Places();
            Tap("GameScene.Reorder");
            Vector3[] after = Places();
            Assert.NotEqual(before, after);
            Assert.Equal(before.Length, after.Distinct().Count());
            // Each new place must match some old place to within about 0.0005 in x and y. Having
            // as many distinct places as tiles means no two tiles share one, and NotEqual requires
            // the order to change.
            Assert.All(after, p => Assert.Contains(before, b => Mathf.RoundToInt((b - p).x * 1000) == 0 && Mathf.RoundToInt((b - p).y * 1000) == 0));
        });
    }

    [Fact]
    public void ShuffleRefusedWithinPointNineSecondsOrWhileTracingThirdOffersCoins()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("5_3");
            Tap("HomeScene.Play");
            GameScene g = GameScene.instance;
            g.Reorder();
            // An accepted shuffle fills List_LetterPos with the five places; 0.2 s later the group
            // is still turned, and a refused shuffle leaves the list empty.
            Assert.Equal(5, GameScene.List_LetterPos.Count);
            Engine.Run(0.2f);
            Assert.NotEqual(0f, g.LettersGroup.localEulerAngles.z);
            Engine.Run(0.6f);
            g.Reorder(); // refused: 0.8 s after the first
            Assert.Empty(GameScene.List_LetterPos);
            Engine.Run(0.2f);
            // Now 1.0 s after the first shuffle, a new one goes through again.
            g.Reorder();
            Assert.Equal(5, GameScene.List_LetterPos.Count);
            Engine.Run(1f);
            g.LettersGroup.gameObject.GetComponentInChildren<Letter>().OnPointerDown(null);
            g.Reorder(); // refused: a word is traced
            Assert.Empty(GameScene.List_LetterPos);
            // Clears the tracing flag by hand, since no pointer-up follows the press; a second
            // later only Game is open.
            GameScene.Bo_ConnectWords = false;
            Engine.Run(1f);
            Assert.Equal(new[] { SceneManager.SceneName.Game }, SceneManager.SceneList);
            // The third shuffle that goes through, after the two accepted above, opens
            // FreeGoldTip.
            Assert.StartsWith("screens: Game > FreeGoldTip\n", Tap("GameScene.Reorder"));
        });
    }

    [Fact]
    public void PrizeBoxListsBonusWordsAndPaysThirtyForTen()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("5_3", "ExtraWordsCollect=9");
            Tap("HomeScene.Play");
            Commands.Execute("swipe ekes");
            Assert.Contains("screens: Game > ExtraWords\n", Tap("GameScene.OpenExtraWords"));
            ExtraWordsScene x = GameScene.instance.bonuswordsScene;
            FishState fish = GameObject.Find("FishState").GetComponent<FishState>();
            // 9 saved plus ekes makes 10 of 10: the list shows EKES in capitals, the all-found
            // mark is on, and the fish shows its fifth sprite.
            Assert.Equal("10/10", x.Text_Progress.text);
            Assert.Equal("EKES", x.wordsContent.GetComponentInChildren<Text>().text);
            Assert.True(x.AllFound.activeSelf);
            Assert.Same(fish.sprites[4], fish.GetComponent<Image>().sprite);
            // The reward pays 30 (500 to 530), resets progress to 0/10 and puts the fish back to
            // its first sprite.
            Assert.Contains("gold: 530\n", Tap("ExtraWordsScene.GetReward"));
            Assert.Equal("0/10", x.Text_Progress.text);
            Assert.Same(fish.sprites[0], fish.GetComponent<Image>().sprite);
            Assert.Contains("ExtraWords > Explanation\n", Tap("ExtraWordsScene.Help"));
            Assert.Equal("Extra Words", GameObject.Find("Explanation").GetComponent<ExplanationScene>().Text_Title.text);
        });
    }

    [Fact]
    public void PrizeBoxRewardNeedsTen()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("5_3", "ExtraWordsCollect=9");
            Tap("HomeScene.Play");
            Tap("GameScene.OpenExtraWords");
            // At 9 of 10 the reward pays nothing: gold stays 500 and the count stays 9.
            Assert.Contains("gold: 500\n", Tap("ExtraWordsScene.GetReward"));
            Assert.Equal(9, ExtraWordsScene.CurrentNum);
        });
    }

    [Fact]
    public void PauseMenuReturnsToLevelOrGoesToScreens()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("5_3");
            Tap("HomeScene.Play");
            Assert.Contains("screens: Game > Menu\n", Tap("GameScene.OpenMenu"));
            Assert.StartsWith("screens: Game\n", Tap("MenuScene.Resume"));
            Tap("GameScene.OpenMenu");
            // Close returns to Game just as Resume does. Theme stacks over Menu, while Settings
            // replaces Menu. Chapter and Home each replace the whole stack.
            Assert.StartsWith("screens: Game\n", Tap("MenuScene.Close"));
            Tap("GameScene.OpenMenu");
            Assert.StartsWith("screens: Game > Menu > Theme\n", Tap("MenuScene.OpenTheme"));
            Tap("ThemeScene.Close");
            Assert.StartsWith("screens: Game > Settings\n", Tap("MenuScene.OpenSettings"));
            Tap("SettingsScene.Close");
            Tap("GameScene.OpenMenu");
            Assert.StartsWith("screens: Chapter\n", Tap("MenuScene.OpenChapter"));
            Tap("ChapterScene.Back");
            Tap("GameScene.OpenMenu");
            Assert.StartsWith("screens: Home\n", Tap("MenuScene.Home"));
        });
    }

    [Theory]
    [InlineData(4, true)]
    [InlineData(5, false)]
    public void MenuDailyLockedBelowChapter9Five(int chapter9, bool locked)
    {
        Fresh.Game(() =>
        {
            // Chapter9=4 shows the lock and disables the daily button; at 5 the button works and
            // opens Daily.
            Fresh.Returning("5_3", "Chapter9=" + Fresh.Arg<int>(0));
            Tap("HomeScene.Play");
            Tap("GameScene.OpenMenu");
            MenuScene m = GameObject.Find("Menu").GetComponent<MenuScene>();
            Assert.Equal(Fresh.Arg<bool>(1), m.locked.activeSelf);
            Assert.Equal(!Fresh.Arg<bool>(1), m.dailyBtn.interactable);
            if (!Fresh.Arg<bool>(1))
            {
                Assert.StartsWith("screens: Daily", Tap("MenuScene.ChangeToDaily"));
            }
        }, chapter9, locked);
    }
}
