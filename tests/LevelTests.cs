/*
 * Loads the Level1 scene and advances it with Engine.Frame to check its scripts. The checks cover
 * police life, dead counter and spawner count per level, the traffic car's driving and waypoint
 * triggers, the watcher's facing and the muzzle flash's lifetime. Each test loads the scene before
 * stepping time, since the scripts act only as frames run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so clearing PlayerPrefs here stops keys such as
    /// LevelCondition and Life from carrying over into the next test.
    /// </summary>
    public LevelTests()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Looked up by name on every access, so it has to be read after Scenes.Level1 has loaded the
    /// scene.
    /// </summary>
    static EnemyControl Enemies => GameObject.Find("Police Spawners").GetComponent<EnemyControl>();
    static Movin Car => GameObject.Find("Traffic Car").GetComponent<Movin>();

    [Theory]
    [InlineData(3, 10, 1)]
    [InlineData(7, 30, 2)]
    [InlineData(12, 45, 3)]
    [InlineData(18, 55, 4)]
    public void EachGroupOfFiveLevelsSetsPoliceLifeAndSpawners(int level, int life, int spawners)
    {
        // For level 7 the second row expects life 30 in both the police controller and the Life
        // key, a dead counter of 2, and only the first two of the four spawner children active.
        PlayerPrefs.SetInt("LevelCondition", level);
        Scenes.Level1();
        EnemyControl enemies = Enemies;

        Engine.Frame(0.1f);

        Assert.Equal((life, life, spawners), (enemies.policeControler.life, PlayerPrefs.GetInt("Life"), Actions.deadCounter));
        Assert.Equal(Enumerable.Range(0, 4).Select(child => child < spawners), Enumerable.Range(0, 4).Select(child => enemies.transform.GetChild(child).gameObject.activeSelf));
    }

    [Fact]
    public void ALevelThatMatchesNoBranchActivatesNothing()
    {
        // Level 21 lies past every row of the theory; each value is seeded to 9 so that any write
        // by the level setup would show up as a change.
        PlayerPrefs.SetInt("LevelCondition", 21);
        PlayerPrefs.SetInt("Life", 9);
        Actions.deadCounter = 9;
        Scenes.Level1();
        EnemyControl enemies = Enemies;
        enemies.policeControler.life = 9;

        Engine.Frame(0.1f);

        Assert.Equal((9, 9, 9), (enemies.policeControler.life, PlayerPrefs.GetInt("Life"), Actions.deadCounter));
        Assert.All(Enumerable.Range(0, 4), child => Assert.False(enemies.transform.GetChild(child).gameObject.activeSelf));
    }

    [Fact]
    public void TheTrafficCarDrivesTurnsTowardItsWaypointAndSpinsItsWheels()
    {
        Scenes.Level1();
        Movin car = Car;
        // Putting the first waypoint 20 units along x places it on the car's right, so the turn
        // shows as positive yaw.
        car.waypoints.GetChild(0).localPosition = new Vector3(20, 0, 0);

        Engine.Frame(0.1f);

        // Speed 10 moves it 1 forward; it turns 2 radians a second toward the waypoint on its right.
        Assert.Equal(1, car.transform.position.z, 3);
        // 2 radians a second over a 0.1 second frame is 0.2 radians, about 11.46 degrees; each
        // wheel turns 10 x 30 x 0.1, which is 30 degrees.
        Assert.Equal(0.2 * 180 / System.Math.PI, car.transform.eulerAngles.y, 2);
        Assert.All(car.wheels, wheel => Assert.Equal(10 * 30 * 0.1, wheel.localRotation.eulerAngles.x, 2));
    }

    [Fact]
    public void TrafficTriggersAdvanceTheWaypointShowCamOnTheThirdAndWrapAtTheLast()
    {
        Scenes.Level1();
        Movin car = Car;
        Engine.Frame(0.1f);
        Collider waypoint = car.waypoints.GetChild(0).GetComponent<Collider>();

        // A collider on an object that is not a waypoint must leave the index i at 0.
        car.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("Police").AddComponent<Collider>());
        Assert.Equal(0, car.i);

        car.gameObject.SendMessage("OnTriggerEnter", waypoint);
        car.gameObject.SendMessage("OnTriggerEnter", waypoint);
        Assert.Equal(2, car.i);
        Assert.False(car.cam.gameObject.activeSelf);
        // The third waypoint trigger switches the camera on, and the fourth wraps i back to 0.
        car.gameObject.SendMessage("OnTriggerEnter", waypoint);
        Assert.True(car.cam.gameObject.activeSelf);
        car.gameObject.SendMessage("OnTriggerEnter", waypoint);
        Assert.Equal(0, car.i);
    }

    [Fact]
    public void TheWatcherTurnsEachFrameToFaceTheCourt()
    {
        Scenes.Level1();
        Transform watcher = GameObject.Find("Court Watcher").transform;
        Engine.Frame(0.1f);
        Assert.Equal(45, watcher.eulerAngles.y, 2);

        // Moving the court target to x -30, z 30 gives atan2(-30, 30), which is -45 degrees and
        // which Unity reports as 315.
        GameObject.Find("Neon Parking Path").transform.localPosition = new Vector3(-30, 0, 30);
        Engine.Frame(0.1f);
        Assert.Equal(315, watcher.eulerAngles.y, 2);
    }

    [Fact]
    public void TheMuzzleFlashIsDestroyedOnceThreeTenthsOfASecondHavePassed()
    {
        Scenes.Level1();
        GameObject flash = GameObject.Find("Muzzle Flash");
        // Two 0.2 second frames bracket the 0.3 second lifetime: the flash exists at 0.2 and is
        // gone at 0.4, and a destroyed Unity object converts to false.
        Engine.Frame(0.2f);
        Assert.True(flash);
        Engine.Frame(0.2f);
        Assert.False(flash);
    }
}
