/*
 * Runs game start and first taps, reading the results from the text that Commands return. A first
 * launch puts the GDPRDialog over Home, shows 500 gold and writes the Chapter1 and First prefs.
 * Taps are refused while a dialog covers the target screen, or while the button is locked or
 * hidden. A saved player with a First key and a Chapter10 value gets the GoldReward dialog over
 * Home.
 */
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
            // The screens line lists the stack with '>' between screens, so Home sits under the
            // dialog.
            Assert.Contains("screens: Home > GDPRDialog\n", output);
            Assert.Contains("gold: 500\n", output);
            Assert.Equal(1, PlayerPrefs.GetInt("Chapter1"));
            Assert.True(PlayerPrefs.HasKey("First"));
        });
    }

    [Fact]
    public void TapPressesOnlyAShownUnlockedButtonOutsideTheConsentDialog()
    {
        Fresh.Game(() =>
        {
            Commands.Start();
            // The refusal names both the covered screen and the dialog on top of it.
            Assert.StartsWith("error: Home is covered by GDPRDialog\n", Commands.Execute("tap HomeScene.Play"));
            // Answering No removes the dialog, which leaves Home alone on the stack.
            Assert.StartsWith("screens: Home\n", Commands.Execute("tap GDPRDialog.No"));
            Assert.StartsWith("error: Boxegg is locked\n", Commands.Execute("tap HomeScene.OpenBox"));
            Commands.Execute("tap HomeScene.Play");
            Commands.Execute("tap GameScene.OpenMenu");
            Assert.StartsWith("error: dailyBtn is locked\n", Commands.Execute("tap MenuScene.ChangeToDaily"));
            Assert.StartsWith("screens: Chapter\n", Commands.Execute("tap MenuScene.OpenChapter"));
            // Square brackets pick one instance by its object name, here Chapter 1 among the
            // chapter entries.
            Commands.Execute("tap Chapter[Chapter 1].BuildLevel");
            // A locked level's button is hidden; its clone of the prefab's wiring calls its own level.
            Assert.StartsWith("error: Img_Btn is hidden\n", Commands.Execute("tap Level[Level 1_2].Play"));
            Assert.Contains("level: 1-1\n", Commands.Execute("tap Level[Level 1_1].Play"));
        });
    }

    [Fact]
    public void ReturningPlayerPastChapterTenGetsTheGoldReward()
    {
        Fresh.Game(() =>
        {
            // With the First key already present, start takes the returning-player path.
            PlayerPrefs.SetInt("First", 1);
            PlayerPrefs.SetInt("Chapter10", 5);
            Assert.Contains("screens: Home > GoldReward\n", Fresh.Start());
        });
    }
}
