/*
 * Exercises the play scene after Game.Play has taken a level from the level select, mostly on the
 * truck project. Helpers read vehicle 0's ManagerOnTruck, object positions, the ComfortBar slider
 * and the last steering-wheel angle drawn through GUI. Hit, Pick and Drop send collision and
 * trigger messages, so the vehicle meets cars, markers and checkpoints without physics. The tests
 * cover mission start and completion, cash bonuses saved to PlayerPrefs, health costs and failure
 * panels, timers, pause and retry, bus passengers, trailers, gear, horn, door, the touch wheel and
 * raycasts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

// The play-scene jobs, reached from the level select as a player does.
public class PlayTests
{
    static MissionManager M => MissionManager.instance;
    static ManagerOnTruck Truck(int v = 0) => Get<ManagerOnTruck>("Vehicle" + v);
    static Vector3 Pos(string name) => Find(name).transform.position;
    /// <summary>
    /// Checks only vehicle 0's child parts, so tests that use V keep the default SelectBus of 0.
    /// </summary>
    static bool V(string part) => Active("Vehicle0" + part);
    static float Health => Get<Slider>("ComfortBar").value;
    /// <summary>
    /// Takes the last entry in GUI.drawn, so it reads the latest drawn wheel and throws if nothing
    /// was drawn.
    /// </summary>
    static float Wheel => GUI.drawn.Last().angle;
    /// <summary>
    /// Moves vehicle 0 away from every spawn point, so a later teleport back is visible.
    /// </summary>
    static void Move() => Find("Vehicle0").transform.position = new Vector3(9, 0, 9);
    static void Hit(string other) => Run("send Vehicle0 OnCollisionEnter " + other);
    const string MM = "click MissionManager ", Pick = "send PickMarker(Clone) OnTriggerEnter Vehicle0Body";
    const string Drop = "send DropMarker(Clone) OnTriggerEnter Vehicle0Body";

    /// <summary>
    /// Each touch step gets its own frame, so the wheel script sees one touch phase per frame.
    /// </summary>
    static void Touch(params string[] steps)
    {
        foreach (string step in steps)
        {
            Run("touch " + step, "frames 1");
        }
    }

    [Fact]
    public void LevelStartPlacesVehicleMarkersTrailerAndTimer()
    {
        // Level 0 places vehicle 0 and LastPosition on SpawnPoint0 and both markers on their
        // points. There is no trailer, and the mission waits for pickup.
        Start();
        Play(0);
        Assert.Equal("LEVEL 01", Text("LevelText"));
        Assert.True(Active("Panel5") && !Active("Panel4") && Active("Level0"));
        string[] at = { "Vehicle0", "LastPosition", "PickMarker(Clone)", "DropMarker(Clone)" };
        Assert.Equal(new[] { "SpawnPoint0", "SpawnPoint0", "PickUpPoint0", "DropPoint0" }.Select(Pos), at.Select(Pos));
        Assert.False(V("Trailer") || M.MissionActive);
        // NextLevel shows loading Panel4. After 70 frames level index 1 runs with load 1 on, the
        // mission and timer already started, and only the drop marker, since this level has no
        // pickup.
        Run(MM + "NextLevel");
        Assert.True(Active("Panel4"));
        Run("frames 70");
        Assert.Equal("LEVEL 02", Text("LevelText"));
        Assert.True(Active("Panel5") && V("Load1") && M.MissionActive && M.GTime.startTime);
        Assert.True(Active("Level1") && !Active("Level0"));
        Assert.Equal(new[] { "SpawnPoint1", "DropPoint1" }.Select(Pos), new[] { "Vehicle0", "DropMarker(Clone)" }.Select(Pos));
        Assert.Single(Host.SceneObjects(), g => g.name.EndsWith("Marker(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PickupAndDropCompleteWithRewardsAndUnlock()
    {
        Start();
        Play(0);
        // A drop before pickup ends nothing. After Pick and 60 frames, the mission is active with
        // the trailer shown.
        Run(Drop);
        Assert.False(Active("Panel7"));
        Run(Pick, "frames 60");
        Assert.True(M.MissionActive && V("Trailer"));
        Run(Drop);
        Assert.True(Active("Panel7"));
        string[] shown = { "Distance", "XPoint", "Cash", "healthBonusText", "TimeBonusText", "PassangersText", "TotalCash" };
        // Level 0 pays 500 cash, a 100 health bonus and a 25 time bonus, 625 in all, so Currency
        // goes from 2000 to 2625 and level 1 unlocks.
        Assert.Equal(new[] { "1.5 KM", "100", "500", "100", "25", "4", "625" }, shown.Select(Text));
        Assert.Equal(2625, PlayerPrefs.GetFloat("Currency"));
        Assert.True(PlayerPrefs.GetInt("Level1") == 1 && Get<Button>("LevelButton1").interactable);
        // With 2xReward set, level 1's total of 1125 shows as 1125 X 2 and is paid twice: 2625 +
        // 2250 = 4875.
        PlayerPrefs.SetInt("2xReward", 1);
        Run(MM + "NextLevel", "frames 70", Drop);
        Assert.Equal("1125 X 2", Text("TotalCash"));
        Assert.Equal(4875, PlayerPrefs.GetFloat("Currency"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SpeedClockAndCountdown()
    {
        Start();
        Play(1);
        // The speed shows as its absolute value with one decimal and a leading space, so -12.34
        // reads 12.3.
        M.VManager.VehicleRef[0].speed = -12.34f;
        Run("frames 180");
        Assert.Equal(" 12.3", Text("SpeedText"));
        Assert.Equal("00 : 04", Text("TimeCountDown"));
        // A fresh GameTimer does nothing until startCounter is set; counting down from 1 second
        // through 62 frames sets failed and clears startCounter.
        GameTimer timer = new GameObject("Countdown").AddComponent<GameTimer>();
        timer.ConvertSecondsToMinutes(61);
        timer.startCounter = true;
        Run("frames 62");
        Assert.Equal("00 : 60", timer.timerText);
        timer.ConvertSecondsToMinutes(1);
        Run("frames 62");
        Assert.True(timer.failed && !timer.startCounter);
    }

    [Fact]
    public void CollisionsCostHealthZeroFailsHitsStop()
    {
        Start();
        Play(1);
        // Two different cars are hit back to back. The slider drops 10 only once, to 90, while
        // ComfortBar loses 10 for each hit, down to 80.
        Hit("AICar0");
        Hit("AICar1");
        Assert.True(Health == 90 && Truck().ComfortBar == 80);
        // After 95 frames a FinishCar hit costs no health. A Checkpoint hit costs 10 and saves
        // vehicle 0's position as LastPosition.
        Run("frames 95");
        Hit("FinishCar");
        Assert.Equal(90, Health);
        Move();
        Hit("Checkpoint");
        Assert.Equal(80, Health);
        Assert.Equal(new Vector3(9, 0, 9), Pos("LastPosition"));
        // At 10 health the next hit ends at 0, which opens Panel16, freezes time and stops the
        // mission.
        Truck().healthPoint = 10;
        Run("frames 95");
        Hit("AICar0");
        Assert.True(Active("Panel16") && Time.timeScale == 0 && !M.MissionActive && Health == 0);
        // After continuing, entering a Civilian trigger fails into Panel21 and a Labour trigger
        // fails into Panel22, both with time frozen.
        Run(MM + "ContinueHealth", "send Vehicle0 OnTriggerEnter Civilian");
        Assert.True(Active("Panel21") && Time.timeScale == 0 && !M.MissionActive);
        Run(MM + "LastPointUpdate", "send Vehicle0 OnTriggerEnter Labour");
        Assert.True(Active("Panel22") && Time.timeScale == 0);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ContinueAndDoubleReward()
    {
        Start();
        Play(1);
        // With health already 0, a single hit fails the level.
        Truck().healthPoint = 0;
        Move();
        Hit("AICar0");
        // ContinueHealth restores a third of 100 health and resumes at timeScale 1. It returns the
        // vehicle to LastPosition, which is still SpawnPoint1 because Move passed no checkpoint.
        Run(MM + "ContinueHealth");
        Assert.Equal(100 / 3f, Health);
        Assert.True(Active("Panel5") && M.MissionActive && Time.timeScale == 1);
        Assert.Equal(Pos("SpawnPoint1"), Pos("Vehicle0"));
        float minutes = M.GTime.minutes;
        // ContinueTime adds one minute to the timer.
        Run(MM + "ContinueTime");
        Assert.Equal(minutes + 1, M.GTime.minutes);
        Move();
        Run(MM + "LastPointUpdate");
        Assert.Equal(Pos("SpawnPoint1"), Pos("Vehicle0"));
        // DoubleReward pays the shown total twice on top of the 2000 start and disables its in-app
        // button.
        Run(Drop, MM + "DoubleReward");
        float total = float.Parse(Text("TotalCash").Replace(" X 2", ""));
        Assert.Equal(2000 + 2 * total, PlayerPrefs.GetFloat("Currency"), 2);
        Assert.False(Get<Button>("IAPButtonsObject16").interactable);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PauseRetryLevelsAndRestart()
    {
        Start();
        Play(1);
        // PrevLevel from index 1 goes to LEVEL 01, and a second PrevLevel stays at index 0.
        Run(MM + "PrevLevel", "frames 70");
        Assert.True(Text("LevelText") == "LEVEL 01" && Active("Level0") && !Active("Level1"));
        Run(MM + "PrevLevel", "frames 70");
        Assert.True(M.LevelNum == 0 && Active("Panel5") && Active("Level0"));
        for (int level = 0; level < 2; level++)
        {
            // Two NextLevel calls from index 0 reach index 2.
            Run(MM + "NextLevel", "frames 70");
        }
        // Escape pauses, showing Panel6 with timeScale 0.
        Run("key Escape", "frames 1");
        Assert.True(Active("Panel6") && Time.timeScale == 0);
        Truck().healthPoint = 50;
        // Retry unpauses and reloads through Panel4. Going back to index 1 shows health reset to
        // 100 from the 50 set here.
        Run(MM + "Retry");
        Assert.True(Active("Panel4") && !Active("Panel6") && Time.timeScale == 1);
        Run("frames 70", MM + "PrevLevel", "frames 70");
        Assert.True(Text("LevelText") == "LEVEL 02" && Truck().healthPoint == 100);
        // Two Escape presses pause and then unpause again. Pressing T returns to MainMenu within
        // 20 frames.
        Run("key Escape", "frames 1", "key Escape", "frames 1");
        Assert.True(Active("Panel5") && !Active("Panel6") && Time.timeScale == 1);
        Run("key T", "frames 20");
        Assert.Equal("MainMenu", Host.ActiveScene.name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BusPassengersBoardAndCompleteAtTheStop()
    {
        // On the bus project, level 0 has passengers waiting at a stop instead of a load.
        Start(false);
        Play(0);
        Assert.True(Active("StopPassanger0"));
        // Reaching the stop opens Panel15, hides the waiting passengers, switches to the passenger
        // view and spawns four passengers, the fourth at Stop3. A second Pick spawns no more.
        Run(Pick);
        Assert.True(Active("Panel15") && !Active("StopPassanger0") && V("PassangerView"));
        Assert.Equal(Pos("Vehicle0Stop3"), Pos("Passenger(Clone)#4"));
        Run(Pick);
        Assert.Equal(4, Host.SceneObjects().Count(g => g.name == "Passenger(Clone)"));
        // PassangerBoardOn opens the door and Panel17. After it, passenger 1 is at x 5. The first
        // O press leaves it there, and the second lets it reach x 4.
        Run(MM + "PassangerBoardOn", "frames 30");
        Assert.True(Active("Panel17") && Truck().DoorOn);
        Assert.Equal(5, Pos("Passenger(Clone)#1").x, 3);
        Run("key O", "frames 30");
        Assert.Equal(5, Pos("Passenger(Clone)#1").x, 3);
        Run("key O", "frames 30");
        Assert.Equal(4, Pos("Passenger(Clone)#1").x, 3);
        // Each passenger passes the Entry trigger and then the Seats trigger, which puts passenger
        // k on seat k-1. With all four seated, Panel18 shows.
        for (int k = 1; k <= 4; k++)
        {
            Run("send Passenger(Clone)#" + k + " OnTriggerEnter Vehicle0Entry", "send Vehicle0Seats OnTriggerEnter Passenger(Clone)#" + k);
            Assert.Equal(Pos("Vehicle0Seat" + (k - 1)), Pos("Passenger(Clone)#" + k));
        }
        Assert.True(Active("Panel18"));
        // P sends passenger 2 back toward the Entry.
        Run("key P", "frames 1");
        Assert.Equal("Vehicle0Entry", Get<SObjController>("Passenger(Clone)#2").target.name);
        // Boarding again closes the door within 100 frames and returns to the driving panel.
        Run(MM + "PassangerBoardOn", "frames 100");
        Assert.True(Active("Panel5") && !V("PassangerView") && !Truck().DoorOn);
        Run(Drop);
        Assert.True(Active("Panel15") && !M.MissionActive);
        // At the drop stop, Panel20 opens with the door open after the first passenger leaves. The
        // level completes and unlocks level 1 after the second, and the door closes once the last
        // two have gone.
        Run(MM + "PassangerBoardOn", "send BusStopDrop OnTriggerEnter Passenger(Clone)#1");
        Assert.True(Active("Panel20") && Truck().DoorOn);
        Run("send BusStopDrop OnTriggerEnter Passenger(Clone)#2");
        Assert.True(Active("Panel7") && PlayerPrefs.GetInt("Level1") == 1);
        Run("send BusStopDrop OnTriggerEnter Passenger(Clone)#3", "send BusStopDrop OnTriggerEnter Passenger(Clone)#4");
        Assert.False(Truck().DoorOn);
        // On level index 1, the stop trigger itself starts the mission.
        Run(MM + "NextLevel", "frames 70", "send StopPassanger1 OnTriggerEnter Vehicle0Body");
        Assert.True(Active("Panel15") && M.MissionActive && !Active("StopPassanger1"));
        // A passenger touching an object named Follow becomes its child.
        new GameObject("Follow").AddComponent<BoxCollider>();
        Run("send Passenger(Clone)#1 OnTriggerEnter Follow");
        Assert.Equal("Follow", Find("Passenger(Clone)#1").transform.parent.name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TrailerSetToggleAndRestore()
    {
        Start();
        // Free mode starts with load 0 and wheel set A.
        Run(MM + "FreeMode", "frames 120");
        Assert.True(V("Load0") && V("WheelSetA0"));
        // TrailerOff detaches the trailer. FreeModeCall then shows load 2 with wheel set C, yet
        // leaves TailerActive false.
        Run(MM + "SetTruckTrailer 2", "click Vehicle0 TrailerOff");
        Assert.False(V("Trailer") || Truck().TailerActive);
        Run(MM + "FreeModeCall");
        Assert.True(V("Load2") && V("WheelSetC1") && !Truck().TailerActive);
        // SetTruckTrailer1 1 toggles: the first call hides the trailer, and the second shows load
        // 1 with the trailer active.
        Run(MM + "SetTruckTrailer1 1");
        Assert.False(V("Trailer"));
        Run(MM + "SetTruckTrailer1 1");
        Assert.True(V("Load1") && !V("Load2") && Truck().TailerActive);
        // Two SetTruckTrailer calls without an argument end on load 0.
        Run(MM + "SetTruckTrailer", MM + "SetTruckTrailer");
        Assert.True(V("Load0") && !V("Load1"));
        // TrailerOn after TrailerOff reattaches the trailer.
        Run("click Vehicle0 TrailerOff", "click Vehicle0 TrailerOn");
        Assert.True(V("Trailer") && Truck().TailerActive);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GearHornAndDoor()
    {
        Start();
        Play(1);
        // SetGear swaps the GearOn and GearOff objects.
        Assert.True(Active("GearOn") && !Active("GearOff"));
        Run(MM + "SetGear");
        Assert.True(Active("GearOff") && !Active("GearOn"));
        // The horn stays silent while sound is off, so two PlayHorn calls play it only once.
        Run(MM + "SoundTurn false", MM + "PlayHorn", MM + "SoundTurn true", MM + "PlayHorn");
        Assert.Equal(1, Get<AudioSource>("Vehicle0Horn").playCount);
        // A call moves the door over several frames. A second call partway sends it back, from z
        // 2.75 to 2.5 in 10 frames, and a third carries it to Vehicle0DoorOpen.
        Run("click Vehicle0 DoorActiveCall", "frames 30");
        Assert.Equal(2.75f, Pos("Vehicle0Door").z, 3);
        Run("click Vehicle0 DoorActiveCall", "frames 10");
        Assert.Equal(2.5f, Pos("Vehicle0Door").z, 3);
        Run("click Vehicle0 DoorActiveCall", "frames 60");
        Assert.Equal(Pos("Vehicle0DoorOpen"), Pos("Vehicle0Door"));
    }

    [Fact]
    public void WheelTurnsRecentresAndIsDrawnWithSteer()
    {
        Start();
        Play(1);
        // A touch on the right side of the screen does not move the wheel.
        Touch("1500 500 Began", "1700 500 Moved");
        Assert.Equal(0, Wheel);
        // Dragging around the wheel from 355,700 to 700,356 turns it 90 degrees. Once released, it
        // recentres at 5 degrees a frame, from 90 to 40 in 10 frames, and reaches 0 within 10
        // more.
        Touch("355 700 Began", "700 356 Moved", "700 356 Ended");
        Assert.Equal(90, Wheel, 0);
        Run("frames 10");
        Assert.Equal(40, Wheel, 0);
        Run("frames 10");
        Assert.Equal(0, Wheel);
        // Control 1 stops the wheel from being drawn at all.
        Run("click UIManager SetControls 1", "frames 1");
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void RaycastsRestoreOwnLayers()
    {
        Start();
        Play(1);
        // Distinct layers on the vehicle and its body show that the casts put both back
        // afterwards. With nothing hit, RaycastOthers returns the end point and
        // SphereRaycastOthers returns the 25 maximum distance.
        Find("Vehicle0").layer = 8;
        Find("Vehicle0Body").layer = 9;
        Assert.Equal(new Vector3(0, 0, 30), Truck().RaycastOthers(Vector3.zero, new Vector3(0, 0, 30)));
        Assert.Equal(25, Truck().SphereRaycastOthers(Vector3.zero, Vector3.forward, 1, 25));
        Assert.True(Find("Vehicle0").layer == 8 && Find("Vehicle0Body").layer == 9);
    }

    [Theory]
    [InlineData(0, 80, 10, "80", "25")]
    [InlineData(2, 100, 100, "100", "10")]
    [InlineData(3, 80, 63, "160", "35")]
    [InlineData(4, 100, 126, "200", "20")]
    [InlineData(5, 80, 150, "240", "15")]
    [InlineData(5, 100, 181, "300", "0")]
    [InlineData(6, 80, 10, "80", "0")]
    [InlineData(1, 100, 0, "100", "0")]
    public void HealthAndTimeBonusesByVehicleTier(int vehicle, float health, float taken, string healthBonus, string timeBonus)
    {
        // Total cash for level index 1 is 1000 plus both bonuses. The health bonus scales by tier:
        // 80 health gives 80 on vehicles 0 and 6, 160 on vehicle 3 and 240 on vehicle 5. The time
        // bonus depends on time taken and tier; vehicle 5 gets 15 at 150 seconds and 0 at 181.
        // Vehicle 3 at 80 health and 63 seconds totals 1000 + 160 + 35 = 1195.
        Start();
        PlayerPrefs.SetInt("SelectBus", vehicle);
        Play(1);
        Truck(vehicle).healthPoint = health;
        M.GTime._thetimetaken = taken;
        Run("send DropMarker(Clone) OnTriggerEnter Vehicle" + vehicle + "Body");
        Assert.Equal(new[] { healthBonus, timeBonus }, new[] { Text("healthBonusText"), Text("TimeBonusText") });
        Assert.Equal(1000 + float.Parse(healthBonus) + float.Parse(timeBonus), float.Parse(Text("TotalCash")));
    }

    [Fact]
    public void HealthCostsOnlyInMissionOncePerWindow()
    {
        Start();
        Play(0);
        // Before pickup a hit costs nothing. After pickup, the first hit costs 10. A hit 85 frames
        // later costs no health but still takes 10 comfort, while one 6 frames after that costs
        // both, leaving 80 health and 70 comfort.
        Hit("AICar0");
        Assert.True(Truck().healthPoint == 100 && Truck().ComfortBar == 100);
        Run(Pick);
        Hit("AICar0");
        Run("frames 85");
        Hit("AICar0");
        Assert.Equal(90, Truck().healthPoint);
        Run("frames 6");
        Hit("AICar0");
        Assert.Equal(80, Truck().healthPoint);
        Assert.Equal(70, Truck().ComfortBar);
    }

    [Theory]
    [InlineData(700, 357, 355, 450)]
    [InlineData(10, 354, 357, -450)]
    public void WheelClampsAndRecentresStepByStep(int side, int bottom, int top, float wheel)
    {
        // Each turn array circles the wheel's centre once, so two of them go past 450 degrees, but
        // the angle clamps at 450, or -450 the other way. Releasing holds the angle. It then
        // recentres at 5 degrees a frame, from 450 to 400 in 10 frames, and reaches 0 after 80
        // more.
        Start();
        Play(1);
        string[] turn = { side + " 356 Moved", bottom + " 10 Moved", (710 - side) + " 356 Moved", top + " 700 Moved" };
        Touch(top + " 700 Began");
        Touch(turn);
        Touch(turn);
        Assert.Equal(wheel, Wheel);
        Touch(bottom + " 10 Ended");
        Assert.Equal(wheel, Wheel);
        Run("frames 10");
        Assert.Equal(wheel * 400 / 450, Wheel, 3);
        Run("frames 80");
        Assert.Equal(0, Wheel);
    }

    [Theory]
    [InlineData(0, "WheelSetA", "Com1")]
    [InlineData(1, "WheelSetB", "Com2")]
    [InlineData(2, "WheelSetC", "Com2")]
    public void TrailerShowsLoadWheelsAndCentreOfMass(int trailer, string wheels, string com)
    {
        // The trailer index picks one wheel set and one load. Trailer 0 shows set A with centre of
        // mass Com1, while trailers 1 and 2 show sets B and C with Com2.
        Start();
        Play(3);
        Run(MM + "SetTruckTrailer " + trailer);
        string[] sets = { "WheelSetA", "WheelSetB", "WheelSetC" };
        Assert.All(sets, w => Assert.Equal(w == wheels, V(w + "0") && V(w + "1")));
        Assert.All(Enumerable.Range(0, 3), i => Assert.Equal(i == trailer, V("Load" + i)));
        Assert.Equal("Vehicle0" + com, Get<RCCTruckTrailer>("Vehicle0Trailer").centerOfMass.name);
    }
}
