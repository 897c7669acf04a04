/*
 * Checks the Game Over script against the Level1 scene built in code. Each test sets the
 * PlayerPrefs that a finished level would leave, activates Game Over and runs one frame. It then
 * reads the panels, the engine log and PlayerPrefs. The button tests call Next, Restart or
 * MainMenu, then run frames until the queued load has destroyed the scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests
{
    /// <summary>
    /// xUnit builds a new instance for each test. Because PlayerPrefs is static, clearing it here
    /// makes every key start at 0.
    /// </summary>
    public GameOverTests()
    {
        PlayerPrefs.DeleteAll();
    }

    // The level ends as the level's own scripts end it: Condition and StarCondition saved, the panel shown.
    static GameOver End(int condition, int stars = 0)
    {
        PlayerPrefs.SetInt("Condition", condition);
        PlayerPrefs.SetInt("StarCondition", stars);
        GameOver gameOver = Scenes.Level1();
        gameOver.gameObject.SetActive(true);
        Engine.Frame(0.1f);
        return gameOver;
    }

    static GameObject Panel(GameOver gameOver, int panel)
    {
        // Child 0 of Game Over is Panels. Under it, panel 0 is Win and panel 1 is Lose.
        return gameOver.transform.GetChild(0).GetChild(panel).gameObject;
    }

    static void AssertLeaving(GameOver gameOver)
    {
        // Leaving shows the Loading screen and hides the Ad under the ad camera.
        Assert.True(gameOver.loading.activeSelf);
        Assert.False(gameOver.adCamera.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void AWinShowsTheInterstitialTheWinPanelNextAndTheRatePrompt()
    {
        PlayerPrefs.SetInt("LevelCondition", 7);
        GameOver gameOver = End(1, 3);

        Assert.Contains("Ad asked for: interstitial", Engine.log);
        Assert.Equal((true, false), (Panel(gameOver, 0).activeSelf, Panel(gameOver, 1).activeSelf));
        Assert.True(Panel(gameOver, 0).transform.GetChild(5).gameObject.activeSelf);
        Assert.True(gameOver.rateUs.activeSelf);
    }

    [Fact]
    public void ALossShowsTheLosePanelAndPlaysTheLoseSound()
    {
        GameOver gameOver = End(2);

        Assert.Equal((false, true), (Panel(gameOver, 0).activeSelf, Panel(gameOver, 1).activeSelf));
        Assert.Contains("PlayOneShot Game Lose", Engine.log);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void EachStarCountShowsItsOwnImage(int stars)
    {
        Transform images = Panel(End(1, stars), 0).transform.GetChild(0);
        Assert.Equal(new[] { stars == 1, stars == 2, stars == 3 }, Enumerable.Range(0, 3).Select(image => images.GetChild(image).gameObject.activeSelf));
    }

    [Theory]
    [InlineData(1, "CBGameOver")]
    [InlineData(2, "ACGameOver")]
    public void WinsAndLossesAreCountedAndWrapOnTheThird(int condition, string counter)
    {
        // Starting from 1, one ending raises the counter to 2 and the next wraps it to 0.
        PlayerPrefs.SetInt(counter, 1);
        End(condition);
        Assert.Equal(2, PlayerPrefs.GetInt(counter));
        End(condition);
        Assert.Equal(0, PlayerPrefs.GetInt(counter));
    }

    [Fact]
    public void EachResultScreenCyclesAcu()
    {
        // ACU starts at 0 after DeleteAll, and each result screen steps it through 1, 2 and back
        // to 0.
        foreach (int acu in new[] { 1, 2, 0 })
        {
            End(2);
            Assert.Equal(acu, PlayerPrefs.GetInt("ACU"));
        }
    }

    [Fact]
    public void NextIsHiddenOnLevelTwenty()
    {
        PlayerPrefs.SetInt("LevelCondition", 20);
        Assert.False(Panel(End(1), 0).transform.GetChild(5).gameObject.activeSelf);
    }

    [Theory]
    [InlineData(7, 7, 8, 8, 0)]
    [InlineData(12, 14, 13, 14, 2)]
    [InlineData(20, 20, 20, 20, 3)]
    public void NextUnlocksOrAdvancesAndLoadsTheLevel(int level, int unlocked, int nextLevel, int nextUnlocked, int selectedCar)
    {
        PlayerPrefs.SetInt("LevelCondition", level);
        PlayerPrefs.SetInt("UnlockedLevel", unlocked);
        GameOver gameOver = End(1);

        gameOver.Next();

        Assert.Equal((nextLevel, nextUnlocked, selectedCar), (PlayerPrefs.GetInt("LevelCondition"), PlayerPrefs.GetInt("UnlockedLevel"), PlayerPrefs.GetInt("SelectedCar")));
        AssertLeaving(gameOver);
        // One 3.1 s frame fires any Invoke that falls due within that time. The LoadLevel's queued
        // destruction then removes Game Over at the end of the same frame.
        Engine.Frame(3.1f);
        Assert.False(gameOver);
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    [Fact]
    public void RestartReloadsTheSameLevel()
    {
        PlayerPrefs.SetInt("LevelCondition", 4);
        GameOver gameOver = End(2);

        gameOver.Restart();

        AssertLeaving(gameOver);
        Engine.Frame(3.1f);
        Assert.False(gameOver);
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(4, PlayerPrefs.GetInt("LevelCondition"));
    }

    [Fact]
    public void MainMenuLoadsTheMenu()
    {
        GameOver gameOver = End(2);

        gameOver.MainMenu();

        AssertLeaving(gameOver);
        // loadedLevelName changes as soon as LoadLevel is called, before any frame has run.
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Engine.Frame(0.1f);
        Assert.False(gameOver);
    }

    [Fact]
    public void RatingOpensItsPageAndStopsThePromptWhileCrossOnlyClosesIt()
    {
        GameOver gameOver = End(1);
        Engine.log.Clear();
        gameOver.Cross();
        Assert.Equal(new[] { "CrossFade Rate Us Go" }, Engine.log);
        Assert.Equal(0, PlayerPrefs.GetInt("RateUs"));

        // Each rating button should open its page, then fade the prompt out and set RateUs to 1.
        // RateUs is reset before each one so that every check starts from 0.
        foreach (var (rate, page) in new (Action, string)[] { (gameOver.Facebook, "https://www.facebook.com/examplepublisherpage"),
            (gameOver.GooglePlay, "https://play.google.com/store/apps/details?id=") })
        {
            PlayerPrefs.SetInt("RateUs", 0);
            Engine.log.Clear();
            rate();
            Assert.Collection(Engine.log, line => Assert.StartsWith("OpenURL " + page, line), line => Assert.Equal("CrossFade Rate Us Go", line));
            Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        }
        // Once RateUs is 1, a new win leaves the rate prompt hidden.
        Assert.False(End(1).rateUs.activeSelf);
    }
}
