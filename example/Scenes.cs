/*
 * Builds the three scenes as object trees in code, in the child order that the scripts index into,
 * and fills the fields that the scene files would set. Each builder empties the engine's scene
 * first and returns the script that the host drives. Make gives every object its name, parent and
 * active flag. Set writes private fields through reflection.
 */
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.Utility;

/// <summary>
/// The scenes that the scripts load, built in code in the child order that the scripts use, with the
/// fields that a scene sets. Blank placeholders stand for the art. Each first empties the scene, as
/// loading a scene does.
/// </summary>
public static class Scenes
{
    public static Loading Loading()
    {
        Engine.Clear();
        // A null parent makes a root object.
        return Make("Loading", null).AddComponent<Loading>();
    }

    public static MainMenu MainMenu()
    {
        Engine.Clear();
        MainMenu menu = Make("Menu", null).AddComponent<MainMenu>();
        // SetParent appends, so call order fixes the child indices: Sound 0, Mute 1, Settings 2,
        // Ads 3, Loading 4, Quit 5.
        menu.sou = Make("Sound", menu.transform, false);
        menu.mut = Make("Mute", menu.transform, false);
        // Child 2: the settings panel.
        GameObject settings = Make("Settings", menu.transform, false);
        // Of the three Settings children, only Steering Wheel starts active.
        menu.steering = Make("Steering Wheel", settings.transform);
        menu.tilt = Make("Tilt", settings.transform, false);
        menu.button = Make("Buttons", settings.transform, false);
        menu.ads = Make("Ads", menu.transform, false);
        menu.loading = Make("Loading", menu.transform, false);
        menu.quit = Make("Quit", menu.transform, false);

        GameObject car = Make("Menu Car", null);
        car.transform.localRotation = Quaternion.Euler(0, 30, 0);
        GameObject camera = Make("Main Camera", null);
        // Camera.main picks active objects tagged "MainCamera" that have a Camera component, so
        // both the tag and AddComponent<Camera> are needed.
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 1, -5);
        camera.AddComponent<Camera>();
        MainMenuCarCamera follow = camera.AddComponent<MainMenuCarCamera>();
        // The field names must match private fields of MainMenuCarCamera. Otherwise GetField
        // returns null and SetValue throws a NullReferenceException.
        Set(follow, "target", car.transform);
        Set(follow, "rotationDamping", 3f);
        Set(follow, "heightDamping", 2f);

        GameObject background = Make("Background", null);
        background.transform.localPosition = new Vector3(2, 0, 10);
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<Multires>();
        return menu;
    }

    public static GameOver Level1()
    {
        Engine.Clear();
        EnemyControl enemies = Make("Police Spawners", null).AddComponent<EnemyControl>();
        // Four inactive spawners, named "Spawner 1" to "Spawner 4".
        for (int spawner = 1; spawner <= 4; spawner++)
        {
            Make("Spawner " + spawner, enemies.transform, false);
        }
        enemies.police = Make("Police", null);
        enemies.policeControler = enemies.police.AddComponent<Controler>();

        Movin car = Make("Traffic Car", null).AddComponent<Movin>();
        car.speed = 10;
        car.wheel_rotation_speed = 30;
        car.waypoints = Make("Waypoints", null).transform;
        // The waypoints form a square with sides of 20. The car starts at the origin, which is
        // also the last corner, and the first target is (0, 0, 20).
        foreach (Vector3 position in new[] { new Vector3(0, 0, 20), new Vector3(20, 0, 20), new Vector3(20, 0, 0), new Vector3(0, 0, 0) })
        {
            GameObject waypoint = Make("Waypoint", car.waypoints);
            // Each waypoint carries this tag and a Collider, which the host passes to
            // OnTriggerEnter.
            waypoint.tag = "Traffic 1";
            waypoint.transform.localPosition = position;
            waypoint.AddComponent<Collider>();
        }
        car.cam = Make("Cam", car.transform, false).transform;
        car.wheels = new Transform[4];
        for (int wheel = 0; wheel < 4; wheel++)
        {
            car.wheels[wheel] = Make("Wheel " + (wheel + 1), car.transform).transform;
        }

        Make("Neon Parking Path", null).transform.localPosition = new Vector3(30, 0, 30);
        Make("Court Watcher", null).AddComponent<LookAtCourt>();
        Make("Muzzle Flash", null).AddComponent<MuzzleDestroy>();

        // Built inactive, so its scripts start only once the host or a test activates it.
        GameOver gameOver = Make("Game Over", null, false).AddComponent<GameOver>();
        gameOver.gameObject.AddComponent<AudioSource>();
        // The tree is Game Over, Panels, then Win (0) and Lose (1). Win holds Stars at 0, with "1
        // Star" to "3 Star", followed by Restart, Main Menu, Score, Title and Next.
        GameObject panels = Make("Panels", gameOver.transform);
        GameObject win = Make("Win", panels.transform, false);
        GameObject stars = Make("Stars", win.transform);
        for (int star = 1; star <= 3; star++)
        {
            Make(star + " Star", stars.transform, false);
        }
        // Child 5: Next.
        foreach (string button in new[] { "Restart", "Main Menu", "Score", "Title", "Next" })
        {
            Make(button, win.transform);
        }
        Make("Lose", panels.transform, false);
        gameOver.loading = Make("Loading", null, false);
        gameOver.rateUs = Make("Rate Us", null, false);
        gameOver.rateUs.AddComponent<Animation>();
        gameOver.adCamera = Make("Ad Camera", null);
        Make("Ad", gameOver.adCamera.transform);
        // The clip's name is what PlayOneShot logs, as "PlayOneShot Game Lose".
        gameOver.gameLoseSound = new AudioClip { name = "Game Lose" };
        return gameOver;
    }

    static GameObject Make(string name, Transform parent, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        gameObject.SetActive(active);
        return gameObject;
    }

    // Unity's loader sets private [SerializeField] fields; so does this.
    static void Set(object script, string field, object value)
    {
        // Only private instance fields declared on the script's own type are found.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
