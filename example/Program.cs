/*
 * Plays one game session in code: it builds each scene the scripts ask for, runs it in fixed 0.1 s
 * frames and prints what the scripts changed. The command line picks the level and whether the
 * level is won or lost. PlayerPrefs is the state shared across scenes; the host writes the choices
 * that the missing vehicle screen would make, and the scripts write the counters and unlocks that
 * Show prints. Each scene is built only after the previous one has asked for a level, and loops of
 * frames wait until that scene's root script is destroyed before the next scene is built.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part, which Unity plays on a device: loads each scene that the scripts ask for, runs its
/// frames, delivers the car's triggers and presses the buttons of one session, printing what changed.
/// </summary>
public static class Program
{
    const float FrameSeconds = 0.1f;

    public static int Main(string[] args)
    {
        int level = 0, stars = 0;
        // Accepts two or three arguments. For example, "7 win 3" gives level 7 and 3 stars, and "7
        // lose" leaves stars at 0. Input such as "21 win" or "7 win 4" prints the usage line and
        // exits with 2.
        if (args.Length < 2 || args.Length > 3 || !int.TryParse(args[0], out level) || level < 1 || level > 20
            || (args[1] != "win" && args[1] != "lose") || (args.Length == 3 && (!int.TryParse(args[2], out stars) || stars < 1 || stars > 3)))
        {
            Console.WriteLine("usage: dotnet run --project example -- LEVEL(1-20) win|lose [STARS(1-3)]");
            return 2;
        }
        // Set before the first frame, so scripts that read the screen size see 1920 by 1080
        // instead of the stub's default of 0.
        Screen.width = 1920;
        Screen.height = 1080;

        Console.WriteLine("== Loading");
        Loading loading = Scenes.Loading();
        // The first frame is when the stub runs Awake and Start for the Loading script.
        Engine.Frame(FrameSeconds);
        Show("LevelCB", "CBGameOver", "ACGameOver", "AdColony");
        Console.WriteLine("sleep timeout: " + Screen.sleepTimeout);
        // Called by hand after its first frame; its effect shows in loadedLevelName.
        loading.LoadingBarMoment();
        Console.WriteLine("loaded level: " + Application.loadedLevelName);

        Console.WriteLine("== MainMenu");
        MainMenu menu = Scenes.MainMenu();
        // Twenty frames of 0.1 s give the menu scripts two seconds of game time.
        for (int frame = 0; frame < 20; frame++)
        {
            Engine.Frame(FrameSeconds);
        }
        Console.WriteLine("active: " + Active(menu.transform) + "; audio paused: " + AudioListener.pause + ", volume " + AudioListener.volume);
        Console.WriteLine("camera at " + Camera.main.transform.position + ", the menu car at " + GameObject.Find("Menu Car").transform.position);
        Transform background = GameObject.Find("Background").transform;
        Console.WriteLine("background scale " + background.localScale + " at " + background.localPosition + ", orientation " + Screen.orientation);
        menu.Play();
        Console.WriteLine("Play; active: " + Active(menu.transform));
        Show("ACU");
        // The implicit bool turns false only once the menu object is destroyed. That happens at
        // the end of the frame after Application.LoadLevel has queued the whole scene for
        // destruction.
        while (menu)
        {
            Engine.Frame(FrameSeconds);
        }
        Console.WriteLine("loaded level: " + Application.loadedLevelName);

        // "Vehicle Selection" isn't in this commit; its level choice is stood in for here.
        Console.WriteLine("== Vehicle Selection, stood in for: level " + level);
        PlayerPrefs.SetInt("LevelCondition", level);
        // Unlocks never go down. For example, with 5 unlocked, level 3 leaves 5 and level 9 raises
        // it to 9. A key that was never set reads 0.
        PlayerPrefs.SetInt("UnlockedLevel", Math.Max(level, PlayerPrefs.GetInt("UnlockedLevel")));
        // This only records "Level1" as the loaded level. The destructions it queues are dropped
        // by Engine.Clear inside Scenes.Level1.
        Application.LoadLevel("Level1");
        Show("LevelCondition", "UnlockedLevel");

        Console.WriteLine("== Level1");
        GameOver gameOver = Scenes.Level1();
        // Find returns only active objects, so these names must match the ones Scenes.Level1
        // gives.
        EnemyControl enemies = GameObject.Find("Police Spawners").GetComponent<EnemyControl>();
        Movin car = GameObject.Find("Traffic Car").GetComponent<Movin>();
        for (int frame = 1; frame <= 80; frame++)
        {
            Engine.Frame(FrameSeconds);
            // The physics' part: the car reaching its waypoint enters that waypoint's trigger.
            Transform waypoint = car.waypoints.GetChild(car.i);
            // A distance under 2 stands in for the car overlapping the trigger. car.i is used as a
            // child index, so it must stay between 0 and 3 for the four waypoints.
            if ((waypoint.position - car.transform.position).magnitude < 2)
            {
                // SendMessage calls OnTriggerEnter on each script of the car and passes the
                // waypoint's Collider.
                car.gameObject.SendMessage("OnTriggerEnter", waypoint.GetComponent<Collider>());
            }
            // Frame 1 is the first moment at which the level's scripts have run Start.
            if (frame == 1)
            {
                Console.WriteLine("police life " + enemies.policeControler.life + ", active: " + Active(enemies.transform) + ", deadCounter " + Actions.deadCounter);
                Show("Life");
            }
            if (frame % 10 == 0)
            {
                Console.WriteLine("car at " + car.transform.position + " heading to waypoint " + car.i + ", cam shown: " + car.cam.gameObject.activeSelf);
            }
        }
        // The negation of Find's result is true when no active object of that name is left.
        Console.WriteLine("muzzle flash gone: " + !GameObject.Find("Muzzle Flash") + "; court watcher turned to " + GameObject.Find("Court Watcher").transform.eulerAngles);

        Console.WriteLine("== The level ends: " + args[1] + ", " + stars + " stars");
        // Condition 1 means a win and 2 a loss. StarCondition is 0 when no star count was given.
        PlayerPrefs.SetInt("Condition", args[1] == "win" ? 1 : 2);
        PlayerPrefs.SetInt("StarCondition", stars);
        // Game Over is built inactive. Activating it and running a frame is what starts its
        // scripts.
        gameOver.gameObject.SetActive(true);
        Engine.Frame(FrameSeconds);
        // The path is Game Over, then Panels (child 0), then Win (child 0).
        Transform win = gameOver.transform.GetChild(0).GetChild(0);
        Console.WriteLine("active: " + Active(gameOver.transform.GetChild(0)) + "; win panel: " + Active(win) + "; stars: " + Active(win.GetChild(0)) + "; rate prompt: " + gameOver.rateUs.activeSelf);
        Show("ACU", "CBGameOver", "ACGameOver");
        if (args[1] == "win")
        {
            Console.WriteLine("Next");
            gameOver.Next();
        }
        else
        {
            Console.WriteLine("Restart");
            gameOver.Restart();
        }
        // Waits, as for the menu, until the pressed button's level load destroys Game Over.
        while (gameOver)
        {
            Engine.Frame(FrameSeconds);
        }
        Console.WriteLine("loaded level: " + Application.loadedLevelName);
        Show("LevelCondition", "UnlockedLevel", "SelectedCar");
        return 0;
    }

    /// <summary>
    /// Keys that were never set print as 0.
    /// </summary>
    static void Show(params string[] keys)
    {
        Console.WriteLine(string.Join(", ", keys.Select(key => key + " " + PlayerPrefs.GetInt(key))));
    }

    /// <summary>
    /// Lists the names of the direct children whose own flag is active, joined by commas, or gives
    /// an empty string. A parent's inactive state is ignored here.
    /// </summary>
    static string Active(Transform parent)
    {
        return string.Join(", ", Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Where(child => child.gameObject.activeSelf).Select(child => child.gameObject.name));
    }
}
