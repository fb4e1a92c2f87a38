/*
 * Builds the build's two scenes from code. Register stores the TruckProject flag and replaces
 * Host.Scenes with the menu and play builders; their list order gives the scene indices 0 and 1.
 * Each builder creates named objects, adds the game's components and sets the fields a scene file
 * would have set. Both builders share BuildUI and BuildMission, then add their own objects. Fill
 * gives every still-empty object or UI field an object of its own, so it runs after the explicit
 * assignments. Register must run before a scene is built, because BuildMission reads TruckProject
 * at that moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using EVP;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

//<summary>
//The engine's loading of the build's two scenes: index 0 the main menu, index 1 "Play(RCC)".
//Each holds only the objects that the scripts look up or bind, with the game's components and
//the serialized values a scene would give them. Missing art is a blank placeholder.
//</summary>
public static class Scenes
{
    /// <summary>
    /// Number of player vehicles. Prices, VehicleShop and IAPActiveNum each hold seven entries to
    /// match.
    /// </summary>
    public const int VehicleCount = 7;
    /// <summary>
    /// Number of levels. The level buttons, numbers, locks, stops, spawn points and mission levels
    /// are sized by it, while the four level panels are a fixed count.
    /// </summary>
    public const int LevelCount = 4;
    /// <summary>
    /// Coins a new game starts with, given to both MissionManager and HomeManager.
    /// </summary>
    public const float StartCoins = 2000;
    /// <summary>
    /// Price of each vehicle by index; vehicle 0 costs nothing.
    /// </summary>
    public static readonly float[] Prices = { 0, 1500, 3000, 5000, 8000, 12000, 20000 };
    /// <summary>
    /// Read by BuildMission each time a scene is built.
    /// </summary>
    public static bool TruckProject = true;

    public static void Register(bool truckProject)
    {
        TruckProject = truckProject;
        // Cleared so that calling Register again does not add the scenes twice.
        Host.Scenes.Clear();
        // Added first, so the main menu is scene 0 and "Play(RCC)" is scene 1.
        Host.Scenes.Add(("MainMenu", BuildMenu));
        Host.Scenes.Add(("Play(RCC)", BuildPlay));
    }

    //------------------------------------------------------------------------------ placeholders
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        // The tag is set at creation: "Untagged" unless the caller passes another.
        GameObject go = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the scene root.
        go.transform.SetParent(parent?.transform);
        // Set after parenting. An inactive object still exists and can still be found and filled.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the component; its gameObject carries the given name.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();
    /// <summary>
    /// Names get a zero-based index, so Objs("Panel", 3, …) makes Panel0, Panel1 and Panel2.
    /// </summary>
    static GameObject[] Objs(string name, int count, GameObject parent, bool active = true) => Enumerable.Range(0, count).Select(i => Obj(name + i, parent, active)).ToArray();
    /// <summary>
    /// A one-element array holding a new DOTweenAnimation object.
    /// </summary>
    static DOTweenAnimation[] Tween(string name, GameObject parent, bool active = true) => new[] { Add<DOTweenAnimation>(name, parent, active) };
    /// <summary>
    /// Creates nameOn and nameOff children; Number stays 0.
    /// </summary>
    static ToggleOption Toggle(string name, GameObject parent) => new ToggleOption { First = Obj(name + "On", parent), Second = Obj(name + "Off", parent) };

    static GameObject At(GameObject go, float x, float y, float z)
    {
        // Sets the world position and returns the same object, so calls can nest around Obj.
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Hands the built object to Host.MakePrefab and returns what it gives back.
    /// </summary>
    static GameObject Prefab(GameObject go) => Host.MakePrefab(go);

    // Gives each scene reference still unset (an object or a widget) an object of its own,
    // named after the field.
    static void Fill(Component c, GameObject parent, string prefix = "")
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = f.FieldType;
            // Fields set earlier are kept, so a builder assigns anything that needs particular
            // values before calling Fill.
            if (f.GetValue(c) != null)
            {
                continue;
            }
            if (type == typeof(GameObject))
            {
                // A GameObject field gets a child of parent named prefix plus the field name.
                f.SetValue(c, Obj(prefix + f.Name, parent));
            }
            else if (type.Namespace == "UnityEngine.UI" || type == typeof(DOTweenAnimation))
            {
                f.SetValue(c, Obj(prefix + f.Name, parent).AddComponent(type));
            }
        }
    }

    //------------------------------------------------------------------------------ both scenes
    static UIManager BuildUI(bool play)
    {
        GameObject canvas = Obj("Canvas");
        UIManager ui = Add<UIManager>("UIManager");
        // The same UIManager setup serves both scenes; only ActiveScene tells them apart.
        ui.ActiveScene = play ? UIManager.Scene.Play : UIManager.Scene.Menu;
        // Twenty-three inactive panels, Panel0 to Panel22, under the canvas. The page tweens below
        // are placed under specific indices.
        GameObject[] p = ui.PanelList = Objs("Panel", 23, canvas, false);
        // Panel 0 is the start panel and panel 5 the in-game panel, which also holds the gear
        // toggle, the dashboard and the free-mode button.
        ui.StartPanel = 0;
        ui.GamePanel = 5;
        ui.HomePage = Tween("HomePage", p[0]);
        ui.ModePage = Tween("ModePage", p[2]);
        ui.LevelPage = Tween("LevelPage", p[3]);
        ui.Loading = Tween("LoadingPage", p[4]);
        ui.PlayPage = Tween("PlayPage", p[5]);
        ui.PauseOption = Tween("PauseOption", p[6]);
        ui.CompletePage = Tween("CompletePage", p[7]);
        ui.GameInfo = Tween("GameInfo", p[8]);
        ui.GameOption = Tween("GameOptionPage", p[9]);
        ui.GaragePage = Tween("GaragePage", p[11]);
        ui.CrashPage = Tween("CrashPage", p[12]);
        ui.TimeOutPage = Tween("TimeOutPage", p[13]);
        ui.PassangerPage1 = Tween("PassangerPage1", p[15]);
        ui.PassangerPage2 = Tween("PassangerPage2", p[17]);
        ui.PassangerPage3 = Tween("PassangerPage3", p[18]);
        ui.PassangerPage4 = Tween("PassangerPage4", p[19]);
        ui.PassangerPage5 = Tween("PassangerPage5", p[20]);
        ui.StorePage = Tween("StorePage", p[21]);
        // The exit and more-options pages sit on the canvas itself, inactive and outside the panel
        // list.
        ui.ExitPage = Tween("ExitPage", canvas, false);
        ui.MoreOption = Tween("MoreOption", canvas, false);
        // Four inactive level panels under panel 3, each with its own tween.
        ui.LevelPanel = Objs("LevelPanel", 4, p[3], false);
        ui.LevelPanel1 = Tween("LevelPanel1Tween", ui.LevelPanel[0]);
        ui.LevelPanel2 = Tween("LevelPanel2Tween", ui.LevelPanel[1]);
        ui.LevelPanel3 = Tween("LevelPanel3Tween", ui.LevelPanel[2]);
        ui.LevelPanel4 = Tween("LevelPanel4Tween", ui.LevelPanel[3]);
        ui.PassangerBoard = Objs("PassangerBoard", 2, canvas);
        // Five control choices, plus the music and sound toggles, go on options panel 9; Sound1
        // sits on pause panel 6.
        ui.ControlSelect = Enumerable.Range(0, 5).Select(i => Toggle("Control" + i, p[9])).ToArray();
        ui.Music = Toggle("Music", p[9]);
        ui.Sound = Toggle("Sound", p[9]);
        ui.Sound1 = Toggle("Sound1", p[6]);
        // All level buttons, numbers and locks go under the first level panel, one of each per
        // level.
        ui.LevelButton = Enumerable.Range(0, LevelCount).Select(i => Add<Button>("LevelButton" + i, ui.LevelPanel[0])).ToArray();
        ui.LevelNumber = Objs("LevelNumber", LevelCount, ui.LevelPanel[0]);
        ui.LevelLock = Objs("LevelLock", LevelCount, ui.LevelPanel[0]);
        // Seven entries, one per vehicle.
        ui.IAPActiveNum = new[] { 0, 0, 0, 1, 1, 1, 2 };
        ui.IAPButton = Objs("IAPButton", 2, p[11]);
        // Seventeen purchase buttons on the canvas, each given an Image next to its Button.
        ui.IAPButtonsObject = Enumerable.Range(0, 17).Select(i => Add<Button>("IAPButtonsObject" + i, canvas).gameObject).ToArray();
        foreach (GameObject b in ui.IAPButtonsObject)
        {
            b.AddComponent<Image>();
        }
        // One currency text on the home panel and one on the garage panel.
        ui.CurrencyText = new[] { Add<Text>("CurrencyText0", p[0]), Add<Text>("CurrencyText1", p[11]) };
        // Coin amounts of the three free-coin offers.
        ui.Coin1 = 500;
        ui.Coin2 = 1000;
        ui.Coin3 = 1500;
        ui.url1 = "https://example.com/free-coins/1";
        ui.url2 = "https://example.com/free-coins/2";
        ui.url3 = "https://example.com/free-coins/3";
        // Creates every public object, widget and tween field not set above, including the prompts
        // below.
        Fill(ui, canvas);
        // These prompts exist only after Fill, so they are hidden here rather than created
        // inactive. Running this before Fill would meet null fields.
        foreach (GameObject prompt in new[] { ui.UnlockVehiclePrompt, ui.UnlockGamePrompt, ui.UnlockLevelPrompt, ui.NoAdPrompt, ui.IAPSuccess,
            ui.SpacialOffer, ui.EarnPrompt, ui.EmptyCash, ui.FreeCashPrompt, ui.FreeCoinPrompt })
        {
            prompt.SetActive(false);
        }
        // Created as a root object of its own; no field refers to it.
        Add<UnityAdsExample>("UnityAdsExample");
        return ui;
    }

    // A player vehicle: body, door, passenger path and seats, trailer with its loads and wheel
    // sets, steering wheel.
    static GameObject Vehicle(int i, Transform lastPosition, GameObject passenger)
    {
        string n = "Vehicle" + i;
        // Tagged Player at the scene root.
        GameObject v = Obj(n, null, true, "Player");
        v.AddComponent<Rigidbody>();
        // Solid hull collider; the body below is a trigger.
        BoxCollider hull = v.AddComponent<BoxCollider>();
        v.AddComponent<RCCCarController>();
        BoxCollider body = Add<BoxCollider>(n + "Body", v);
        // MissionMarker reacts to colliders tagged mainTruck, so pickups and drops fire on this
        // body trigger.
        body.tag = "mainTruck";
        body.isTrigger = true;

        ManagerOnTruck truck = v.AddComponent<ManagerOnTruck>();
        truck.LastPosition = lastPosition;
        // Health and comfort are both on, each starting at its maximum of 100.
        truck.HealthOn = truck.ComfortOn = true;
        truck.MaxHP = truck.healthPoint = 100;
        truck.MaxComfort = truck.ComfortBar = 100;
        // Door positions in world space: closed at z 2 and open at z 3.5. The door itself starts
        // at the closed spot.
        truck.DoorClose = At(Obj(n + "DoorClose", v), 1.5f, 0, 2);
        truck.DoorOpen = At(Obj(n + "DoorOpen", v), 1.5f, 0, 3.5f);
        truck.Door = At(Obj(n + "Door", v), 1.5f, 0, 2);
        truck.DoorSpeed = 1.5f;
        // Inactive passenger path: entering passengers go from the entry trigger to the seats
        // trigger.
        truck.Follow = Obj(n + "Follow", v, false);
        TriggerNext entry = Add<TriggerNext>(n + "Entry", truck.Follow);
        TriggerNext seats = Add<TriggerNext>(n + "Seats", v);
        entry.Next = seats.gameObject;
        seats.Sit = true;
        // The count matches the four seat objects created next.
        seats.count = 4;
        seats.SittingPosition = Objs(n + "Seat", 4, seats.gameObject).ToList();
        // Inactive drop path, with its exit object as a child.
        truck.FollowDrop = Obj(n + "FollowDrop", v, false);
        Obj(n + "Exit", truck.FollowDrop);
        truck.PassangerView = Obj(n + "PassangerView", v, false);
        truck.PassangerCount = 4;
        // The same passenger prefab fills all four slots.
        truck.PassangerObj = Enumerable.Repeat(passenger, 4).ToArray();
        // Four stop points beside the vehicle, at x 6 and z 0, 1.5, 3 and 4.5.
        truck.SpawnPoint = Enumerable.Range(0, 4).Select(k => At(Obj(n + "Stop" + k, v), 6, 0, k * 1.5f)).ToArray();
        truck.Horn = Add<AudioSource>(n + "Horn", v);
        truck.KillSound = Add<AudioSource>(n + "KillSound", v);
        truck.SteerDraw = true;
        // An empty texture named SteeringWheel; Show prints the texture names of drawn GUI
        // entries.
        truck.steeringWheelTexture = new Texture2D { name = "SteeringWheel" };
        truck.steeringWheelGuiScale = 256;
        truck.steeringWheelMaximumsteerAngle = 450;
        truck.steeringWheelResetPosspeed = 300;
        // Both colliders of the vehicle: hull and body.
        truck.m_colliders = new Collider[] { hull, body };
        // Vehicle object and body object share layer 8.
        v.layer = body.gameObject.layer = 8; // the vehicles' layer
        // Two zeroed entries, as many as m_colliders.
        truck.m_colLayers = new int[2];

        TrailerManager trailer = v.AddComponent<TrailerManager>();
        trailer.TruckManager = truck;
        trailer.ActiveTrailer = true;
        // The trailer starts inactive and carries an RCCTruckTrailer.
        trailer.Trailer = Obj(n + "Trailer", v, false);
        trailer.Trailer.AddComponent<RCCTruckTrailer>();
        // Three inactive loads on the trailer.
        trailer.PlayerLoader = Objs(n + "Load", 3, trailer.Trailer, false);
        // Three entries each, as many as the loads.
        trailer.TrailerCount = new[] { 0, 1, 1 };
        trailer.TrailerWheelActive = new[] { 0, 1, 2 };
        // Wheel set A starts active; sets B and C start inactive.
        trailer.wheelsActive1 = Objs(n + "WheelSetA", 2, trailer.Trailer);
        trailer.wheelsActive2 = Objs(n + "WheelSetB", 2, trailer.Trailer, false);
        trailer.wheelsActive3 = Objs(n + "WheelSetC", 2, trailer.Trailer, false);
        trailer.Com1 = Obj(n + "Com1", trailer.Trailer);
        trailer.Com2 = Obj(n + "Com2", trailer.Trailer);
        return v;
    }

    static GameObject Passenger()
    {
        GameObject p = Obj("Passenger");
        // Trigger collider on the passenger template.
        p.AddComponent<BoxCollider>().isTrigger = true;
        p.AddComponent<Animator>();
        p.AddComponent<SinglePlayer>().ControllerName = "Clip";
        SObjController walk = p.AddComponent<SObjController>();
        walk.speed = 2;
        walk.disArea = 0.5f;
        // Returns Host.MakePrefab's result, which every vehicle uses as its passenger.
        return Prefab(p);
    }

    static MissionManager BuildMission(UIManager ui, bool play)
    {
        MissionManager mm = Add<MissionManager>("MissionManager");
        // Copied from the static flag at build time, so the value given to Register applies to
        // scenes built after it.
        mm.TruckProject = TruckProject;
        mm.GameCurrency = StartCoins;
        mm.VehiclePrise = Prices;
        // Seven entries: vehicles 3 to 5 get a store price here, and the others 0.
        mm.VehicleShop = new[] { 0, 0, 0, 1.99f, 2.99f, 3.99f, 0 };
        // One transform shared by every vehicle's ManagerOnTruck.
        mm.LastPosition = Obj("LastPosition").transform;
        GameObject passenger = Passenger();
        // Seven vehicles built in index order, sharing LastPosition and the passenger prefab.
        List<GameObject> vehicles = Enumerable.Range(0, VehicleCount).Select(i => Vehicle(i, mm.LastPosition, passenger)).ToList();
        mm.VManager = Add<VehicleManager>("VehicleManager");
        mm.VManager.vehicles = vehicles;
        // Parallel to vehicles: entry i is vehicle i's car controller.
        mm.VManager.VehicleRef = vehicles.Select(v => v.GetComponent<RCCCarController>()).ToList();
        // GarageVehicle and VManager.vehicles refer to the same list.
        mm.GarageVehicle = vehicles;
        mm.SceneObject = vehicles.ToArray();
        // Seven root objects, TrailerRotation0 to TrailerRotation6.
        mm.RotateRotate = Objs("TrailerRotation", VehicleCount, null);
        mm.GTime = Add<GameTimer>("GameTimer");
        mm.RTCount = Add<RewardTimeCount>("RewardTimeCount");
        mm.RTCount.SpacialPrompt = Obj("SpacialPrompt");
        mm.SPlayer = Add<SinglePlayer>("GarageDriver");
        mm.SPlayer.gameObject.AddComponent<Animator>();
        mm.SPlayer.ControllerName = "Clip";
        mm.GarageCamera1 = Add<Camera>("GarageCamera");
        mm.GarageCameraV2 = Add<Camera>("GarageCameraV2");
        mm.CameraObject = Obj("GarageCameraObject");
        mm.SpawView = Obj("SpawView").transform;
        // One garage view per vehicle.
        mm.GarageView = Objs("GarageView", VehicleCount, null);
        mm.StartViewNum = 10;
        // Gear toggle on in-game panel 5.
        mm.CGear = Toggle("Gear", ui.PanelList[5]);
        mm.BGSound = Add<AudioSource>("BGSound");
        mm.ADDTime = 1;
        mm.UIButtons = Add<RCCDashboardButtons>("Dashboard", ui.PanelList[5]);
        // Every public field of RCCDashboardButtons gets a child named after it that carries an
        // RCCUIController, stored as that child's GameObject.
        foreach (FieldInfo f in typeof(RCCDashboardButtons).GetFields())
        {
            f.SetValue(mm.UIButtons, Add<RCCUIController>(f.Name, mm.UIButtons.gameObject).gameObject);
        }
        // One mission type with LevelCount levels. Level i = 2 gives Timers 240, TrailerNum 2,
        // Distance "3.5 KM", ExpPoints 300, CashPoints 1500, a pickup at (200, 0, 200) and a drop
        // at (200, 0, 600). The menu leaves both points null.
        mm.GMissionLevels = new[] { new MissionType { MissionIndex = Enumerable.Range(0, LevelCount).Select(i => new MissionLevel
        {
            Timers = 120 + 60 * i,
            TrailerNum = i % 3,
            Distance = (1.5f + i) + " KM",
            ExpPoints = 100 * (i + 1),
            CashPoints = 500 * (i + 1),
            Passenger = "4",
            DropPoint = play ? At(Obj("DropPoint" + i), 100 * i, 0, 600) : null,
            PickUpPoint = play ? At(Obj("PickUpPoint" + i), 100 * i, 0, 200) : null,
        }).ToArray() } };
        return mm;
    }

    //------------------------------------------------------------------------------ main menu
    static void BuildMenu()
    {
        UIManager ui = BuildUI(false);
        // The menu's stop objects are inactive and carry no marker.
        BuildMission(ui, false).StopPassanger = Objs("StopPassanger", LevelCount, null, false);
        Add<Purchaser>("Purchaser");

        SpleshPrompt splash = Add<SpleshPrompt>("SpleshPrompt");
        splash.splashScreen = Obj("SplashScreen");
        splash.timer = 3;

        GameObject home = Obj("HomeCanvas");
        HomeManager hm = Add<HomeManager>("HomeManager");
        // Seven inactive home panels. Panel 1 gets no tween, and both the home and mode pages sit
        // on panel 0.
        hm.CanvasPanel = Objs("HomePanel", 7, home, false);
        hm.GameCurrencyF = StartCoins;
        hm.HomePage = Tween("HomeHomePage", hm.CanvasPanel[0]);
        hm.GameInfo = Tween("HomeGameInfo", hm.CanvasPanel[2]);
        hm.GameOption = Tween("HomeGameOption", hm.CanvasPanel[3]);
        hm.Loading = Tween("HomeLoading", hm.CanvasPanel[4]);
        hm.StorePage = Tween("HomeStorePage", hm.CanvasPanel[5]);
        hm.ExitPage = Tween("HomeExitPage", hm.CanvasPanel[6]);
        hm.ModePage = Tween("HomeModePage", hm.CanvasPanel[0]);
        // The Home prefix keeps these object names apart from those made by BuildUI's Fill.
        Fill(hm, home, "Home");

        Add<GetPluginVersionScript>("PluginVersion");
        Add<Text>("PluginVersionText");
    }

    //------------------------------------------------------------------------------ play scene
    static void BuildPlay()
    {
        UIManager ui = BuildUI(true);
        MissionManager mm = BuildMission(ui, true);
        // Four inactive level roots.
        mm.Levels = Objs("Level", LevelCount, null, false).ToList();
        // Spawn point i is at x = 100 × i, the same x as that level's pickup and drop points.
        mm.SpawnPoint = Enumerable.Range(0, LevelCount).Select(i => At(Obj("SpawnPoint" + i), 100 * i, 0, 0)).ToArray();
        // Unlike in the menu, each stop here is a pickup trigger.
        mm.StopPassanger = Objs("StopPassanger", LevelCount, null, false);
        foreach (GameObject stop in mm.StopPassanger)
        {
            // The passengers waiting at a level's bus stop: the bus reaching them starts the mission.
            stop.AddComponent<MissionMarker>().PickUp = true;
            stop.AddComponent<BoxCollider>().isTrigger = true;
        }
        mm.FreeModeHideObject = new[] { Add<Button>("FreeModeButton", ui.PanelList[5]).gameObject, Obj("FreeModeObject") };
        // The pickup flag is set on the returned prefab. The drop prefab keeps PickUp false, so it
        // ends a mission that is active.
        mm.PickPrefeb = Prefab(Add<MissionMarker>("PickMarker").gameObject);
        mm.PickPrefeb.GetComponent<MissionMarker>().PickUp = true;
        mm.PickPrefeb.AddComponent<BoxCollider>().isTrigger = true;
        mm.DropPrefeb = Prefab(Add<MissionMarker>("DropMarker").gameObject);
        mm.DropPrefeb.AddComponent<BoxCollider>().isTrigger = true;
        RCCCamManager1 cameras = Add<RCCCamManager1>("RCCCamManager");
        cameras.carCamera = Add<RCCCarCamera1>("RCCCarCamera");
        Add<Purchaser>("Purchaser");

        // Bus-stop drop trigger with four seats; count matches them.
        TriggerNext stopDrop = Add<TriggerNext>("BusStopDrop");
        stopDrop.StopDrop = true;
        stopDrop.count = 4;
        stopDrop.SittingPosition = Objs("DropSeat", 4, stopDrop.gameObject).ToList();
        // Box-collider objects tagged Respawn, civilian and labour; the civilian and labour ones
        // are triggers.
        Obj("Checkpoint", null, true, "Respawn").AddComponent<BoxCollider>();
        Obj("Civilian", null, true, "civilian").AddComponent<BoxCollider>().isTrigger = true;
        Obj("Labour", null, true, "labour").AddComponent<BoxCollider>().isTrigger = true;

        // World objects come last, after the UI and mission setup.
        BuildWorld();
    }

    // AI traffic, zones, doors, waypoints and the tools of the play scene.
    static void BuildWorld()
    {
        // Three waypoints carrying TriggerNext, at (0, 0, 100), (5, 0, 150) and (10, 0, 200).
        List<Transform> waypoints = Enumerable.Range(0, 3).Select(i => At(Add<TriggerNext>("Waypoint" + i).gameObject, 5 * i, 0, 100 + 50 * i).transform).ToList();
        WaypointsContainer path = Add<WaypointsContainer>("Waypoints");
        path.waypoints = waypoints;
        path.ForAnimation = true;

        GameManager traffic = Add<GameManager>("GameManager");
        traffic.maxDistance = 300;
        traffic.testCount = 5;
        traffic.Entities = new List<GameObject>();
        // Two AI cars: one at z 100 with speed 15 and one at z 1000 with speed 25.
        foreach ((string name, float z, float speed) in new[] { ("AICar0", 100f, 15f), ("AICar1", 1000f, 25f) })
        {
            GameObject car = At(Obj(name), 0, 0, z);
            car.AddComponent<Rigidbody>();
            car.AddComponent<BoxCollider>();
            EdysTargetAI ai = car.AddComponent<EdysTargetAI>();
            ai.m_vehicle = car.AddComponent<VehicleController>();
            ai.m_vehicle.maxSpeedForward = 30;
            ai.m_vehicle.speed = speed;
            ai.UtilityOn = true;
            ai.TriggerUse = true;
            // Both cars head for the last waypoint.
            ai.Target = waypoints[2].gameObject;
            ai.maxSpeed = 20;
            ai.brakeZoneLimit = 10;
            // Matches the tag of the BrakeZone trigger made below.
            ai.tagName = "BrakeZone";
            // Five turn sensors as children of each car; each TurnTrigger sets TriggerOn while a
            // collider is inside it.
            ai.RightTurn = Add<TurnTrigger>(name + "RightTurn", car);
            ai.LeftTurn = Add<TurnTrigger>(name + "LeftTurn", car);
            ai.BrakeMidTurn = Add<TurnTrigger>(name + "BrakeMidTurn", car);
            ai.RightINTurn = Add<TurnTrigger>(name + "RightINTurn", car);
            ai.LeftINTurn = Add<TurnTrigger>(name + "LeftINTurn", car);
            traffic.Entities.Add(car);
        }
        // The camera follows the first AI car.
        Add<VehicleCameraController>("VehicleCamera").target = traffic.Entities[0].transform;
        Obj("BrakeZone", null, true, "BrakeZone").AddComponent<BoxCollider>().isTrigger = true;
        for (int i = 0; i < 2; i++)
        {
            // Agents at x 0 and x 10 target waypoints 1 and 2.
            AIBehave agent = At(Obj("AIAgent" + i), 10 * i, 0, 0).AddComponent<AIBehave>();
            agent.Target = waypoints[i + 1];
        }

        // Three traffic cars grouped under one parent, which is given to the entry zone.
        GameObject traffiList = Obj("TrafficList");
        Objs("TrafficCar", 3, traffiList);
        LoadUnLoad entry = Add<LoadUnLoad>("EntryZone");
        entry.ActiveTrigger = LoadUnLoad.TriggerType.Enrty;
        entry.DestroyActive = entry.SpawnActive = entry.Load = true;
        entry.SpawnTime = 1;
        entry.GetList = traffiList;
        // Three inactive load objects, shared by the entry and exit zones through the same array.
        entry.LoadList = Objs("LoadObject", 3, null, false);
        LoadUnLoad exit = Add<LoadUnLoad>("ExitZone");
        exit.ActiveTrigger = LoadUnLoad.TriggerType.Exit;
        exit.DestroyActive = exit.UnLoad = true;
        exit.SpawnTime = 1;
        exit.LoadList = entry.LoadList;
        // Tagged Finish; its collider is not a trigger.
        Obj("FinishCar", null, true, "Finish").AddComponent<BoxCollider>();

        TriggerTag door = Add<TriggerTag>("GarageDoor");
        door.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        // Garage door trigger, whose target is a separate tween object.
        door.Target = Add<DOTweenAnimation>("GarageDoorTween");

        ShowClosestPoint closest = Add<ShowClosestPoint>("ClosestPoint");
        // A 2-unit cube collider, with the location point at (5, 0.5, 0).
        closest.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        closest.location = At(Obj("ClosestPointLocation"), 5, 0.5f, 0).transform;
        closest.DebugOn = true;
        AISharedMat shared = Add<AISharedMat>("SharedMatCar");
        shared.ThisMesh = shared.gameObject.AddComponent<MeshRenderer>();
        shared.ThisMat = new Material("AIShared");
        VisibleManager visible = Add<VisibleManager>("VisibleCar");
        visible.ThisMesh = visible.gameObject.AddComponent<MeshRenderer>();
        visible.DebugON = true;
        Add<Animator>("IkCharacter").gameObject.AddComponent<AnimatorIkCall>();
        SinglePlayer walker = Add<Animator>("Walker").gameObject.AddComponent<SinglePlayer>();
        walker.ControllerName = "Clip";

        GameObject prop = Obj("StaticProp");
        Objs("StaticPropPart", 2, prop);
        // The prop and its two parts become the prefab that StaticSpawner uses.
        Add<StaticObject>("StaticSpawner").StaticPref = Prefab(prop);
        PlaneCreater planes = Add<PlaneCreater>("MapPlaneCreator");
        planes.MapPlane = Prefab(Add<MeshRenderer>("MapPlane").gameObject);
        planes.ReferenceMat = new Material("MapMat");

        Add<FrameRateCounter>("FrameRateCounter");
        TargetFrameRate rate = Add<TargetFrameRate>("TargetFrameRate");
        // Frame-rate display on FrameText: target 60, half-second intervals, one decimal.
        rate.FrameText = Add<Text>("FrameText");
        rate.ActiveFPS = true;
        rate.FrameRate = 60;
        rate.frequency = 0.5f;
        rate.updateInterval = 0.5f;
        rate.nbDecimal = 1;
        SaveGameData save = Add<SaveGameData>("SaveGameData");
        // The save file lives under Application.persistentDataPath.
        save.filePath = Path.Combine(Application.persistentDataPath, "SaveData.txt");
        save.FileName = "Player One";
    }
}
