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
