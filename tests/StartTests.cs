using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartOpensHomeWithStartingGold()
    {
        Fresh.Game(() =>
        {
            string output = Commands.Start();
            Assert.Contains("screens: Home\n", output);
            Assert.Contains("gold: 500\n", output);
            Assert.Equal(1, PlayerPrefs.GetInt("Chapter1"));
            Assert.True(PlayerPrefs.HasKey("First"));
        });
    }

    [Fact]
    public void ReturningPlayerPastChapterTenGetsTheGoldReward()
    {
        Fresh.Game(() =>
        {
            PlayerPrefs.SetInt("First", 1);
            PlayerPrefs.SetInt("Chapter10", 5);
            Assert.Contains("screens: Home > GoldReward\n", Commands.Start());
        });
    }

    [Fact]
    public void ThemeTrialEndsAfterThreeDays()
    {
        Fresh.Game(() =>
        {
            PlayerPrefs.SetInt("First", 1);
            PlayerPrefs.SetInt("ThemeID", 5);
            PlayerPrefs.SetInt("ChapterPay1", 1);
            PlayerPrefs.SetInt("beforeChapter", 2);
            PlayerPrefs.SetString("TryTime", System.DateTime.Now.AddDays(-3.1).Ticks.ToString());
            Assert.Contains("screens: Home > TryOutOfDate\n", Commands.Start());
            Assert.Equal(2, GameManager.ThemeID);
            Assert.Equal(0, PlayerPrefs.GetInt("ChapterPay1"));
        });
    }

    [Fact]
    public void StateDoesNotLeakBetweenTests()
    {
        Fresh.Game(() =>
        {
            Assert.False(PlayerPrefs.HasKey("First"));
            Commands.Start();
            Assert.True(PlayerPrefs.HasKey("First"));
        });
    }
}
