/*
 * Runs the game flow for both the garage menu scene and the gameplay scene named "Play(RCC)",
 * choosing its behaviour by checking the active scene name at each step. Vehicle choice, currency,
 * level unlocks, purchase flags and sound preferences are kept in PlayerPrefs and read back when a
 * scene starts. Awake publishes the component through the static instance, and Start calls
 * GameStart. GameStart applies the purchase flags, restores the saved vehicle and currency, and
 * then either resumes the saved level or sets up the garage view. A level then runs through
 * SelectLevel, LoadingON or freeCoinWatch, SelectLevelCall and SelectaLevel, which places the
 * vehicle and schedules FreezeBus and FreezeLoad through Invoke; MissionStart, MissionEnd and
 * LevelCompleteData then time the run and pay the rewards. The private field truck is a scratch
 * PlayerPrefs key that both the vehicle methods and the level methods overwrite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class MissionManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the component that woke most recently. Other scripts use this field, and so
    /// do PassangerBoardOn and PickCamDeley in this class.
    /// </summary>
    public static MissionManager instance;

    /// <summary>
    /// VManager.m_currentVehicleIdx is the selected vehicle. It indexes GarageVehicle,
    /// VehiclePrise, VehicleShop, RotateRotate, SceneObject, GarageView and VManager.VehicleRef
    /// throughout this class.
    /// </summary>
    [Header("Managers")]
    public VehicleManager VManager;
    public GameTimer GTime;
    public Purchaser IAPPurchase;
    public RewardTimeCount RTCount;
    public RCCDashboardButtons UIButtons;
    public SinglePlayer SPlayer;

    /// <summary>
    /// PlayerRefrence assigns PlayerIns. It fetches the three components below only in the play
    /// scene, so elsewhere they keep their Inspector values.
    /// </summary>
    [Header("Player")]
    public GameObject PlayerIns;
    public Rigidbody PlayerInsRB;
    public TrailerManager Tmanager;
    public ManagerOnTruck TruckManger;
    /// <summary>
    /// Checkpoint transform. SelectaLevel and the restart path set it, and ContinueHealth and
    /// LastPointUpdate move the vehicle back to it.
    /// </summary>
    public Transform LastPosition;

    [Header("Garage")]
    public List<GameObject> GarageVehicle;
    public GameObject[] SceneObject;
    public GameObject[] RotateRotate;
    /// <summary>
    /// Price in game currency for each vehicle index. BuyByCash subtracts it, and SelectBus shows
    /// it in two price labels.
    /// </summary>
    public float[] VehiclePrise;
    /// <summary>
    /// Store price for each vehicle index, shown with a "$ " prefix by SelectBus.
    /// </summary>
    public float[] VehicleShop;

    [Header("Garage Camera")]
    public bool CameraUse;
    /// <summary>
    /// CameraTarget compares its argument with this value. A match turns on GarageCamera1 at the
    /// SpawView pose; any other value turns on GarageCameraV2.
    /// </summary>
    public int StartViewNum;
    public Camera GarageCamera1;
    public Camera GarageCameraV2;
    public GameObject CameraObject;
    public Transform SpawView;
    public GameObject[] GarageView;

    [Header("Levels")]
    public int LevelNum;
    /// <summary>
    /// Selects the GMissionLevels entry whose MissionIndex supplies timers, trailers and rewards.
    /// DDropObject reads entry 0 whatever this holds.
    /// </summary>
    public int LevelType;
    public MissionType[] GMissionLevels;
    public List<GameObject> Levels;
    public GameObject[] SpawnPoint;
    public GameObject[] StopPassanger;
    public GameObject[] FreeModeHideObject;
    /// <summary>
    /// True selects the trailer flow, where the mission starts right after spawning and MissionEnd
    /// goes straight to LevelCompleteData. False selects the passenger flow, with door and pick
    /// panels and passenger stops.
    /// </summary>
    public bool TruckProject;

    [Header("Mission Markers")]
    public GameObject DropPrefeb;
    public GameObject PickPrefeb;

    [Header("Mission State")]
    public bool StartGame;
    /// <summary>
    /// While true, GameUpdate copies the timer text to the countdown label every frame.
    /// </summary>
    public bool MissionActive;
    /// <summary>
    /// True while GamePause has stopped time. SetGameMode reads it to choose between the Pause
    /// panel and the GamePanel.
    /// </summary>
    public bool TimeMode;
    /// <summary>
    /// ContinueTime adds this to GTime.minutes when the player continues after a timeout.
    /// </summary>
    public float ADDTime;

    [Header("Currency")]
    public float GameCurrency;

    [Header("Gear")]
    public ToggleOption CGear;

    [Header("Music And Sound")]
    public bool Music;
    public bool Sound;
    public AudioSource BGSound;

    [Header("Loading")]
    public bool LoadWaitKey;

    [Header("Debug")]
    public bool DebugOn;

    /// <summary>
    /// Scratch PlayerPrefs key holding "BusN" in the vehicle methods and "LevelN" in the level
    /// methods. Each writer sets it before use, so its value depends on which method ran last.
    /// </summary>
    private string truck;
    /// <summary>
    /// True only when level 0 is chosen. SelectaLevel then skips attaching a trailer and starting
    /// the mission, and DDropObject also spawns a pickup marker.
    /// </summary>
    private bool TrailerSpawn;
    /// <summary>
    /// Markers created by SpawnObject and destroyed by RemoveObject. GameStart creates the list, so
    /// spawning before Start would fail.
    /// </summary>
    private List<GameObject> UsedList;
    /// <summary>
    /// Shared scratch integer used by LevelTextM and both LevelSave overloads.
    /// </summary>
    private int TempInt;
    /// <summary>
    /// Build index that LoadButton3 hands to the LoadSceneM3 coroutine.
    /// </summary>
    private int scenenum;
    private AsyncOperation asyncOperation;
    private float speed;
    private float speedText;
    private float TotalCash;
    private float HealthBonus;
    private float TimeBonus;
    private float curTime;
    /// <summary>
    /// Time thresholds for the three tiers, filled by TimeBonusM from the mission's time limit.
    /// </summary>
    private float percentTime1;
    private float percentTime2;
    private float percentTime3;

    /// <summary>
    /// Forces a garbage collection and publishes this component. Unity runs every Awake in a scene
    /// before any Start, so other objects can use instance from their Start.
    /// </summary>
    void Awake()
    {
        System.GC.Collect();
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // GamePause may have left the time scale at 0 before a scene load, so normal time is
        // restored before setup.
        Time.timeScale = 1;
        GameStart();
    }

    /// <summary>
    /// Subscribes to scene loads so the loading flag set by LoadButton3 is cleared when the new
    /// scene arrives. OnDisable removes the handler again.
    /// </summary>
    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Debug.Log("OnSceneLoaded: " + scene.name);
        // LoadButton3 refuses to start a load while this flag is true, so clearing it here is what
        // allows the next scene change.
        chart_Ads.Instance.IsSceneLoading = false;
    }

    /// <summary>
    /// Moves the garage selection forward and stops at the last entry of GarageVehicle; with 7
    /// vehicles the index stops at 6. The new index is saved as "SelectBus" before the camera, buy
    /// state and page buttons are refreshed.
    /// </summary>
    public void NextVehicle()
    {
        if (VManager.m_currentVehicleIdx < GarageVehicle.Count - 1)
        {
            VManager.m_currentVehicleIdx++;
            SelectedBus(true);
            CameraTarget(VManager.m_currentVehicleIdx);
            SelectBus(VManager.m_currentVehicleIdx);
            GarageCamera();
        }
    }

    /// <summary>
    /// Moves the garage selection back and stops at index 0. It saves and refreshes in the same
    /// order as NextVehicle.
    /// </summary>
    public void PrevVehicle()
    {
        if (VManager.m_currentVehicleIdx > 0)
        {
            VManager.m_currentVehicleIdx--;
            SelectedBus(true);
            CameraTarget(VManager.m_currentVehicleIdx);
            SelectBus(VManager.m_currentVehicleIdx);
            GarageCamera();
        }

    }

    /// <summary>
    /// Deletes every PlayerPrefs key, including currency, unlocks and purchase flags. Fields in
    /// memory keep their values until a scene start reads the prefs again.
    /// </summary>
    public void ResetSaveData()
    {
        PlayerPrefs.DeleteAll();
        Debug.Log("Data Reset Done");
    }

    /// <summary>
    /// Stores the vehicle object. The rigidbody, trailer and truck components are fetched from it
    /// only in the play scene.
    /// </summary>
    private void PlayerRefrence(GameObject reference)
    {
        PlayerIns = reference;
        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
            PlayerInsRB = reference.GetComponent<Rigidbody>();
            Tmanager = reference.GetComponent<TrailerManager>();
            TruckManger = reference.GetComponent<ManagerOnTruck>();
        }
    }

    /// <summary>
    /// Works out the unlock key "Bus1" to "Bus7" for num and grants it when a matching purchase
    /// flag is set; index 0 is always granted. Outside the play scene it then shows the Next or Buy
    /// button, the prices and the stat bars. Every caller passes the current vehicle index, which
    /// the player reference also uses.
    /// </summary>
    private void SelectBus(int num)
    {
        PlayerRefrence(VManager.vehicles[VManager.m_currentVehicleIdx].gameObject);

        truck = string.Empty;
        if (num == 0)
        {
            truck = "Bus1";
            PlayerPrefs.SetInt(truck, 1);
        }
        else if (num == 1)
        {
            truck = "Bus2";
        }
        else if (num == 2)
        {
            truck = "Bus3";
        }
        else if (num == 3)
        {
            truck = "Bus4";
            // Vehicles 3 to 6 open through their own purchase flags or "FullUnlock". Vehicles 1
            // and 2 open only through the global flags checked below.
            if (PlayerPrefs.GetInt("BuyBus1") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                PlayerPrefs.SetInt(truck, 1);
            }

        }
        else if (num == 4)
        {
            truck = "Bus5";
            if (PlayerPrefs.GetInt("BuyBus2") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                PlayerPrefs.SetInt(truck, 1);
            }
        }
        else if (num == 5)
        {
            truck = "Bus6";
            if (PlayerPrefs.GetInt("BuyBus3") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1 || PlayerPrefs.GetInt("UnlockSpacial") == 1)
            {
                PlayerPrefs.SetInt(truck, 1);
            }
        }
        else if (num == 6)
        {
            truck = "Bus7";
            if (PlayerPrefs.GetInt("BuyBus3") == 1 || PlayerPrefs.GetInt("UnlockSpacial") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                PlayerPrefs.SetInt(truck, 1);
            }
        }

        // The unlock-all and full-unlock flags grant whichever key was chosen above, so they
        // override the per-vehicle checks.
        if (PlayerPrefs.GetInt("UnlockAllBus") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
        {
            PlayerPrefs.SetInt(truck, 1);
        }

        // In the garage, a missing key counts as locked, and so does any stored value other than
        // 1.
        if (SceneManager.GetActiveScene().name != "Play(RCC)")
        {
            if (!PlayerPrefs.HasKey(truck))
            {
                CheckBuy(false);
            }
            else if (PlayerPrefs.GetInt(truck) == 1)
            {
                CheckBuy(true);
            }
            else
            {
                CheckBuy(false);
            }

            // VehiclePrise and VehicleShop need an entry for every garage index, or these lines
            // throw before the stat bars update.
            UIManager.Instance.VehiclePriceText.text = VehiclePrise[num].ToString();
            UIManager.Instance.VehiclePriceText1.text = VehiclePrise[num].ToString();
            UIManager.Instance.VehicleShopText.text = "$ " + VehicleShop[num].ToString();
            VehicleBar(num);
        }

    }


    /// <summary>
    /// Sends fixed power, torque, grip and suspension fractions for vehicles 0 to 6 to the UI; any
    /// other index leaves the bars as they were. The in-app purchase buttons for the same index are
    /// then refreshed.
    /// </summary>
    private void VehicleBar(int num)
    {
        if (num == 0)
        {
            SetVehicleBar(0.55f, 0.35f, 0.85f, 0.69f); // value set for 1st vehAcc 
        }
        else if (num == 1)
        {
            SetVehicleBar(0.45f, 0.45f, 0.55f, 0.52f); // value set for 2nd vehAcc 
        }
        else if (num == 2)
        {
            SetVehicleBar(0.55f, 0.75f, 0.45f, 0.62f); // value set for 3rd vehAcc 

        }
        else if (num == 3)
        {
            SetVehicleBar(0.65f, 0.85f, 0.65f, 0.87f); // value set for 4th vehAcc 
        }
        else if (num == 4)
        {
            SetVehicleBar(0.68f, 0.85f, 0.88f, 0.94f); // value set for 5th vehAcc 
        }
        else if (num == 5)
        {
            SetVehicleBar(0.75f, 0.78f, 0.65f, 0.76f); // value set for 6th vehAcc 
        }
        else if (num == 6)
        {
            SetVehicleBar(0.77f, 0.71f, 0.81f, 0.87f); // value set for 7th vehAcc 
        }
        GarageIAPBuy(num);
    }

    private void SetVehicleBar(float power, float torque, float grip, float suspension)
    {
        UIManager.Instance.SetVehicleBar(power, torque, grip, suspension);
    }

    /// <summary>
    /// IAPActiveNum[bus] decides which of two purchase buttons is shown. 0 hides both, 1 shows only
    /// the first, and 2 shows only the second; any other value leaves them unchanged.
    /// </summary>
    private void GarageIAPBuy(int bus)
    {
        if (UIManager.Instance.IAPActiveNum[bus] == 0)
        {
            UIManager.Instance.IAPButton[0].SetActive(false);
            UIManager.Instance.IAPButton[1].SetActive(false);
        }
        else if (UIManager.Instance.IAPActiveNum[bus] == 1)
        {
            UIManager.Instance.IAPButton[0].SetActive(true);
            UIManager.Instance.IAPButton[1].SetActive(false);
        }
        else if (UIManager.Instance.IAPActiveNum[bus] == 2)
        {
            UIManager.Instance.IAPButton[1].SetActive(true);
            UIManager.Instance.IAPButton[0].SetActive(false);
        }
    }

    /// <summary>
    /// An owned vehicle shows the continue button and a locked one shows the buy button. After each
    /// call exactly one of the two is active.
    /// </summary>
    private void CheckBuy(bool BusOn)
    {
        if (BusOn == true)
        {
            UIManager.Instance.GarageNext.SetActive(true);
            UIManager.Instance.GarageBuy.SetActive(false);
        }
        else
        {
            UIManager.Instance.GarageNext.SetActive(false);
            UIManager.Instance.GarageBuy.SetActive(true);
        }
    }

    /// <summary>
    /// Pays for the shown vehicle from GameCurrency when the price fits. With 5000 coins and a
    /// price of 3000, 2000 remain, they are saved, and SaveBuy unlocks the vehicle. A price above
    /// the balance opens the empty-cash state and changes nothing, and exceptions are only logged.
    /// </summary>
    public void BuyByCash()
    {
        try
        {
            if (VehiclePrise[VManager.m_currentVehicleIdx] <= GameCurrency)
            {
                GameCurrency -= VehiclePrise[VManager.m_currentVehicleIdx];
                UpdateCurrency();
                SaveBuy();
            }
            else
            {
                UIManager.Instance.EmptyCashState(true);
                return;
            }

        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Starts a store purchase for vehicle index 3, 4 or 5; other indices do nothing here. The
    /// debug line prints truck, which holds whichever key was written last.
    /// </summary>
    public void BuyByStore()
    {
        if (DebugOn)
        {
            Debug.Log("Buy By Cash = " + truck);
        }

        if (VManager.m_currentVehicleIdx == 3)
        {
            IAPPurchase.BuyCoins13();
        }
        else if (VManager.m_currentVehicleIdx == 4)
        {
            IAPPurchase.BuyCoins14();
        }
        else if (VManager.m_currentVehicleIdx == 5)
        {
            IAPPurchase.BuyCoins15();
        }
    }

    /// <summary>
    /// The key of the vehicle shown is set again here, since LevelSave also writes into truck.
    /// </summary>
    public void SaveBuy()
    {
        // Index 2 gives "Bus3". Because the key is set to 1 before BuyBus checks it, indices 0 to
        // 6 always end with CheckBuy(true).
        truck = "Bus" + (VManager.m_currentVehicleIdx + 1);
        if (DebugOn)
        {
            Debug.Log("Selected Pref = " + truck);
        }
        PlayerPrefs.SetInt(truck, 1);
        BuyBus(VManager.m_currentVehicleIdx);
    }

    /// <summary>
    /// Repeats the key resolution of SelectBus and refreshes only the Next and Buy buttons, leaving
    /// the prices and stat bars alone. Unlike SelectBus, index 5 does not check "UnlockSpacial",
    /// and index 6 has no purchase flag.
    /// </summary>
    private void BuyBus(int num)
    {
        truck = string.Empty;
        if (num == 0)
        {
            truck = "Bus1";
            PlayerPrefs.SetInt(truck, 1);
        }
        else if (num == 1)
        {
            truck = "Bus2";
        }
        else if (num == 2)
        {
            truck = "Bus3";
        }
        else if (num == 3)
        {
            truck = "Bus4";
            if (PlayerPrefs.GetInt("BuyBus1") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                PlayerPrefs.SetInt(truck, 1);
            }
        }
        else if (num == 4)
        {
            truck = "Bus5";
            if (PlayerPrefs.GetInt("BuyBus2") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                PlayerPrefs.SetInt(truck, 1);
            }
        }
        else if (num == 5)
        {
            truck = "Bus6";
            if (PlayerPrefs.GetInt("BuyBus3") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                PlayerPrefs.SetInt(truck, 1);
            }
        }
        else if (num == 6)
        {
            truck = "Bus7";
        }

        if (PlayerPrefs.GetInt("UnlockAllBus") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
        {
            PlayerPrefs.SetInt(truck, 1);
        }

        if (!PlayerPrefs.HasKey(truck))
        {
            CheckBuy(false);
        }
        else if (PlayerPrefs.GetInt(truck) == 1)
        {
            CheckBuy(true);
        }
        else
        {
            CheckBuy(false);
        }
    }

    /// <summary>
    /// Records the level first. In the menu it opens the free-coin prompt, and freeCoinWatch
    /// continues from there; in other scenes it goes straight to LoadingON, where 51 takes the
    /// restart path.
    /// </summary>
    public void SelectLevel(int num)
    {
        LevelNum = num;

        if (UIManager.Instance.ActiveScene == UIManager.Scene.Menu)
        {
            UIManager.Instance.FreeCoinActive(true);
        }
        else
        {
            LoadingON(num);
        }
    }

    /// <summary>
    /// Closes the prompt. In the menu, a yes requests ad index 7 and does not load here, while a no
    /// loads LevelNum at once; in other scenes only a yes does anything, requesting ad index 8.
    /// </summary>
    public void freeCoinWatch(bool isYes)
    {
        UIManager.Instance.FreeCoinActive(false);
        if (UIManager.Instance.ActiveScene == UIManager.Scene.Menu)
        {
            if (isYes)
            {
                UnityAdsExample.instance.buttonIndexShow(7);
            }
            else
            {
                SelectLevelCall(LevelNum);
            }
        }
        else
        {
            if (isYes)
            {
                UnityAdsExample.instance.buttonIndexShow(8);
            }
        }
    }

    /// <summary>
    /// Shows the loading panel, then either restarts the current level in place when num is 51 or
    /// selects level num through SelectLevelCall.
    /// </summary>
    public void LoadingON(int num)
    {
        UIManager.Instance.SetPanel("Loading");

        if (num == 51)
        {  //Restart

            // GamePause flips the time scale, so a paused game resumes and a running one pauses.
            // The level state, caption and trailer are then reset.
            GamePause();
            PlayerRefrence(PlayerIns);
            resetLevelData();
            LevelTextM();

            if (Tmanager && Tmanager.Trailer.activeInHierarchy)
            {
                Tmanager.TrailerOff();
                Tmanager.Trailer.transform.rotation = RotateRotate[VManager.m_currentVehicleIdx].transform.rotation;
            }

            // Outside free mode the restart calls SelectLevel with the same level, which in the
            // play scene comes back through LoadingON to SelectLevelCall. Free mode instead moves
            // the vehicle to SpawnPoint[0] and releases it half a second later.
            if (PlayerPrefs.GetInt("FreeModeOn") == 0)
            {
                SelectLevel(LevelNum);
            }
            else
            {
                PlayerInsRB.freezeRotation = true;
                PlayerIns.transform.position = SpawnPoint[0].transform.position;
                PlayerIns.transform.rotation = SpawnPoint[0].transform.rotation;
                UIManager.Instance.SetPanel("GamePanel");
                Invoke("FreezeBus", 0.5f);
            }
            // The checkpoint is where the player starts again: the level's spawn, or SpawnPoint[0]
            // in free mode.
            LastPosition.gameObject.transform.position = PlayerIns.transform.position;
            LastPosition.gameObject.transform.rotation = PlayerIns.transform.rotation;

            // The camera counter is set back to 0 before ChangeCamera, the same order SelectaLevel
            // uses.
            RCCCamManager1.Instance.cameraChangeCount = 0;
            RCCCamManager1.Instance.ChangeCamera();

        }
        else
        {
            SelectLevelCall(num);
        }
    }

    public void SelectLevelCall(int num)
    {
        // Outside free mode in the play scene, only the chosen level object stays active and
        // passenger spawning is updated. In the menu the level is stored and free mode is switched
        // off.
        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {  // InGame
            if (PlayerPrefs.GetInt("FreeModeOn") == 0)
            {
                // SelectLevel has already set LevelNum to num, so every level is switched off
                // before the chosen one is switched on.
                foreach (GameObject Level in Levels) { Level.SetActive(false); }
                LevelNum = num;
                Levels[num].SetActive(true);
                PassangerActive();
            }
        }
        else
        {  // MainMenu
            LevelNum = num;
            PlayerPrefs.SetInt("FreeModeOn", 0);
        }


        // DynamicStart reads this key to restore the level when the play scene next starts.
        PlayerPrefs.SetInt("StartLevel", LevelNum);

        // Only level 0 sets TrailerSpawn. For level 3 it is false, so SelectaLevel attaches that
        // level's trailer and, in trailer projects, starts the mission at once.
        if (LevelNum == 0)
        {
            TrailerSpawn = true;
        }
        else
        {
            TrailerSpawn = false;
        }

        SelectaLevel();

        // The play scene only shows the loading panel, and FreezeLoad replaces it later. The menu
        // loads build index 1.
        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
            UIManager.Instance.SetPanel("Loading");
        }
        else
        {
            LoadButton3(1);
        }
    }

    /// <summary>
    /// Builds the caption from the zero-based LevelNum: level 0 shows "LEVEL 01", level 8 shows
    /// "LEVEL 09" and level 9 shows "LEVEL 10". Free mode shows "FREE MODE", and a negative level
    /// leaves the text as it was.
    /// </summary>
    private void LevelTextM()
    {
        TempInt = LevelNum + 1;

        if (PlayerPrefs.GetInt("FreeModeOn") == 1)
        {
            UIManager.Instance.LevelText.text = "FREE MODE";
        }

        else if (LevelNum < 9 && LevelNum >= 0)
        {
            UIManager.Instance.LevelText.text = "LEVEL " + "0" + TempInt;
        }
        else if (LevelNum >= 9)
        {
            UIManager.Instance.LevelText.text = "LEVEL " + TempInt;
        }
    }

    /// <summary>
    /// Sets up the chosen level. In the play scene it restarts the vehicle, places the player and
    /// the checkpoint at the level's spawn (SpawnPoint[0] in free mode), places mission markers,
    /// and resets the mission, camera and trailer. Time always returns to normal first, in both
    /// scenes.
    /// </summary>
    private void SelectaLevel()
    {
        TimeMode = false;
        Time.timeScale = 1;

        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {   // InGame

            StartGame = true;
            VManager.GameStart();
            VManager.SelectVehicle(VManager.m_currentVehicleIdx);
            PlayerRefrence(VManager.vehicles[VManager.m_currentVehicleIdx].gameObject);

            // The vehicle is switched back on so the placement and rigidbody changes below act on
            // an active object.
            if (!PlayerIns.activeInHierarchy)
            {
                PlayerIns.SetActive(true);
            }

            // Rotation stays frozen while the vehicle is moved. FreezeBus releases it 0.2 s later.
            PlayerInsRB.freezeRotation = true;

            if (PlayerPrefs.GetInt("FreeModeOn") == 1)
            {
                PlayerIns.transform.position = SpawnPoint[0].transform.position;
                PlayerIns.transform.rotation = SpawnPoint[0].transform.rotation;
                LastPosition.gameObject.transform.position = SpawnPoint[0].transform.position;
                LastPosition.gameObject.transform.rotation = SpawnPoint[0].transform.rotation;
            }
            else
            {
                PlayerIns.transform.position = SpawnPoint[LevelNum].transform.position;
                PlayerIns.transform.rotation = SpawnPoint[LevelNum].transform.rotation;
                LastPosition.gameObject.transform.position = SpawnPoint[LevelNum].transform.position;
                LastPosition.gameObject.transform.rotation = SpawnPoint[LevelNum].transform.rotation;
                DDropObject();
            }
        }

        // Called in both scenes, but it only acts in the play scene.
        resetLevelData();

        // Shows the current level's passenger stop outside free mode. HidePassanger does nothing
        // in trailer projects.
        if (PlayerPrefs.GetInt("FreeModeOn") == 0)
        {
            HidePassanger(true);
        }

        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {   // InGame

            RCCCarCamera1.instance.enabled = true;
            RCCCarCamera1.instance.GameStart();
            UIManager.Instance.LevelBack.SetActive(false);

            RCCCamManager1.Instance.cameraChangeCount = 0;
            RCCCamManager1.Instance.ChangeCamera();


            // Any attached trailer is detached and turned to the vehicle's rotation reference
            // first. Outside level 0 the level's trailer is then attached.
            if (Tmanager)
            {
                Tmanager.TrailerOff();
                Tmanager.Trailer.transform.rotation = RotateRotate[VManager.m_currentVehicleIdx].transform.rotation;

                if (!TrailerSpawn)
                {
                    SetTruckTrailer(GMissionLevels[LevelType].MissionIndex[LevelNum].TrailerNum);
                    if (TruckProject)
                    {
                        MissionStart();
                    }
                }
            }

            // Invoke runs on scaled time, so these calls wait while the time scale is 0. The game
            // panel replaces the loading panel after one second.
            Invoke("FreezeBus", 0.2f);
            Invoke("FreezeLoad", 1);
        }
    }

    /// <summary>
    /// Releases the vehicle after it has been placed. It restores a stopped time scale, makes the
    /// rigidbody dynamic and lifts the rotation freeze. Other methods call it through Invoke after
    /// a short delay.
    /// </summary>
    private void FreezeBus()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }

        if (PlayerInsRB.isKinematic)
        {
            PlayerInsRB.isKinematic = false;
        }

        PlayerInsRB.freezeRotation = false;
    }

    /// <summary>
    /// Closes the loading panel once level setup has had a second to finish.
    /// </summary>
    private void FreezeLoad()
    {
        UIManager.Instance.SetPanel("GamePanel");
    }


    /// <summary>
    /// Moves on only while another level exists; with 20 levels, level 19 stays where it is. The
    /// interstitial is requested either way.
    /// </summary>
    public void NextLevel()
    {
        if (LevelNum + 1 < Levels.Count)
        {
            SelectLevel(LevelNum + 1);
        }
        ShowInterstitialScript.instance.ShowInterstitialButtonClicked();
    }

    /// <summary>
    /// Level 0 is the lowest level loaded; pressing there changes nothing.
    /// </summary>
    public void PrevLevel()
    {
        // Level 3 becomes 2 before SelectLevel runs, so the prompt or restart path works with the
        // new value.
        if (LevelNum >= 1)
        {
            LevelNum--;
            SelectLevel(LevelNum);
        }
    }

    /// <summary>
    /// Scene setup called from Start. IAPBuyCheck runs before the saved vehicle is restored, so its
    /// SelectBus call uses whatever index VManager holds then. SelectBus runs again after
    /// SelectedBus with the restored index.
    /// </summary>
    private void GameStart()
    {
        if (!IAPPurchase)
        {
            IAPPurchase = FindObjectOfType<Purchaser>();
        }
        IAPBuyCheck();

        // Created before any level setup, because DDropObject, reached through DynamicStart,
        // clears and fills it.
        UsedList = new List<GameObject>();

        SelectedBus();
        GetCurrency();
        SelectBus(VManager.m_currentVehicleIdx);

        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {   // InGame
            PlayerRefrence(PlayerIns);

            // Resumes the saved level. In free mode, trailer 0 is attached and LoadLevel switches
            // on every level object shortly afterwards.
            DynamicStart();
            if (PlayerPrefs.GetInt("FreeModeOn") == 1)
            {
                SetTruckTrailer(0);
                LevelReset(true);
            }
            UIManager.Instance.FreeModeChange();
        }
        else
        {
            VehicleBar(VManager.m_currentVehicleIdx);
            // In the garage, the stat bars are drawn for the saved vehicle and CameraTarget
            // receives 10, which selects GarageCamera1 only when StartViewNum is 10.
            CameraTarget(10);
            GarageCamera();
            UIManager.Instance.SetPanel(UIManager.Instance.StartPanel);
        }

        // Refreshes every level's lock icon from PlayerPrefs and then forces level 0 open.
        LevelSave();

        // The music and sound prefs default to 0 (off) on first launch; the saved values are then
        // applied.
        if (!PlayerPrefs.HasKey("MusicPref"))
        {
            PlayerPrefs.SetInt("MusicPref", 0);
        }
        if (!PlayerPrefs.HasKey("SoundPref"))
        {
            PlayerPrefs.SetInt("SoundPref", 0);
        }
        if (PlayerPrefs.GetInt("MusicPref") == 1)
        {
            MusicTurn(true);
        }
        else
        {
            MusicTurn(false);
        }
        if (PlayerPrefs.GetInt("SoundPref") == 1)
        {
            SoundTurn(true);
        }
        else
        {
            SoundTurn(false);
        }
    }

    /// <summary>
    /// Shows the scene object for the selected vehicle, so SceneObject needs an entry for each
    /// vehicle index.
    /// </summary>
    public void ActivateBus()
    {
        SceneObject[VManager.m_currentVehicleIdx].SetActive(true);
    }

    /// <summary>
    /// Starts LoadLevel, which switches every level object on after a short wait.
    /// </summary>
    public void LevelReset(bool active)
    {
        StartCoroutine(LoadLevel());
    }

    /// <summary>
    /// Waits 0.001 s of scaled time, which lasts at least one frame, and then activates every entry
    /// of Levels.
    /// </summary>
    IEnumerator LoadLevel()
    {
        yield return new WaitForSeconds(0.001f);
        for (int i = 0; i < Levels.Count; i++)
        {
            Levels[i].SetActive(true);
        }
        StopCoroutine(LoadLevel());
    }

    /// <summary>
    /// Restores the saved selection when "SelectBus" exists. On first launch it saves the current
    /// index instead, so the key exists from then on.
    /// </summary>
    private void SelectedBus()
    {
        if (PlayerPrefs.HasKey("SelectBus"))
        {
            SelectedBus(false);
        }
        else
        {
            SelectedBus(true);
        }
    }
    /// <summary>
    /// true writes the current index to "SelectBus", and false reads it back into the vehicle
    /// manager. The stored value is not range-checked here.
    /// </summary>
    public void SelectedBus(bool save)
    {
        if (save)
        {
            PlayerPrefs.SetInt("SelectBus", VManager.m_currentVehicleIdx);
        }
        else
        {
            VManager.m_currentVehicleIdx = PlayerPrefs.GetInt("SelectBus");
        }
    }

    /// <summary>
    /// Restores the level saved as "StartLevel"; free mode always goes through level 0. On first
    /// run the key is created as 0. A saved 4 in normal mode calls SelectLevel(4), which in the
    /// play scene reaches SelectLevelCall(4) through LoadingON.
    /// </summary>
    public void DynamicStart()
    {
        if (PlayerPrefs.HasKey("StartLevel"))
        {
            LevelNum = PlayerPrefs.GetInt("StartLevel");
            if (PlayerPrefs.GetInt("FreeModeOn") == 1)
            {
                SelectLevel(0);
            }
            else
            {
                SelectLevel(LevelNum);
            }

        }
        else
        {
            PlayerPrefs.SetInt("StartLevel", 0);
            SelectLevel(0);
        }
    }



    /// <summary>
    /// Requests ad index 6, then enters free mode as soon as that call returns.
    /// </summary>
    public void FreeMode()
    {
        UnityAdsExample.instance.buttonIndexShow(6);
        FreeModeCall();
    }

    /// <summary>
    /// Sets the free-mode flag. In the play scene it restarts the vehicle and camera in place; in
    /// the menu it shows the loading panel and loads build index 1, where GameStart sees the flag.
    /// </summary>
    public void FreeModeCall()
    {
        PlayerPrefs.SetInt("FreeModeOn", 1);
        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
            StartGame = true;
            VManager.GameStart();
            VManager.SelectVehicle(VManager.m_currentVehicleIdx);
            UIManager.Instance.SetPanel("GamePanel");
            RCCCarCamera1.instance.enabled = true;
            RCCCarCamera1.instance.GameStart();
            UIManager.Instance.LevelBack.SetActive(false);

        }
        else
        {
            UIManager.Instance.SetPanel("Loading");
        }

        if (SceneManager.GetActiveScene().name != "Play(RCC)")
        {
            LoadButton3(1);
        }
    }

    public void CameraTarget(int num)
    {
        // Each case breaks without acting, so only the comparison with StartViewNum below affects
        // the cameras.
        switch (num + 1)
        {
            case 1:
                break;

            case 2:
                break;

            case 3:
                break;

            case 4:
                break;

            case 5:
                break;

            case 6:
                break;

            case 7:
                break;
        }
        // A match enables GarageCamera1 and moves CameraObject to the SpawView pose. Any other
        // index enables GarageCameraV2 and leaves the camera object where it is.
        if (StartViewNum != num)
        {
            GarageCamera1.enabled = false;
            GarageCameraV2.enabled = true;
        }
        else
        {
            GarageCamera1.enabled = true;
            GarageCameraV2.enabled = false;
            CameraObject.transform.position = SpawView.position;
            CameraObject.transform.rotation = SpawView.rotation;
        }
    }

    /// <summary>
    /// When CameraUse is set, points the car camera at the selected vehicle and moves the camera
    /// object to that vehicle's GarageView pose.
    /// </summary>
    private void CameraSelected()
    {
        if (CameraUse)
        {
            RCCCamManager1.Instance.carCamera.playerCar = VManager.vehicles[VManager.m_currentVehicleIdx].transform;
            CameraObject.transform.position = GarageView[VManager.m_currentVehicleIdx].transform.position;
            CameraObject.transform.rotation = GarageView[VManager.m_currentVehicleIdx].transform.rotation;
        }
    }

    /// <summary>
    /// In the menu, Escape opens the escape panel when the first panel is showing; in the play
    /// scene it pauses when PanelList[5] is showing. T reloads build index 0 through Restart in any
    /// scene, and GameUpdate runs every frame.
    /// </summary>
    void Update()
    {
        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().name != "Play(RCC)")
            {
                if (UIManager.Instance.PanelList[0].activeInHierarchy)
                {
                    UIManager.Instance.SetPanel("Escape");
                }
            }
            else
            {
                if (UIManager.Instance.PanelList[5].activeInHierarchy)
                {
                    GamePause();
                }
            }
        }


        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.T))
        {
            Restart();
        }

        GameUpdate();
    }

    /// <summary>
    /// Each frame it reads the current vehicle's speed, copies the timer text while a mission runs,
    /// and shows the speed. It also disables the vehicle controller while time is stopped.
    /// VehicleRef needs an entry for the current index in every scene, because this also runs in
    /// the menu.
    /// </summary>
    void GameUpdate()
    {

        speed = VManager.VehicleRef[VManager.m_currentVehicleIdx].speed;

        if (MissionActive)
        {
            UIManager.Instance.TimeCountDown.text = GTime.ReturnSecondsToMinutes();
        }

        UIManager.Instance.SpeedText.text = DoTelemetry();

        if (Time.timeScale == 0)
        {
            VManager.VehicleRef[VManager.m_currentVehicleIdx].enabled = false;
        }
        else
        {
            VManager.VehicleRef[VManager.m_currentVehicleIdx].enabled = true;
        }


    }

    /// <summary>
    /// Formats the absolute speed right-aligned in five characters with one decimal place. -42.37
    /// becomes " 42.4" and 123.456 becomes "123.5".
    /// </summary>
    private string DoTelemetry()
    {
        speedText = VManager.VehicleRef[VManager.m_currentVehicleIdx].speed;
        speedText = Mathf.Abs(speedText);
        return string.Format("{0,5:0.0}", speedText);
    }

    /// <summary>
    /// Shows an interstitial and reloads build index 0. LoadButton3 ignores the request while
    /// another load is running.
    /// </summary>
    public void Restart()
    {
        ShowInterstitialScript.instance.ShowInterstitialButtonClicked();
        LoadButton3(0);
    }

    public void GameExit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Shows an ad and restarts the current level in place through the LoadingON restart path.
    /// </summary>
    public void Retry()
    {
        chart_Ads.Instance.ShowAds();
        LoadingON(51);
    }

    /// <summary>
    /// Acts only in the play scene. It stops the mission and timer, resets the truck, input,
    /// passengers and gear, and stops the vehicle. The kinematic flag is set and then cleared,
    /// which leaves the body dynamic.
    /// </summary>
    private void resetLevelData()
    {
        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
            MissionActive = false;
            GTime.startCounter = false;
            GTime.startTime = false;
            GTime.failed = false;
            GTime.ResetTImer();
            UIManager.Instance.TimeCountDown.text = GTime.timerText;
            PlayerInsRB.isKinematic = true;
            PlayerInsRB.isKinematic = false;
            TruckManger.ResetCall();
            resetInput();
            LevelPassanger();
            // Number is set to 1 first, so SetGear flips it to 0 and shows the First indicator.
            CGear.Number = 1;
            SetGear();
            PlayerInsRB.velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Releases the gas, brake, handbrake, left and right on-screen buttons, plus boost when one
    /// exists, so no input stays held across a reset. A gear change in progress is also cancelled
    /// and reversing is cleared.
    /// </summary>
    public void resetInput()
    {

        UIButtons.gasButton.GetComponent<RCCUIController>().pressing = false;
        UIButtons.brakeButton.GetComponent<RCCUIController>().pressing = false;
        UIButtons.handbrakeButton.GetComponent<RCCUIController>().pressing = false;
        UIButtons.rightButton.GetComponent<RCCUIController>().pressing = false;
        UIButtons.leftButton.GetComponent<RCCUIController>().pressing = false;

        if (UIButtons.boostButton)
        {
            UIButtons.boostButton.GetComponent<RCCUIController>().pressing = false;
        }

        if (VManager.VehicleRef[VManager.m_currentVehicleIdx].changingGear)
        {
            VManager.VehicleRef[VManager.m_currentVehicleIdx].reversing = false;
            VManager.VehicleRef[VManager.m_currentVehicleIdx].changingGear = false;
        }
    }

    /// <summary>
    /// Hides every active passenger stop. StopPassanger entries must not be null.
    /// </summary>
    private void LevelPassanger()
    {
        foreach (GameObject Pdestroy in StopPassanger)
        {
            if (Pdestroy.activeInHierarchy)
            {
                Pdestroy.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resumes a failed mission. An empty health bar refills to a third of MaxHP, or else an empty
    /// comfort bar refills to a third of MaxComfort; for MaxHP 300 that is 100. The vehicle returns
    /// to the checkpoint at rest, and FreezeBus runs half a second later.
    /// </summary>
    public void ContinueHealth()
    {
        TimeMode = false;
        Time.timeScale = 1;

        if (!MissionActive)
        {
            MissionActive = true;
        }

        if (TruckManger.healthPoint <= 0)
        {
            TruckManger.healthPoint = TruckManger.MaxHP / 3f;
        }
        else if (TruckManger.ComfortBar <= 0)
        {
            TruckManger.ComfortBar = TruckManger.MaxComfort / 3f;
        }

        UIManager.Instance.ComfortBar.value = TruckManger.healthPoint;

        resetInput();
        PlayerIns.transform.position = LastPosition.gameObject.transform.position;
        PlayerIns.transform.rotation = LastPosition.gameObject.transform.rotation;
        PlayerInsRB.velocity = Vector3.zero;
        Invoke("FreezeBus", 0.5f);
        UIManager.Instance.SetPanel("GamePanel");
    }

    /// <summary>
    /// Resumes after a timeout by adding ADDTime to the timer's minutes and restarting the count.
    /// The vehicle stays where it is.
    /// </summary>
    public void ContinueTime()
    {
        UIManager.Instance.SetPanel("GamePanel");
        GTime.minutes += ADDTime;
        GTime.failed = false;
        GTime.startCounter = true;
        TimeMode = false;
        Time.timeScale = 1;

        if (!MissionActive)
        {
            MissionActive = true;
        }
    }

    /// <summary>
    /// Toggles pause. A time scale of 0 resumes at 1, and any other scale drops to 0; the matching
    /// panel follows.
    /// </summary>
    public void GamePause()
    {
        if (Time.timeScale == 0)
        {
            TimeMode = false;
            Time.timeScale = 1;
        }
        else
        {
            TimeMode = true;
            Time.timeScale = 0;
        }
        SetGameMode();
    }

    private void SetGameMode()
    {
        if (TimeMode)
        {
            UIManager.Instance.SetPanel("Pause");
        }
        else
        {
            UIManager.Instance.SetPanel("GamePanel");
        }
    }

    /// <summary>
    /// Opens the given link through the platform's URL handler.
    /// </summary>
    public void MoreGames(string AppLink)
    {
        Application.OpenURL(AppLink);
    }

    /// <summary>
    /// Clears the earlier markers. Outside free mode it spawns the drop marker at the level's drop
    /// point, plus a pickup marker when TrailerSpawn is set (level 0). The points come from
    /// GMissionLevels[0].
    /// </summary>
    private void DDropObject()
    {
        RemoveObject();

        if (PlayerPrefs.GetInt("FreeModeOn") == 0)
        {
            SpawnObject(DropPrefeb, GMissionLevels[0].MissionIndex[LevelNum].DropPoint.transform);

            if (TrailerSpawn)
            {
                SpawnObject(PickPrefeb, GMissionLevels[0].MissionIndex[LevelNum].PickUpPoint.transform);
            }

        }
    }

    /// <summary>
    /// Spawns at the current level's spawn point.
    /// </summary>
    private void SpawnObject(GameObject Obj)
    {
        SpawnObject(Obj, SpawnPoint[LevelNum].transform);
    }

    /// <summary>
    /// Each spawned copy is tracked so that RemoveObject can destroy it at the next level setup.
    /// </summary>
    public void SpawnObject(GameObject Obj, Transform TargetTransform)
    {
        GameObject spawnP = Instantiate(Obj, TargetTransform.position, TargetTransform.rotation);
        UsedList.Add(spawnP);
    }

    /// <summary>
    /// Destroys each tracked marker and empties the list. Destroy removes the objects at the end of
    /// the frame, but they leave the list at once.
    /// </summary>
    public void RemoveObject()
    {
        if (UsedList.Count > 0)
        {
            for (int i = 0; i < UsedList.Count; i++)
            {
                Destroy(UsedList[i]);
            }
            UsedList.Clear();
        }
    }

    /// <summary>
    /// Starts the timer with the level's time limit. The passenger flow then spawns passengers and
    /// opens the door or pick panel; the trailer flow stops the vehicle and releases it half a
    /// second later. Both flows hide the passenger stop and attach the level's trailer.
    /// </summary>
    public void MissionStart()
    {
        MissionActive = true;
        GTime.ConvertSecondsToMinutes(GMissionLevels[LevelType].MissionIndex[LevelNum].Timers);
        GTime.startCounter = true;
        GTime.startTime = true;

        if (!TruckProject)
        {
            TruckManger.SpawnPassanger();
            if (TruckManger.AutoDoor)
            {
                UIManager.Instance.SetPanel("DoorOpen");
            }
            else
            {
                UIManager.Instance.SetPanel("Pick");
            }
        }
        else
        {
            PlayerInsRB.velocity = Vector3.zero;
            PlayerInsRB.isKinematic = true;
            Invoke("FreezeBus", 0.5f);
            UIManager.Instance.SetPanel("GamePanel");
        }

        HidePassanger(false);
        SetTruckTrailer(GMissionLevels[LevelType].MissionIndex[LevelNum].TrailerNum);
    }


    /// <summary>
    /// Stops the mission timer. The passenger flow opens the door or pick panel so drop-off can
    /// follow, while the trailer flow completes the level at once. LevelSave(false) then unlocks
    /// the next level.
    /// </summary>
    public void MissionEnd()
    {
        MissionActive = false;
        GTime.startCounter = false;
        GTime.startTime = false;
        if (!TruckProject)
        {
            if (TruckManger.AutoDoor)
            {
                UIManager.Instance.SetPanel("DoorOpen");
                TruckManger.DoorOn = true;
            }
            else
            {
                UIManager.Instance.SetPanel("Pick");
            }
        }
        else
        {
            LevelCompleteData();
        }

        if (DebugOn)
        {
            Debug.Log("Mission End - Current Level = " + LevelNum);
        }
        LevelSave(false);
    }

    /// <summary>
    /// This grants the reward a second time, so the player ends with twice the base in total; for
    /// example, 100 earned becomes 200. The button is disabled to stop a second press.
    /// </summary>
    public void DoubleReward()
    {
        // GameCurrency grows by the undoubled total before TotalCash is doubled for the display.
        GameCurrency += TotalCash;
        TotalCash = TotalCash * 2;
        UIManager.Instance.TotalCash.text += " X 2";
        UpdateCurrency();
        // LevelCompleteData turns this button back on for the next completed level.
        UIManager.Instance.IAPButtonsObject[16].GetComponent<Button>().interactable = false;
    }

    /// <summary>
    /// Shows the completion panel, works out the health and time bonuses, and pays base cash plus
    /// both bonuses. For base 300, health bonus 80 and time bonus 25 the payout is 405, which is
    /// added to GameCurrency and saved. The double-reward or full-unlock flag applies DoubleReward
    /// at once.
    /// </summary>
    public void LevelCompleteData()
    {
        chart_Ads.Instance.ShowAds();
        UIManager.Instance.TimeCountDown.text = "00 : 00";
        UIManager.Instance.SetPanel("Complete");
        // Both bonuses must be computed before GetLevelData and the total read them.
        HealthBonusM();
        TimeBonusM();
        UIManager.Instance.GetLevelData(GMissionLevels[LevelType].MissionIndex[LevelNum].Distance, GTime.timerText, GMissionLevels[LevelType].MissionIndex[LevelNum].ExpPoints, GMissionLevels[LevelType].MissionIndex[LevelNum].CashPoints, TimeBonus, HealthBonus, GMissionLevels[LevelType].MissionIndex[LevelNum].Passenger);
        UIManager.Instance.TimeTaken.text = GTime.ReturnSecondsToMinutes();
        TotalCash = GMissionLevels[LevelType].MissionIndex[LevelNum].CashPoints + HealthBonus + TimeBonus;

        GameCurrency += TotalCash;
        UIManager.Instance.TotalCash.text = TotalCash.ToString();
        UpdateCurrency();

        UIManager.Instance.IAPButtonsObject[16].GetComponent<Button>().interactable = true;
        if (PlayerPrefs.GetInt("2xReward") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
        {
            DoubleReward();
        }
    }

    /// <summary>
    /// Turns remaining health into a bonus by vehicle tier. Health as a percentage of MaxHP is kept
    /// below the tier cap of 100, 200 or 300 and set to the cap otherwise, then multiplied by 1, 2
    /// or 3. Vehicle 3 at 60 of 100 HP gives 60, which stays under 200 and doubles to 120; index 6
    /// keeps the raw percentage.
    /// </summary>
    public void HealthBonusM()
    {
        HealthBonus = (TruckManger.healthPoint / TruckManger.MaxHP) * 100;
        if (DebugOn)
        {
            print("Vehicle num = " + VManager.m_currentVehicleIdx);
        }
        if (VManager.m_currentVehicleIdx <= 2)
        {
            if (HealthBonus < 100)
            {
                HealthBonus = HealthBonus;
            }
            else if (HealthBonus < 0)
            {
                HealthBonus = 0;
            }
            else
            {
                HealthBonus = 100;
            }
        }
        else if (VManager.m_currentVehicleIdx < 5 && VManager.m_currentVehicleIdx > 2)
        {
            if (HealthBonus < 200)
            {
                HealthBonus = HealthBonus;
            }
            else if (HealthBonus < 0)
            {
                HealthBonus = 0;
            }
            else
            {
                HealthBonus = 200;
            }
            HealthBonus *= 2;
        }
        else if (VManager.m_currentVehicleIdx == 5)
        {
            if (HealthBonus < 300)
            {
                HealthBonus = HealthBonus;
            }
            else if (HealthBonus < 0)
            {
                HealthBonus = 0;
            }
            else
            {
                HealthBonus = 300;
            }
            HealthBonus *= 3;
        }

    }

    /// <summary>
    /// Tiers are the first 35%, up to 70% and up to 100% of the mission time. For a 200 s mission:
    /// at most 70 s, at most 140 s, at most 200 s. Slower runs, or a time of 0, get 0. Vehicle
    /// index 6 matches no branch and gets 0.
    /// </summary>
    public void TimeBonusM()
    {
        TimeBonus = 0;
        // Timers is the mission's time limit, in the same unit GTime._thetimetaken reports.
        curTime = GMissionLevels[LevelType].MissionIndex[LevelNum].Timers;

        percentTime1 = (curTime * 35) / 100; // 1ts 35% of current mission time
        percentTime2 = (curTime * 70) / 100; //2nd 70%  of current mission time
        percentTime3 = (curTime * 100) / 100; //3rd 100%  of current mission time

        // A time exactly on a threshold falls into the faster tier, so 70 s of a 200 s mission
        // earns the first tier.
        if (GTime._thetimetaken <= percentTime1 && GTime._thetimetaken > 0)
        {
            // The first tier pays 25, 35 or 50 for vehicles 0 to 2, 3 to 4 and 5. The two tiers
            // below pay 10, 20, 35 and then 5, 10, 15.
            if (VManager.m_currentVehicleIdx >= 0 && VManager.m_currentVehicleIdx < 3)
            {
                TimeBonus = 25;
            }
            else if (VManager.m_currentVehicleIdx >= 3 && VManager.m_currentVehicleIdx < 5)
            {
                TimeBonus = 35;
            }
            else if (VManager.m_currentVehicleIdx == 5)
            {
                TimeBonus = 50;
            }
        }
        else if (GTime._thetimetaken <= percentTime2 && GTime._thetimetaken > percentTime1)
        {

            if (VManager.m_currentVehicleIdx >= 0 && VManager.m_currentVehicleIdx < 3)
            {
                TimeBonus = 10;
            }
            else if (VManager.m_currentVehicleIdx >= 3 && VManager.m_currentVehicleIdx < 5)
            {
                TimeBonus = 20;
            }
            else if (VManager.m_currentVehicleIdx == 5)
            {
                TimeBonus = 35;
            }
        }
        else if (GTime._thetimetaken <= percentTime3 && GTime._thetimetaken > percentTime2)
        {
            if (VManager.m_currentVehicleIdx >= 0 && VManager.m_currentVehicleIdx < 3)
            {
                TimeBonus = 5;
            }
            else if (VManager.m_currentVehicleIdx >= 3 && VManager.m_currentVehicleIdx < 5)
            {
                TimeBonus = 10;
            }
            else if (VManager.m_currentVehicleIdx == 5)
            {
                TimeBonus = 15;
            }
        }
        else
        {
            TimeBonus = 0;
        }
    }

    /// <summary>
    /// Follows the truck's passenger view. While the view is shown, the passenger camera is on and
    /// the rigidbody is kinematic, so physics does not move the vehicle; otherwise both are
    /// reversed.
    /// </summary>
    public void PassangerCamera()
    {
        if (TruckManger.PassangerView.activeInHierarchy)
        {
            RCCCamManager1.Instance.PassangerCamera(true);
            PlayerInsRB.isKinematic = true;
        }
        else
        {
            RCCCamManager1.Instance.PassangerCamera(false);
            PlayerInsRB.isKinematic = false;
        }
    }

    /// <summary>
    /// Door button handler that toggles DoorOn. Opening starts boarding. Closing during a mission
    /// returns to driving, and closing after a mission starts drop-off; without auto doors,
    /// PickCamDeley closes the passenger view 1.5 s later.
    /// </summary>
    public void PassangerBoardOn()
    {
        if (PlayerIns)
        {
            if (!TruckManger.DoorOn)
            {
                TruckManger.DoorOn = true;
                TruckManger.BoardPassangerOn();
            }
            else
            {
                TruckManger.DoorOn = false;
                if (MissionActive)
                {
                    UIManager.Instance.SetPanel("GamePanel");
                    instance.PassangerCamera();
                }
                else
                {
                    TruckManger.DropPassangerOn();
                }
                if (!TruckManger.AutoDoor)
                {
                    Invoke("PickCamDeley", 1.5f);
                }
            }
        }
    }

    /// <summary>
    /// Hides the passenger view and lets PassangerCamera restore the driving camera and dynamic
    /// physics.
    /// </summary>
    private void PickCamDeley()
    {
        TruckManger.PassangerView.SetActive(false);
        instance.PassangerCamera();
    }

    /// <summary>
    /// Shows or hides the current level's passenger stop, only in passenger projects. StopPassanger
    /// therefore needs an entry for every level there.
    /// </summary>
    private void HidePassanger(bool TurnOn)
    {
        if (!TruckProject)
        {
            if (TurnOn)
            {
                StopPassanger[LevelNum].SetActive(true);
            }
            else
            {
                StopPassanger[LevelNum].SetActive(false);
            }
        }
    }

    private void PassangerActive()
    {
        // Levels 1 to 20 switch passenger spawning off. Level 0 and levels above 20 leave
        // SpawnActive as it was.
        switch (LevelNum)
        {
            case 1:
                PassangerActive(false);
                break;
            case 2:
                PassangerActive(false);
                break;
            case 3:
                PassangerActive(false);
                break;
            case 4:
                PassangerActive(false);
                break;
            case 5:
                PassangerActive(false);
                break;
            case 6:
                PassangerActive(false);
                break;
            case 7:
                PassangerActive(false);
                break;
            case 8:
                PassangerActive(false);
                break;
            case 9:
                PassangerActive(false);
                break;
            case 10:
                PassangerActive(false);
                break;
            case 11:
                PassangerActive(false);
                break;
            case 12:
                PassangerActive(false);
                break;
            case 13:
                PassangerActive(false);
                break;
            case 14:
                PassangerActive(false);
                break;
            case 15:
                PassangerActive(false);
                break;
            case 16:
                PassangerActive(false);
                break;
            case 17:
                PassangerActive(false);
                break;
            case 18:
                PassangerActive(false);
                break;
            case 19:
                PassangerActive(false);
                break;
            case 20:
                PassangerActive(false);
                break;
        }

    }

    private void PassangerActive(bool Active)
    {
        TruckManger.SpawnActive = Active;
    }

    /// <summary>
    /// Loads the saved balance. On first run it saves the Inspector starting amount so the key
    /// exists, and then every currency label is updated.
    /// </summary>
    public void GetCurrency()
    {
        if (PlayerPrefs.HasKey("Currency"))
        {
            GameCurrency = PlayerPrefs.GetFloat("Currency");
        }
        else
        {
            PlayerPrefs.SetFloat("Currency", GameCurrency);
        }
        CurrencyTextUpdate();
    }

    /// <summary>
    /// Saves the current balance and refreshes the labels, after callers have changed GameCurrency
    /// directly.
    /// </summary>
    public void UpdateCurrency()
    {
        PlayerPrefs.SetFloat("Currency", GameCurrency);
        CurrencyTextUpdate();
    }

    /// <summary>
    /// Adds num to the balance, so a negative value spends, then saves it and refreshes the labels.
    /// </summary>
    public void UpdateCurrency(float num)
    {
        GameCurrency += num;
        PlayerPrefs.SetFloat("Currency", GameCurrency);
        CurrencyTextUpdate();
    }

    /// <summary>
    /// Labels show the balance rounded to a whole number. Mathf.Round sends halves to the even
    /// number, so 1234.5 shows 1234.
    /// </summary>
    private void CurrencyTextUpdate()
    {
        foreach (Text CText in UIManager.Instance.CurrencyText)
        {
            CText.text = Mathf.Round(GameCurrency).ToString();
        }
    }

    /// <summary>
    /// Adds a reward to the balance and saves it through UpdateCurrency.
    /// </summary>
    public void FreeCash(float AddCash)
    {
        GameCurrency += AddCash;
        UpdateCurrency();
    }

    /// <summary>
    /// Toggles between the two gear indicators. 0 becomes 1 and shows Second; any other value
    /// becomes 0 and shows First.
    /// </summary>
    public void SetGear()
    {
        if (CGear.Number == 0)
        {
            CGear.Number = 1;
            CGear.First.SetActive(false);
            CGear.Second.SetActive(true);
        }
        else
        {
            CGear.Number = 0;
            CGear.First.SetActive(true);
            CGear.Second.SetActive(false);
        }
    }


    /// <summary>
    /// The horn plays only while sound is on.
    /// </summary>
    public void PlayHorn()
    {
        if (Sound)
        {
            TruckManger.PlayHorn();
        }
    }

    /// <summary>
    /// Saves the choice as 1 or 0 in "SoundPref" and refreshes the UI. The global audio pause
    /// follows the choice only in the play scene; menus always unpause audio.
    /// </summary>
    public void SoundTurn(bool sound)
    {
        Sound = sound;
        if (Sound)
        {
            PlayerPrefs.SetInt("SoundPref", 1);
        }
        else
        {
            PlayerPrefs.SetInt("SoundPref", 0);
        }

        UIManager.Instance.SetSound();

        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
            if (Sound)
            {
                AudioListener.pause = false;
            }
            else
            {
                AudioListener.pause = true;
            }
        }
        else
        {
            AudioListener.pause = false;
        }
    }

    /// <summary>
    /// Keeps the flag in memory and lets the UI apply it.
    /// </summary>
    public void MusicTurn(bool music)
    {
        Music = music;
        UIManager.Instance.SetMusic();
    }

    /// <summary>
    /// Respawns at the checkpoint. It resumes time and the mission, clears input, moves the
    /// vehicle, turns an attached trailer to match, stops the body as kinematic and releases it
    /// half a second later. Exceptions are logged, not thrown.
    /// </summary>
    public void LastPointUpdate()
    {
        try
        {
            TimeMode = false;
            Time.timeScale = 1;

            if (!MissionActive)
            {
                MissionActive = true;
            }

            resetInput();
            PlayerIns.transform.position = LastPosition.gameObject.transform.position;
            PlayerIns.transform.rotation = LastPosition.gameObject.transform.rotation;

            if (Tmanager && Tmanager.Trailer.activeInHierarchy)
            {
                Tmanager.Trailer.transform.rotation = RotateRotate[VManager.m_currentVehicleIdx].transform.rotation;
            }

            PlayerInsRB.velocity = Vector3.zero;
            PlayerInsRB.isKinematic = true;
            Invoke("FreezeBus", 0.5f);
            UIManager.Instance.SetPanel("GamePanel");
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Refreshes all level locks, then shows level 0 as open whatever its saved state.
    /// </summary>
    public void LevelSave()
    {
        LevelSave(true);
        CheckLevel(true, 0);
    }

    /// <summary>
    /// With true, every level's lock state is refreshed from PlayerPrefs. With false, the level
    /// after the current one is unlocked by setting "Level" + (LevelNum + 1) to 1. This overwrites
    /// truck.
    /// </summary>
    public void LevelSave(bool Check)
    {
        if (Check)
        {
            TempInt = 0;

            // With 20 missions this checks the keys "Level0" to "Level19" in turn.
            while (TempInt < GMissionLevels[LevelType].MissionIndex.Length)
            {
                LevelSave(TempInt);
                TempInt++;
            }
        }
        else
        {
            // Finishing level 4 writes "Level5" = 1 and refreshes only that entry.
            TempInt = LevelNum + 1;
            truck = "Level" + TempInt;
            PlayerPrefs.SetInt(truck, 1);
            LevelSave(TempInt);

            if (DebugOn)
            {
                Debug.Log("Mission End - Current Level = " + TempInt);
            }
        }
    }

    /// <summary>
    /// Reads "Level" + num and creates it as 0 (locked) when missing; only a stored 1 shows the
    /// level as open. The unlock-all and full-unlock flags open it anyway, and the level panel is
    /// redrawn after each entry.
    /// </summary>
    private void LevelSave(int num)
    {
        truck = string.Empty;
        truck = "Level" + num;

        if (DebugOn)
        {
            Debug.Log("Check Level = " + truck);
        }

        if (!PlayerPrefs.HasKey(truck))
        {
            PlayerPrefs.SetInt(truck, 0);
            CheckLevel(false, num);
        }
        else if (PlayerPrefs.GetInt(truck) == 1)
        {
            CheckLevel(true, num);
        }
        else
        {
            CheckLevel(false, num);
        }
        if (PlayerPrefs.GetInt("UnlockAllLevel") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
        {
            CheckLevel(true, num);
        }
        UIManager.Instance.LevelPanelSet(UIManager.Instance.LevelPanelNum);
    }

    /// <summary>
    /// Swaps the number and lock icons for levels that have UI slots. Indices past LevelNumber skip
    /// this but still reach LevelunLock, with 1 passed in the play scene and 0 elsewhere.
    /// </summary>
    private void CheckLevel(bool Active, int num)
    {
        if (num < UIManager.Instance.LevelNumber.Length)
        {
            if (Active)
            {
                UIManager.Instance.LevelNumber[num].SetActive(true);
                UIManager.Instance.LevelLock[num].SetActive(false);
            }
            else
            {
                UIManager.Instance.LevelNumber[num].SetActive(false);
                UIManager.Instance.LevelLock[num].SetActive(true);
            }
        }

        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
            UIManager.Instance.LevelunLock(num, Active, 1);
        }
        else
        {
            UIManager.Instance.LevelunLock(num, Active, 0);
        }
    }

    /// <summary>
    /// Saves the unlock-all flag and refreshes every level, so all of them show as open.
    /// </summary>
    public void LevelAllUnlock()
    {
        PlayerPrefs.SetInt("UnlockAllLevel", 1);
        LevelSave(true);
    }

    /// <summary>
    /// Shows the purchase flags in the store buttons. In the menu, buttons for flagged purchases
    /// are disabled or hidden, the level locks are refreshed and the shown vehicle is checked
    /// again. In the play scene the level and vehicle store buttons are greyed out the same way.
    /// </summary>
    public void IAPBuyCheck()
    {
        if (SceneManager.GetActiveScene().name != "Play(RCC)")
        {
            if (PlayerPrefs.GetInt("RemoveAds") == 1)
            {
                UIManager.Instance.IAPButtonsObject[4].GetComponent<Button>().enabled = false;
                UIManager.Instance.IAPButtonsObject[5].GetComponent<Button>().interactable = false;
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[4].GetComponent<Button>().enabled = true;
                UIManager.Instance.IAPButtonsObject[5].GetComponent<Button>().interactable = true;
            }

            if (PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                UIManager.Instance.IAPButtonsObject[8].GetComponent<Button>().enabled = false;
                UIManager.Instance.IAPButtonsObject[9].GetComponent<Button>().interactable = false;
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[8].GetComponent<Button>().enabled = true;
                UIManager.Instance.IAPButtonsObject[9].GetComponent<Button>().interactable = true;
            }

            if (PlayerPrefs.GetInt("2xReward") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                UIManager.Instance.IAPButtonsObject[6].GetComponent<Button>().enabled = false;
                UIManager.Instance.IAPButtonsObject[7].GetComponent<Button>().interactable = false;
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[6].GetComponent<Button>().enabled = true;
                UIManager.Instance.IAPButtonsObject[7].GetComponent<Button>().interactable = true;
            }

            if (PlayerPrefs.GetInt("UnlockSpacial") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                UIManager.Instance.IAPButtonsObject[0].SetActive(false); // 6_Bus
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[0].SetActive(true);
            }

            if (PlayerPrefs.GetInt("UnlockAllBus") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                UIManager.Instance.IAPButtonsObject[3].SetActive(false);
                UIManager.Instance.IAPButtonsObject[3].GetComponent<Image>().enabled = false;
                UIManager.Instance.IAPButtonsObject[3].GetComponent<Button>().enabled = false;
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[3].SetActive(true);
                UIManager.Instance.IAPButtonsObject[3].GetComponent<Image>().enabled = true;
                UIManager.Instance.IAPButtonsObject[3].GetComponent<Button>().enabled = true;
            }

            if (PlayerPrefs.GetInt("UnlockAllLevel") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                UIManager.Instance.IAPButtonsObject[2].SetActive(false);
                UIManager.Instance.IAPButtonsObject[1].SetActive(false);
                LevelSave(true);
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[2].SetActive(true);
                UIManager.Instance.IAPButtonsObject[1].SetActive(true);
            }

            SelectBus(VManager.m_currentVehicleIdx);
        }

        if (SceneManager.GetActiveScene().name == "Play(RCC)")
        {
            if (PlayerPrefs.GetInt("UnlockAllLevel") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                UIManager.Instance.IAPButtonsObject[9].SetActive(false);
                LevelSave(true);
                UIManager.Instance.IAPButtonsObject[15].GetComponent<Button>().interactable = false;
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[9].SetActive(true);
                UIManager.Instance.IAPButtonsObject[15].GetComponent<Button>().interactable = true;
            }

            if (PlayerPrefs.GetInt("UnlockAllBus") == 1 || PlayerPrefs.GetInt("FullUnlock") == 1)
            {
                UIManager.Instance.IAPButtonsObject[10].GetComponent<Button>().interactable = false;
                UIManager.Instance.IAPButtonsObject[11].GetComponent<Button>().interactable = false;
                UIManager.Instance.IAPButtonsObject[12].GetComponent<Button>().interactable = false;
                UIManager.Instance.IAPButtonsObject[13].GetComponent<Button>().interactable = false;
                UIManager.Instance.IAPButtonsObject[14].GetComponent<Button>().interactable = false;
            }
            else
            {
                UIManager.Instance.IAPButtonsObject[10].GetComponent<Button>().interactable = true;
                UIManager.Instance.IAPButtonsObject[11].GetComponent<Button>().interactable = true;
                UIManager.Instance.IAPButtonsObject[12].GetComponent<Button>().interactable = true;
                UIManager.Instance.IAPButtonsObject[13].GetComponent<Button>().interactable = true;
                UIManager.Instance.IAPButtonsObject[14].GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Toggles the trailer. An attached trailer is detached and turned to match the vehicle;
    /// otherwise trailer 0 is attached.
    /// </summary>
    public void SetTruckTrailer()
    {
        if (Tmanager.Trailer.activeInHierarchy)
        {
            Tmanager.TrailerOff();
            Tmanager.Trailer.transform.rotation = RotateRotate[VManager.m_currentVehicleIdx].transform.rotation;
        }
        else
        {
            SetTruckTrailer(0);
        }
    }

    /// <summary>
    /// Like the method above, except that the chosen trailer number is attached when none is
    /// active.
    /// </summary>
    public void SetTruckTrailer1(int SetNum)
    {
        if (Tmanager.Trailer.activeInHierarchy)
        {
            Tmanager.TrailerOff();
            Tmanager.Trailer.transform.rotation = RotateRotate[VManager.m_currentVehicleIdx].transform.rotation;
        }
        else
        {
            SetTruckTrailer(SetNum);
        }
    }

    /// <summary>
    /// Turns the trailer to the vehicle's rotation reference before SetTrailer attaches trailer
    /// num.
    /// </summary>
    public void SetTruckTrailer(int num)
    {
        Tmanager.Trailer.transform.rotation = RotateRotate[VManager.m_currentVehicleIdx].transform.rotation;
        Tmanager.SetTrailer(num);
    }

    /// <summary>
    /// Starts an asynchronous load of build index num unless one is already running. OnSceneLoaded
    /// clears the shared flag, so a request made during a load is dropped.
    /// </summary>
    public void LoadButton3(int num)
    {
        if (!chart_Ads.Instance.IsSceneLoading)
        {
            scenenum = num;
            UIManager.Instance.SetPanel("Loading");
            chart_Ads.Instance.IsSceneLoading = true;
            StartCoroutine(LoadSceneM3());
        }
    }


    /// <summary>
    /// Starts loading one frame after the loading panel was set, with activation held back. Unity
    /// keeps progress at 0.9 until activation is allowed, so the loop either waits for Space or
    /// activates at once and shows 99% with a full bar.
    /// </summary>
    IEnumerator LoadSceneM3()
    {
        yield return null;

        asyncOperation = SceneManager.LoadSceneAsync(scenenum);
        asyncOperation.allowSceneActivation = false;

        if (DebugOn)
        {
            Debug.Log("Pro :" + asyncOperation.progress);
        }


        // isDone turns true only after activation, so the loop keeps updating the bar until the
        // scene switches.
        while (!asyncOperation.isDone)
        {
            if (LoadWaitKey)
            {
                UIManager.Instance.m_Text.text = "Loading progress: " + (asyncOperation.progress * 100).ToString("f0") + "%";
                UIManager.Instance.LoadingFill.fillAmount = asyncOperation.progress;
            }
            else
            {
                UIManager.Instance.m_Text.text = (asyncOperation.progress * 100).ToString("f0") + "%";
                UIManager.Instance.LoadingFill.fillAmount = asyncOperation.progress;
            }

            if (asyncOperation.progress >= 0.9f)
            {
                if (LoadWaitKey)
                {
                    UIManager.Instance.m_Text.text = "Press the space bar to continue";
                    //Wait to press the space key to activate the Scene
                    if (Input.GetKeyDown(KeyCode.Space))
                    {
                        //Activate the Scene
                        asyncOperation.allowSceneActivation = true;
                    }
                }
                else
                {
                    UIManager.Instance.m_Text.text = "99%";
                    UIManager.Instance.LoadingFill.fillAmount = 1;
                    asyncOperation.allowSceneActivation = true;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Passes the vehicle index to SPlayer when one is set and enables both page buttons. It then
    /// disables Prev on the first vehicle and Next on the last entry of VehicleRef.
    /// </summary>
    public void GarageCamera()
    {
        if (SPlayer)
        {
            SPlayer.ClipNum = VManager.m_currentVehicleIdx;
        }
        UIManager.Instance.NextGPage.interactable = true;
        UIManager.Instance.PrevGPage.interactable = true;
        if (VManager.m_currentVehicleIdx == 0)
        {
            UIManager.Instance.PrevGPage.interactable = false;
        }
        if (VManager.m_currentVehicleIdx == VManager.VehicleRef.Count - 1)
        {
            UIManager.Instance.NextGPage.interactable = false;
        }
    }

    /// <summary>
    /// Passes the given clip number to SPlayer when one is set. The page buttons are not touched.
    /// </summary>
    public void GarageCamera(int num)
    {
        if (SPlayer)
        {
            SPlayer.ClipNum = num;
        }
    }
}
