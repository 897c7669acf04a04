/*
 * Loads the main menu scene and drives its button handlers directly, checking PlayerPrefs, panel
 * visibility, audio state and the engine log. Frames are stepped where behaviour depends on Start,
 * Update or timed delays, such as the scene change three seconds after Play. Further tests cover
 * the menu camera's damped follow, the menu camera with no target and the background's aspect
 * scaling.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// A fresh instance runs per test, so keys such as Sound, ACU and CarControl start unset.
    /// </summary>
    public MainMenuTests()
    {
        PlayerPrefs.DeleteAll();
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void StartShowsTheSavedSoundAndSoundFlipsIt(int saved)
    {
        // With saved 0, the sound icon shows, the mute icon hides and audio plays at volume 1.
        // Sound then writes 1 and every one of these values flips.
        PlayerPrefs.SetInt("Sound", saved);
        MainMenu menu = Scenes.MainMenu();
        Engine.Frame(0.1f);
        Assert.Equal((saved == 0, saved == 1, saved == 1, 1 - saved), (menu.sou.activeSelf, menu.mut.activeSelf, AudioListener.pause, AudioListener.volume));

        menu.Sound();

        Assert.Equal(1 - saved, PlayerPrefs.GetInt("Sound"));
        Assert.Equal((saved == 1, saved == 0, saved == 0, saved), (menu.sou.activeSelf, menu.mut.activeSelf, AudioListener.pause, AudioListener.volume));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void PlayShowsAnAdAndLoadingThenVehicleSelectionThreeSecondsLater(int acu)
    {
        // ACU 0 shows the in-menu ads panel instead of requesting an interstitial. In either case
        // Play leaves ACU at 1.
        PlayerPrefs.SetInt("ACU", acu);
        MainMenu menu = Scenes.MainMenu();
        Engine.Frame(0.1f);

        menu.Play();

        Assert.Equal(acu == 0, menu.ads.activeSelf);
        Assert.Equal(acu == 1, Engine.log.Contains("Ad asked for: interstitial"));
        Assert.Equal(1, PlayerPrefs.GetInt("ACU"));
        Assert.True(menu.loading.activeSelf);
        // 2.8 seconds keeps the menu alive, and 0.3 more passes the 3 second delay, after which
        // Vehicle Selection is loaded.
        Engine.Frame(2.8f);
        Assert.True(menu);
        Engine.Frame(0.3f);
        Assert.False(menu);
        Assert.Equal("Vehicle Selection", Application.loadedLevelName);
    }

    [Fact]
    public void SettingsOpenAndCloseAndEachControlLeavesOnlyItsIndicator()
    {
        MainMenu menu = Scenes.MainMenu();
        // The settings panel is the menu's third child.
        GameObject settings = menu.transform.GetChild(2).gameObject;
        menu.Setting();
        Assert.True(settings.activeSelf);

        Action[] controls = { menu.Steering, menu.Telt, menu.ButtonContol };
        // Running the controls from 2 down to 0 makes each step switch off the indicator that the
        // step before it switched on.
        for (int control = 2; control >= 0; control--)
        {
            controls[control]();
            Assert.Equal(control, PlayerPrefs.GetInt("CarControl"));
            Assert.Equal(new[] { control == 0, control == 1, control == 2 }, new[] { menu.steering, menu.tilt, menu.button }.Select(indicator => indicator.activeSelf));
        }

        menu.SettingClose();
        Assert.False(settings.activeSelf);
    }

    [Fact]
    public void EscapeShowsTheQuitDialogNoHidesItAndYesQuits()
    {
        MainMenu menu = Scenes.MainMenu();
        Engine.Frame(0.1f);
        Assert.False(menu.quit.activeSelf);
        // Escape is read during a frame, so the dialog appears only after the next Engine.Frame.
        Engine.Press(KeyCode.Escape);
        Engine.Frame(0.1f);
        Assert.True(menu.quit.activeSelf);

        menu.No();
        Assert.False(menu.quit.activeSelf);
        menu.Yes();
        Assert.Contains("Quit", Engine.log);
    }

    [Fact]
    public void MoreGamesOpensThePublishersPage()
    {
        Scenes.MainMenu().MoreGames();
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Publisher", Engine.log);
    }

    [Fact]
    public void TheCameraDampsItsWayBehindTheCarAndLooksAtIt()
    {
        Scenes.MainMenu();
        Transform camera = Camera.main.transform;

        // One frame closes 3 x 0.1 of the yaw gap (0 to the car's 30 degrees) and 2 x 0.1 of the height gap (1 to 5).
        Engine.Frame(0.1f);
        Assert.Equal(9, camera.eulerAngles.y, 2);
        Assert.Equal(1.8, camera.position.y, 2);
        // The horizontal distance is 10 from the first frame on; only yaw and height are damped.
        Assert.Equal(10, new Vector3(camera.position.x, 0, camera.position.z).magnitude, 2);

        for (int frame = 0; frame < 100; frame++)
        {
            Engine.Frame(0.1f);
        }
        // After 100 more frames the remaining gaps fall within the tolerance, leaving 30 degrees
        // and height 5.
        Assert.Equal(30, camera.eulerAngles.y, 2);
        Assert.Equal(5, camera.position.y, 2);
    }

    [Fact]
    public void TheCameraWithNoTargetDoesNothing()
    {
        Scenes.MainMenu();
        Transform camera = Camera.main.transform;
        // Clears the private target field by reflection; with no target the camera keeps its
        // starting position of (0, 1, -5).
        typeof(MainMenuCarCamera).GetField("target", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(camera.GetComponent<MainMenuCarCamera>(), null);

        Engine.Frame(0.1f);

        Assert.Equal(new Vector3(0, 1, -5), camera.position);
    }

    [Fact]
    public void TheBackgroundIsScaledByTheScreensAspectAgainst800By480()
    {
        // At 1920 by 1080 the aspect is about 1.778, and 800 by 480 gives 1.667. The x scale is
        // 1.778 x 0.6, about 1.067, the x offset is twice that, and the y scale stays 1.
        Screen.width = 1920;
        Screen.height = 1080;
        // Resetting the orientation shows that the scene sets LandscapeLeft on its own.
        Screen.orientation = default;
        Scenes.MainMenu();
        Transform background = GameObject.Find("Background").transform;

        Engine.Frame(0.1f);

        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Assert.Equal(0.6 * 1920 / 1080, background.localScale.x, 4);
        Assert.Equal(1, background.localScale.y);
        Assert.Equal(2 * 0.6 * 1920 / 1080, background.localPosition.x, 4);
    }
}
