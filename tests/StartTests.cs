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
            Assert.Contains("screens: Home > GDPRDialog\n", output);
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
            Assert.Contains("screens: Home > GoldReward\n", Fresh.Start());
        });
    }
}
