/*
 * Exercises the play scene's world scripts through the Game helpers: AI car activation by
 * distance, AI steering and input overrides, traffic spawning zones, the garage door tween,
 * waypoint gizmos, small tools, frame rate scripts and file saves. Most tests call Enter, which
 * starts the game, enters level 1 and runs 180 frames so the first AI check has happened.
 * Components are reached by object name through Get and Find, private fields through reflection,
 * and Run sends triggers, collisions, clicks and frame advances. Several tests end by requiring
 * Host.Errors to be empty, so a script that logs an error fails them even when its visible result
 * is right.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using EVP;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Game;

// The AI traffic, zones, doors, waypoints and tools of the play scene.
public class WorldTests
{
    // AICar0's proportional steer toward Waypoint2, 10 m right and 100 m ahead of it.
    const float Steer = 0.571f;

    // Level 1 from the level select, run into the first AI check window (5 s).
    static void Enter()
    {
        Start();
        Play(0);
        Run("frames 180");
    }

    static VehicleController Car(string name) => Get<VehicleController>(name);
    /// <summary>
    /// Reads a non-public instance field by name; GetField returns null for a wrong name, so a
    /// misspelt field throws instead of returning a value.
    /// </summary>
    static object Private(Component c, string field) => c.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
    /// <summary>
    /// Counts scene objects named as Unity names copies made by Instantiate, the source name plus
    /// "(Clone)".
    /// </summary>
    static int Clones(string name) => Host.SceneObjects().Count(g => g.name == name + "(Clone)");

    [Fact]
    public void GameManagerTurnsOnTheNearCarOnlyAndGetEntitiesFindsActiveCars()
    {
        Start();
        Run("frames 60");
        Play(0);
        // Right after Play both AI cars are still off; the first check, after 180 frames, turns on
        // only the near car.
        Assert.False(Active("AICar0") || Active("AICar1"));
        Run("frames 180");
        Assert.True(Active("AICar0"));
        Assert.False(Active("AICar1"));
        Run("click GameManager GetEntities");
        // GetEntities must collect exactly the one active car.
        Assert.Equal(new[] { Find("AICar0") }, Get<GameManager>("GameManager").Entities);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(700.1f, true)]
    [InlineData(700f, false)]
    public void AICarIsOnInsideMaxDistanceAndOffAtItChangedOnlyInTheCheckWindow(float playerZ, bool on)
    {
        Enter();
        Run("frames 60");
        // The 0.1 step puts the player just inside versus exactly at the maximum distance, and the
        // row shows that only the inside position turns AICar1 on.
        MissionManager.instance.PlayerIns.transform.position = new Vector3(0, 0, playerZ);
        // Sixty frames after the move nothing has changed yet, because state only changes when a
        // check window runs.
        Run("frames 60");
        Assert.True(Active("AICar0"));
        Assert.False(Active("AICar1"));
        // After 200 more frames a check has run: AICar0 is now out of range and AICar1 follows the
        // row.
        Run("frames 200");
        Assert.False(Active("AICar0"));
        Assert.Equal(on, Active("AICar1"));
    }

    [Fact]
    public void EdysTargetAISteersTowardItsTargetAndDodgesOnlyAnotherAI()
    {
        Enter();
        Assert.Equal(Steer, Car("AICar0").steerInput, 3);
        // Touching the player's vehicle leaves steering unchanged; only another AI triggers a
        // dodge.
        Run("send AICar0 OnCollisionStay Vehicle0", "frames 1");
        Assert.Equal(Steer, Car("AICar0").steerInput, 3);
        Run("send AICar0 OnCollisionStay AICar1", "frames 1");
        // The dodge aims 0.1 m left of the target: atan2(9.9, 100) is about 5.65 degrees, times
        // 0.1 gives about 0.565 instead of 0.571.
        Assert.Equal(Mathf.Atan2(9.9f, 100) * Mathf.Rad2Deg * 0.1f, Car("AICar0").steerInput, 3);
        // Seventy frames later the dodge has ended and the car steers at the target again.
        Run("frames 70");
        Assert.Equal(Steer, Car("AICar0").steerInput, 3);
        Assert.Empty(Host.Errors);
    }

    // Sensors first, then the top speed (20), then the brake zone (limit 10) override; at 5.1 s
    // BrakeMidTurn is in the reversing part of its cycle. "Vehicle0Body" is not a brake zone.
    [Theory]
    [InlineData("RightTurn", 15, null, -1, 1, 0, 0)]
    [InlineData("LeftTurn", 15, null, 1, 1, 0, 0)]
    [InlineData("RightTurn LeftTurn", 15, null, Steer, 1, 0, 0)]
    [InlineData("RightINTurn", 15, null, Steer, 0, 0, 1)]
    [InlineData("BrakeMidTurn", 15, null, Steer, -1, 0, 0)]
    [InlineData("", 25, null, Steer, 0, 0, 0)]
    [InlineData("BrakeMidTurn", 25, null, Steer, 0, 0, 0)]
    [InlineData("", 25, "BrakeZone", Steer, 0, 0.2f, 0)]
    [InlineData("RightINTurn", 5, "BrakeZone", Steer, 0.5f, 0, 1)]
    [InlineData("", 5, "Vehicle0Body", Steer, 1, 0, 0)]
    public void AIInputsFollowSensorsThenTopSpeedThenBrakeZone(string sensors, float speed, string zone, float steer, float throttle, float brake, float handbrake)
    {
        Enter();
        VehicleController car = Car("AICar0");
        // Speed is set before the sensors fire so the top speed of 20 and the brake zone limit of
        // 10 apply in the next frames.
        car.speed = speed;
        foreach (string sensor in sensors.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // Sensor objects are named by appending the sensor to the car name, for example
            // "AICar0RightTurn".
            Run("send AICar0" + sensor + " OnTriggerEnter Vehicle0Body");
        }
        if (zone != null)
        {
            Run("send AICar0 OnTriggerEnter " + zone);
        }
        // Two frames let the AI update its inputs after the triggers.
        Run("frames 2");
        // Rounding to 3 places makes an exact array comparison possible; for example, at speed 5
        // in the brake zone with RightINTurn the throttle is 0.5 and the handbrake 1.
        Assert.Equal(new[] { steer, throttle, brake, handbrake }, new[] { car.steerInput, car.throttleInput, car.brakeInput, car.handbrakeInput }.Select(v => MathF.Round(v, 3)));
    }

    [Fact]
    public void AIBehaveAgentsGetTheirOwnSpeedAndHeadForTheirTarget()
    {
        Enter();
        for (int i = 0; i < 2; i++)
        {
            NavMeshAgent agent = Get<NavMeshAgent>("AIAgent" + i);
            // Each agent gets a speed between 4 and 5, the two agents differ, and each heads for
            // the waypoint after its own index.
            Assert.InRange(agent.speed, 4, 5);
            Assert.Equal(Find("Waypoint" + (i + 1)).transform.position, agent.destination);
        }
        Assert.NotEqual(Get<NavMeshAgent>("AIAgent0").speed, Get<NavMeshAgent>("AIAgent1").speed);
    }

    [Fact]
    public void LoadUnLoadCrashesOnEntrySpawnsLoadsThenUnloadsOnExit()
    {
        Enter();
        // Entries by objects other than the player open no crash panel, and no FinishCar object is
        // left in the scene.
        Run("send EntryZone OnTriggerEnter BrakeZone", "send EntryZone OnTriggerEnter FinishCar", "frames 20");
        Assert.False(Active("Panel12"));
        Assert.DoesNotContain(Host.SceneObjects(), g => g.name == "FinishCar");
        // The player's entry opens Panel12, stops the mission and sets timeScale to 0, so nothing
        // spawns until ContinueHealth.
        Run("send EntryZone OnTriggerEnter Vehicle0Body");
        Assert.True(Active("Panel12"));
        Assert.False(MissionManager.instance.MissionActive);
        Assert.Equal(0, Time.timeScale);
        Run("click MissionManager ContinueHealth", "frames 200");
        // After resuming, the three traffic children have one copy in total each and every object
        // in ExitZone's load list is active.
        Assert.Equal(3, Enumerable.Range(0, 3).Sum(i => Clones("TrafficCar" + i)));
        Assert.All(Get<LoadUnLoad>("ExitZone").LoadList, o => Assert.True(o.activeSelf));
        // Leaving the exit zone deactivates its whole load list.
        Run("send ExitZone OnTriggerExit Vehicle0Body", "frames 200");
        Assert.All(Get<LoadUnLoad>("ExitZone").LoadList, o => Assert.False(o.activeSelf));
        // GetObjectList fills both lists with the same three traffic cars in order.
        Run("click EntryZone GetObjectList");
        string[] list = { "TrafficCar0", "TrafficCar1", "TrafficCar2" };
        Assert.Equal(list, Get<LoadUnLoad>("EntryZone").LoadList.Select(o => o.name));
        Assert.Equal(list, Get<LoadUnLoad>("EntryZone").UnLoadList.Select(o => o.name));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LoadEnterAISpawnsOneCopyPerChildEachSpawnTimeOnlyFromTheEntryZone()
    {
        Enter();
        // Leaving the exit zone first shows it spawns nothing; the entry pauses the game, so 120
        // frames make no clones.
        Run("send ExitZone OnTriggerExit Vehicle0Body", "send EntryZone OnTriggerEnter Vehicle0Body", "frames 120");
        Assert.Equal(0, Clones("TrafficCar0"));
        Run("click MissionManager ContinueHealth");
        int[] counts = Enumerable.Range(0, 5).Select(s =>
        {
            Run("frames 60");
            return Enumerable.Range(0, 3).Sum(i => Clones("TrafficCar" + i));
        }).ToArray();
        // Each 60 frames adds one copy until each of the three children has one, giving 1, 2, 3
        // and then no more.
        Assert.Equal(new[] { 1, 2, 3, 3, 3 }, counts);
    }

    [Theory]
    [InlineData(true, "Forward", "Backwards")]
    [InlineData(false, "", "")]
    public void TriggerTagMovesTheDoorForTheTruckInFreeModeOnly(bool freeMode, string enter, string exit)
    {
        Start();
        if (freeMode)
        {
            // Free mode is given 300 frames to load before the door is triggered.
            Run("click MissionManager FreeMode", "frames 300");
        }
        else
        {
            Play(0);
        }
        DOTweenAnimation door = Get<DOTweenAnimation>("GarageDoorTween");
        // An AI car entering leaves LastPlay empty; only the player's truck in free mode plays
        // Forward on entry and Backwards on exit.
        Run("send GarageDoor OnTriggerEnter AICar0");
        Assert.Equal("", door.LastPlay);
        Run("send GarageDoor OnTriggerEnter Vehicle0Body");
        Assert.Equal(enter, door.LastPlay);
        Run("send GarageDoor OnTriggerExit Vehicle0Body");
        Assert.Equal(exit, door.LastPlay);
    }

    [Fact]
    public void WaypointsDrawLinkEachToTheNextAndGetAKinematicBody()
    {
        Enter();
        Rigidbody body = Get<Rigidbody>("Waypoints");
        Assert.True(body.isKinematic);
        Assert.False(body.useGravity);
        Run("send Waypoints OnDrawGizmos");
        // Three waypoints give three of each gizmo kind: sphere, wire sphere and line.
        Assert.Equal(new[] { 3, 3, 3 }, new[] { "Sphere", "WireSphere", "Line" }.Select(s => Gizmos.drawn.Count(d => d.StartsWith(s + " "))));
        Assert.Equal(Find("Waypoint1"), Get<TriggerNext>("Waypoint0").Next);
        Assert.Equal(Find("Waypoint2"), Get<TriggerNext>("Waypoint1").Next);
        // Each waypoint's Next is the following one and the last has none.
        Assert.Null(Get<TriggerNext>("Waypoint2").Next);
    }

    [Fact]
    public void ToolsShowClosestPointShareMaterialReportVisibilityAndDriveAnimators()
    {
        Enter();
        Run("send ClosestPoint OnDrawGizmos");
        // The closest point is logged and marked with a wire sphere at the same position.
        Assert.True(Logged("(1.0, 0.5, 0.0)"));
        Assert.Contains(Gizmos.drawn, d => d.StartsWith("WireSphere (1.0, 0.5, 0.0)"));
        Run("send SharedMatCar OnValidate", "send VisibleCar OnBecameVisible", "send VisibleCar OnBecameInvisible");
        // OnValidate assigns the shared AIShared material, and the visibility callbacks log their
        // messages.
        Assert.Equal("AIShared", Get<MeshRenderer>("SharedMatCar").sharedMaterial.name);
        Assert.True(Logged("Visible1") && Logged("InVisible1"));
        Assert.Equal(Get<Animator>("IkCharacter"), Private(Get<AnimatorIkCall>("IkCharacter"), "animator"));
        // ClipNum is copied into the Animator's Clip integer on the next frame.
        Get<SinglePlayer>("Walker").ClipNum = 2;
        Run("frames 1");
        Assert.Equal(2, Get<Animator>("Walker").GetInteger("Clip"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StaticObjectMakesStaticCopiesAndPlaneCreaterAddsABlackMapPlane()
    {
        Enter();
        Run("click StaticSpawner MakeStatic");
        GameObject[] copies = Host.SceneObjects().Where(g => g.name == "StaticProp(Clone)").ToArray();
        // MakeStatic makes two copies, each marked static with every child, and logs "Static =
        // True" once per copy.
        Assert.Equal(2, copies.Length);
        Assert.All(copies, c => Assert.True(c.isStatic && c.transform.Cast<Transform>().All(t => t.gameObject.isStatic)));
        Assert.Equal(2, Host.Log.Count(l => l == "Static = True"));
        GameObject plane = Find("MapPlane(Clone)");
        // The map plane is scaled to 0.1 on x and z with a black MapMat material, while the
        // reference material stays white.
        Assert.Equal(new Vector3(0.1f, 1, 0.1f), plane.transform.localScale);
        Assert.Equal("MapMat", plane.GetComponent<Renderer>().sharedMaterial.name);
        Assert.Equal(Color.black, plane.GetComponent<Renderer>().sharedMaterial.color);
        Assert.Equal(Color.white, Get<PlaneCreater>("MapPlaneCreator").ReferenceMat.color);
    }

    [Fact]
    public void FrameRateShownInGreenAndTargetAppliedUntilActiveFPSIsCleared()
    {
        Enter();
        Assert.Equal("60.0", Text("FrameText"));
        Assert.Equal(Color.green, Get<UnityEngine.UI.Text>("FrameText").color);
        Assert.Equal(60, Application.targetFrameRate);
        // 1000 ms divided by 60 frames gives 16.7 ms per frame.
        Assert.Equal("16.7 ms (60 fps)", Private(Get<FrameRateCounter>("FrameRateCounter"), "FrameText"));
        // With ActiveFPS off, a target of 30 set afterwards must survive 120 frames without being
        // reset to 60.
        Get<TargetFrameRate>("TargetFrameRate").ActiveFPS = false;
        Run("frames 60");
        Application.targetFrameRate = 30;
        Run("frames 120");
        Assert.Equal(30, Application.targetFrameRate);
    }

    [Fact]
    public void SaveGameDataWritesReadsAndDeletesItsSaves()
    {
        Enter();
        string path = Get<SaveGameData>("SaveGameData").filePath;
        // Two SavaFile calls leave two lines, so each call appends rather than replaces.
        Run("click SaveGameData SavaFile", "click SaveGameData SavaFile", "click SaveGameData LoadFile");
        Assert.Equal(new[] { "Player One", "Player One" }, File.ReadAllLines(path));
        Assert.True(Logged("Player One"));
        Run("click SaveGameData SavaFileTwo");
        // SavaFileTwo overwrites the whole file with its single text.
        Assert.Equal("This is text that goes into the text file", File.ReadAllText(path));
        Run("click SaveGameData SaveDataThree", "click SaveGameData SaveDataThree", "click SaveGameData LoadDataThree");
        Assert.True(Logged("Sample Player") && Logged("1000000"));
        string save = Path.Combine(Application.persistentDataPath, "MySaveGame.sav");
        Assert.True(File.Exists(save));
        // Deleting twice must not error, and loading the deleted save returns null.
        Run("click SaveGameData DeleteDataThree", "click SaveGameData DeleteDataThree");
        Assert.False(File.Exists(save));
        Assert.Null(SaveGameSystem.LoadGame("MySaveGame"));
        Assert.Empty(Host.Errors);
    }
}
