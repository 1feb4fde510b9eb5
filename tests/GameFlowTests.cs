using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs J2-J4 (play, words, level complete) and the rules they rest on.
public class GameFlowTests
{
    /// <summary>
    /// A prefs file in the temp folder that the restart test's two runs share; it is deleted before
    /// and after so a leftover can't seed the first run.
    /// </summary>
    static readonly string SavedGame = Path.Combine(Path.GetTempPath(), "GameFlowTests.prefs");
    /// <summary>
    /// WatchShake only ever ORs into this, so once any check saw a shake it stays true until the
    /// test clears it.
    /// </summary>
    static bool shook;

    static void WatchShake()
    {
        shook |= GameScene.instance.LettersGroup.GetComponentsInChildren<Letter>().Any(l => l.Img_Latter.GetComponent<Animation>().isPlaying);
    }

    [Fact]
    public void PlayBuildsTheFirstLevel()
    {
        Fresh.Game(() =>
        {
            Fresh.Start();
            string o = Commands.Execute("tap HomeScene.Play");
            Assert.Contains("screens: Game\n", o);
            Assert.Contains("level: 1-1\n", o);
            Assert.Contains("answers: ___ | ____\n", o);
            string letters = o.Split('\n').First(l => l.StartsWith("letters: "));
            // Substring(9) drops "letters: ", and sorting makes the check ignore tile order:
            // "letters: o p e n" gives o, p, e, n, sorted and joined to "enop".
            Assert.Equal("enop", string.Concat(letters.Substring(9).Split(' ').OrderBy(s => s)));
            Assert.True(GameScene.instance.gameGuide.gameObject.activeSelf);
            Assert.True(Polymer.PolyBaseApi.BannerShown);
        });
    }

    [Fact]
    public void FoundWordsAreSavedAndSurviveARestart()
    {
        File.Delete(SavedGame);
        Fresh.Game(() =>
        {
            // Set before Fresh.Start so that both runs read and write their prefs through the same
            // file.
            Engine.PrefsFile = SavedGame;
            Fresh.Start();
            Commands.Execute("tap HomeScene.Play");
            Assert.Contains("answers: pen | ____\n", Commands.Execute("swipe pen"));
            string o = Commands.Execute("swipe no");
            Assert.Contains("answers: pen | ____\n", o);
            Assert.DoesNotContain("tip:", o);
            // Tracing the bonus word nope twice counts it once, so ExtraWordsCollect ends at 1,
            // and the found answer pen is stored under FindedWords1_1.
            Commands.Execute("swipe nope");
            Commands.Execute("swipe nope");
            Assert.Equal(1, PlayerPrefs.GetInt("ExtraWordsCollect"));
            Assert.Equal("pen", PlayerPrefs.GetString("FindedWords1_1"));
        });
        Fresh.Game(() =>
        {
            Engine.PrefsFile = SavedGame;
            Fresh.Start();
            Assert.Contains("answers: pen | ____\n", Commands.Execute("tap HomeScene.Play"));
        });
        File.Delete(SavedGame);
    }

    [Fact]
    public void AnswerCheckingBranchesFromThemeOne()
    {
        Fresh.Game(() =>
        {
            // bye, this level's bonus word, counted before as an extra word elsewhere, is new here.
            PlayerPrefs.SetInt("Extrabye", 1);
            // Returning("2_3") sets Chapter1=20, Chapter2=3, Chapter=2 and 2_3 as current and max
            // level; Extrabye is not one of its keys, so the value set above survives.
            Fresh.Returning("2_3");
            Commands.Execute("tap HomeScene.Play");
            // Going to the background with no letters traced checks no word.
            TJAppReceiver.ApplicationDidEnterBackground();
            Engine.Frame += WatchShake;
            // be is shorter than every answer (3, 3 and 4 letters), so it gives the length tip and
            // no new answer, and the tiles shake.
            string o = Commands.Execute("swipe be");
            Assert.Contains("tip: Please find the words which match the required word length!\n", o);
            Assert.Contains("answers: ___ | ___ | ____\n", o);
            Assert.True(shook);
            shook = false;
            Assert.DoesNotContain("tip:", Commands.Execute("swipe b"));
            TJAppReceiver.ApplicationDidEnterBackground();
            WatchShake();
            Assert.False(shook);
            // bye is new to this level although Extrabye was set: the first trace gives no tip,
            // the second gives the bonus-word tip, and ExtraWordsCollect stays at 1.
            Assert.DoesNotContain("tip:", Commands.Execute("swipe bye"));
            Assert.Contains("tip: You've already discovered this bonus word!\n", Commands.Execute("swipe bye"));
            Assert.Equal(1, PlayerPrefs.GetInt("ExtraWordsCollect"));
            Commands.Execute("swipe bet");
            // bet alone leaves the combo image empty; yet, found straight after it, brings the
            // first combo sprite, Sp_Combo[0].
            Assert.Null(GameScene.instance.Img_Combo.sprite);
            Assert.Contains("answers: bet | yet | ____\n", Commands.Execute("swipe yet"));
            Assert.Same(GameScene.instance.Sp_Combo[0], GameScene.instance.Img_Combo.sprite);
            o = Commands.Execute("swipe bet");
            Assert.Contains("tip: You've found this word already!\n", o);
            Assert.Contains("answers: bet | yet | ____\n", o);
            Assert.False(shook);
        });
    }

    [Fact]
    public void TutorialLevelsLeadToTheStoryAndSkipOpensChapterTwo()
    {
        Fresh.Game(() =>
        {
            Fresh.Start();
            Commands.Execute("tap HomeScene.Play");
            Commands.Execute("swipe pen");
            Commands.Execute("swipe open");
            // pen and open clear 1-1; two seconds later 1-2 is built with the story line in the
            // guide, and Chapter1 becomes 2.
            Assert.Contains("level: 1-2\n", Commands.Execute("wait 2"));
            Assert.Equal("THE DOOR IS OPEN.", GameScene.instance.gameGuide.t1.text);
            Assert.Equal(2, PlayerPrefs.GetInt("Chapter1"));
            // Skipping the guide jumps to 2-1: Chapter1 goes from 2 to 5, Chapter2 starts at 1 and
            // the current chapter becomes 2.
            Commands.Execute("tap GameScene.SkipGuide");
            Assert.Contains("level: 2-1\n", Commands.Execute("wait 1"));
            Assert.Equal(1, GameManager.ThemeID);
            Assert.Equal(5, PlayerPrefs.GetInt("Chapter1"));
            Assert.Equal(1, PlayerPrefs.GetInt("Chapter2"));
            Assert.Equal(2, ChapterScene.CurrentChapter);
        });
    }

    [Fact]
    public void LaterLevelOpensSuccessPaysStarsAndContinueBuildsTheNext()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("7_2");
            Commands.Execute("tap HomeScene.Play");
            foreach (string w in "rot too root sort roots".Split(' '))
                Commands.Execute("swipe " + w);
            Assert.Equal(525, GameManager.Gold);
            string o = Commands.Execute("swipe torso");
            // torso finishes the level: Success opens over Game, Chapter7 moves from 2 to 3, and
            // CurrentLevel and MaxLevel become 7_3 before any Continue.
            Assert.Contains("screens: Game > Success\n", o);
            Assert.Equal(3, PlayerPrefs.GetInt("Chapter7"));
            Assert.Equal("7_3", GameScene.CurrentLevel);
            Assert.Equal("7_3", PlayerPrefs.GetString("MaxLevel"));
            Assert.True(SuccessScene.instance.levelRoot.gameObject.activeSelf);
            Assert.Contains("screens: Game > Success\n", Commands.Execute("tap SuccessScene.Continue"));
            o = Commands.Execute("tap SuccessScene.Continue");
            Assert.Contains("screens: Game\n", o);
            Assert.Contains("level: 7-3\n", o);
        });
    }

    [Fact]
    public void LastLevelOfAChapterMovesToTheNextAndOpensTheReward()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("7_6");
            Commands.Execute("tap HomeScene.Play");
            foreach (string w in "sad sea save vase saved".Split(' '))
                Commands.Execute("swipe " + w);
            // 7_6 ends its chapter: Chapter7 becomes 7, one past the cleared level just as
            // clearing 7_2 gave 3, Chapter8 opens at 1, 8_1 becomes current and GoldReward stacks
            // on Success.
            Assert.Contains("screens: Game > Success > GoldReward\n", Commands.Execute("wait 2"));
            Assert.Equal(7, PlayerPrefs.GetInt("Chapter7"));
            Assert.Equal(1, PlayerPrefs.GetInt("Chapter8"));
            Assert.Equal(8, ChapterScene.CurrentChapter);
            Assert.Equal("8_1", GameScene.CurrentLevel);
        });
    }

    [Fact]
    public void FirstClearOfLevelThreeOpensTheReward()
    {
        Fresh.Game(() =>
        {
            Fresh.Returning("1_3", "Chapter5=3");
            Commands.Execute("tap HomeScene.Play");
            Commands.Execute("swipe air");
            Commands.Execute("swipe ran");
            Assert.Contains("screens: Game > Success > GoldReward\n", Commands.Execute("swipe rain"));
            Assert.Equal(4, PlayerPrefs.GetInt("Chapter1"));
            Assert.Equal("1_4", GameScene.CurrentLevel);
        });
    }

    [Theory]
    [InlineData("15_8", "16_1", "16_1")]
    [InlineData("16_1", "15_8", "16_1")]
    [InlineData("16_2", "16_10", "16_10")]
    [InlineData("16_10", "16_2", "16_10")]
    public void MaxLevelOnlyMovesForwardByChapterThenLevel(string max, string level, string after)
    {
        // The body reads its row through Fresh.Arg and not through the parameters, which it may
        // not capture; indices 0, 1 and 2 are max, level and after.
        Fresh.Game(() =>
        {
            // MaxLevel=max is applied after Returning's own MaxLevel=level and overwrites it. Row
            // (16_2, 16_10) expects 16_10 because level 10 beats level 2, although as text "16_10"
            // sorts before "16_2".
            Fresh.Returning(Fresh.Arg<string>(1), "MaxLevel=" + Fresh.Arg<string>(0), "DailyReward=1");
            Commands.Execute("tap HomeScene.Play");
            Assert.Equal(Fresh.Arg<string>(2), PlayerPrefs.GetString("MaxLevel"));
        }, max, level, after);
    }

    [Fact]
    public void LevelDataParsesAndEveryWordIsSpellable()
    {
        Fresh.Game(() =>
        {
            DataManager.Init();
            GameData d = DataManager.GetGameData("2_4");
            Assert.Equal(new[] { "e", "s", "u", "r" }, d.Letters);
            Assert.Equal(new[] { "rue", "rues", "ruse" }, d.Bonuswords);
            Assert.Equal(3, d.MinLength);
            Assert.Empty(DataManager.GetGameData("2_1").Bonuswords);
            Assert.Null(DataManager.GetGameData("99_1"));
            DailyScene.Bo_DailyChallenge = true;
            Assert.Equal(4, DataManager.GetGameData("4_1").Letters.Length);
            foreach (GameData g in DataManager.List_GameData.Concat(DataManager.List_DailyGameData))
            {
                foreach (string w in g.Answers.Concat(g.Bonuswords ?? Enumerable.Empty<string>()))
                {
                    // Each distinct letter of a word must occur at least as often in Letters,
                    // compared as strings; seeks, for example, needs e twice, s twice and k once,
                    // which e k s s e holds.
                    Assert.True(w.GroupBy(ch => ch).All(x => g.Letters.Count(l => l == x.Key.ToString()) >= x.Count()), g.LvID + " " + w);
                }
            }
        });
    }
}
