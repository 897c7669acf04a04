/*
 * Seeds nonzero ad and level counters so that their reset to 0 by Loading's start is visible. It
 * then checks that LoadingBarMoment loads MainMenu and that the next frame removes the loading
 * object.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LoadingTests
{
    [Fact]
    public void StartResetsTheCountersAndTheBarEndLoadsTheMainMenu()
    {
        PlayerPrefs.SetInt("CBGameOver", 2);
        PlayerPrefs.SetInt("ACGameOver", 2);
        PlayerPrefs.SetInt("AdColony", 1);
        PlayerPrefs.SetInt("LevelCB", 1);
        Loading loading = Scenes.Loading();

        Engine.Frame(0.1f);

        Assert.Contains("Ad asked for: splash", Engine.log);
        Assert.All(new[] { "LevelCB", "CBGameOver", "ACGameOver", "AdColony" }, key => Assert.Equal(0, PlayerPrefs.GetInt(key)));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        loading.LoadingBarMoment();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Engine.Frame(0.1f);
        Assert.False(loading);
    }
}
