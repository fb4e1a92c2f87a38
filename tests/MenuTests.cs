/*
 * Drives the main menu, garage, level select, settings and home screens through Game's helpers.
 * Each test calls Start for a fresh launch on an empty PlayerPrefs store, feeds command strings to
 * Run, and then checks active objects, shown texts and saved PlayerPrefs keys. Most tests end by
 * requiring Host.Errors to be empty. Relaunch keeps the saved store, so a test that writes a key
 * and then relaunches proves what the menu reads back on start. Game state lives in statics, which
 * is why Game turns off test parallelization.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests
{
    /// <summary>
    /// activeSelf reports an object's own flag even under a hidden parent, unlike Game.Active,
    /// which needs the whole hierarchy active; tests use it for toggles and pages that may sit in
    /// closed panels.
    /// </summary>
    static bool Self(string name) => Find(name).activeSelf;
    static bool Interactable(string name) => Get<Button>(name).interactable;
    /// <summary>
    /// The name comes from Host.ActiveScene through the SceneManagement stub.
    /// </summary>
    static string Scene() => SceneManager.GetActiveScene().name;

    [Fact]
    public void LaunchShowsStartPanelCoinsVersionAndRestoresPrefs()
    {
        // A fresh store starts with 2000 currency, which is written to PlayerPrefs as a float at
        // launch, and the free-cash prompt is shown.
        Start();
        Assert.True(Active("Panel0"));
        Assert.Equal("2000", Text("CurrencyText0"));
        Assert.Equal("Version 1.0", Text("VersionText"));
        Assert.True(Active("FreeCashPrompt"));
        Assert.Equal(2000, PlayerPrefs.GetFloat("Currency"));
        Assert.Empty(Host.Errors);

        // Music begins muted. Writing Currency straight into PlayerPrefs before Relaunch proves
        // the menu shows the stored value rather than the 2000 default.
        Assert.True(Get<AudioSource>("BGSound").mute && !Self("SoundOn"));
        Run("click MissionManager MusicTurn true", "click UIManager SetControls 1",
            "click UIManager LevelPanelNext", "click UIManager LevelPanelNext");
        PlayerPrefs.SetFloat("Currency", 4321);
        Relaunch();
        Assert.Equal("4321", Text("CurrencyText0"));
        // Two LevelPanelNext clicks from page 0 leave page 2 as the page shown after relaunch.
        Assert.True(Self("LevelPanel2") && !Self("LevelPanel0"));
        Assert.True(Self("Control0Off") && !UIManager.Instance.steer);
        // Only music was turned on, so sound stays off and SoundPref stays 0, while music comes
        // back unmuted.
        Assert.True(Self("MusicOn") && !Self("SoundOn") && PlayerPrefs.GetInt("SoundPref") == 0);
        Assert.False(Get<AudioSource>("BGSound").mute);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GarageChangesAndSavesTheVehicleWithItsBarsPricesAndButtons()
    {
        Start();
        // SetPanel 11 opens the garage. PrevVehicle on vehicle 0 keeps index 0, so browsing does
        // not wrap, and vehicle 0 is free and already owned.
        Run("click UIManager SetPanel 11", "click MissionManager PrevVehicle");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectBus"));
        Assert.Equal("0", Text("VehiclePriceText"));
        Assert.Equal("55%", Text("PowerBarText"));
        Assert.True(Self("GarageNext") && !Self("GarageBuy"));
        Assert.False(Interactable("PrevGPage"));
        // Three NextVehicle clicks reach index 3, which is saved at once as SelectBus. It is an
        // unowned vehicle with a 5000 cash price and an in-app price, so Buy replaces Next and
        // both page buttons work.
        Run("click MissionManager NextVehicle", "click MissionManager NextVehicle", "click MissionManager NextVehicle");
        Assert.Equal(3, PlayerPrefs.GetInt("SelectBus"));
        Assert.Equal("5000", Text("VehiclePriceText1"));
        Assert.Equal("$ 1.99", Text("VehicleShopText"));
        Assert.Equal("85%", Text("TorqueBarText"));
        Assert.Equal(0.87f, Get<Image>("SuspensionBar").fillAmount);
        Assert.True(Self("GarageBuy") && !Self("GarageNext"));
        Assert.True(Self("IAPButton0") && !Self("IAPButton1"));
        Assert.True(Interactable("PrevGPage") && Interactable("NextGPage"));
        // Four more clicks end on index 6, the last vehicle, where NextGPage turns
        // non-interactable and the other in-app button shows.
        for (int i = 0; i < 4; i++)
        {
            Run("click MissionManager NextVehicle");
        }
        Assert.Equal(6, PlayerPrefs.GetInt("SelectBus"));
        Assert.Equal("20000", Text("VehiclePriceText"));
        Assert.True(Self("IAPButton1") && !Self("IAPButton0"));
        Assert.False(Interactable("NextGPage"));
        // SetVehicleBar's values show as whole percents on the bar texts: 0.5 gives 50% and 1
        // gives 100%.
        Run("click UIManager SetVehicleBar 0.5 1 0.55 0.69");
        Assert.Equal(new[] { "50%", "100%" }, new[] { Text("PowerBarText"), Text("TorqueBarText") });
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BuyByCashPaysSavesAndOwnsOrOpensEmptyCash()
    {
        // Vehicle 1 is selected, and the relaunch shows the selection survives. Buying it takes
        // 2000 down to 500, so it costs 1500, and it writes the owned key Bus2, one above the
        // index; no level key is touched.
        Start();
        Run("click MissionManager NextVehicle");
        Relaunch();
        Run("click UIManager SetPanel 11", "click MissionManager BuyByCash");
        Assert.Equal("500", Text("CurrencyText1"));
        Assert.Equal(500, PlayerPrefs.GetFloat("Currency"));
        Assert.True(PlayerPrefs.GetInt("Bus2") == 1 && Self("GarageNext") && !Self("GarageBuy") && !Self("EmptyCash"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level3"));
        // Vehicle 2 costs more than the 500 left, so EmptyCash opens, the money stays, no Bus3 key
        // is created and Buy stays visible.
        Run("click MissionManager NextVehicle", "click MissionManager BuyByCash");
        Assert.True(Active("EmptyCash"));
        Assert.Equal("500", Text("CurrencyText1"));
        Assert.Equal(500, PlayerPrefs.GetFloat("Currency"));
        Assert.False(PlayerPrefs.HasKey("Bus3"));
        Assert.True(Self("GarageBuy"));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LevelSelectPagesLocksAndLoadsTheChosenLevel(bool truck)
    {
        // Runs for both values passed to Scenes.Register. LevelPanelPrev on page 0 stays there,
        // and on a fresh store only level 0 is unlocked.
        Start(truck);
        Run("click UIManager SetPanel 3", "click UIManager LevelPanelPrev");
        Assert.True(Active("LevelPanel0") && !Interactable("PrevSLPage"));
        Assert.True(!Self("LevelLock0") && Self("LevelLock1") && !Interactable("LevelButton1"));
        // Four Next clicks from page 0 stop at page 3, the last page, and the page left behind is
        // switched off.
        Run("click UIManager LevelPanelNext", "click UIManager LevelPanelNext", "click UIManager LevelPanelNext", "click UIManager LevelPanelNext");
        Assert.True(Active("LevelPanel3") && !Interactable("NextSLPage") && !Self("LevelPanel2"));
        // LevelAllUnlock opens every level; LevelPanelSet jumps straight to page 1 and hides page
        // 3.
        Run("click MissionManager LevelAllUnlock", "click UIManager LevelPanelSet 1");
        Assert.True(Active("LevelPanel1") && !Self("LevelPanel3"));
        Assert.True(!Self("LevelLock3") && Interactable("LevelButton3"));
        Run("click UIManager LevelPanelNext");
        Assert.True(Active("LevelPanel2"));
        // Choosing a level first shows the free-coin prompt. Declining it opens the loading panel,
        // which after 3 frames shows 30% and a fill of 0.3.
        Run("click MissionManager SelectLevel 2");
        Assert.True(Active("FreeCoinPrompt"));
        Run("click MissionManager freeCoinWatch false", "frames 3");
        Assert.True(!Active("FreeCoinPrompt") && Active("Panel4"));
        Assert.Equal("30%", Text("m_Text"));
        Assert.Equal(0.3f, Get<Image>("LoadingFill").fillAmount, 3);
        // Level text is one-based, so index 2 reads LEVEL 03. Only that level's object is on, and
        // vehicle 0 sits on SpawnPoint2.
        Run("frames 120");
        Assert.Equal("Play(RCC)", Scene());
        Assert.Equal("LEVEL 03", Text("LevelText"));
        Assert.True(Active("Level2") && !Active("Level0") && Active("Panel5"));
        Assert.Equal(Find("SpawnPoint2").transform.position, Find("Vehicle0").transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FreeModeLoadsThePlaySceneWithEveryLevelOn()
    {
        Start();
        // Vehicle 1 is bought first so free mode spawns it. FreeMode is clicked twice, yet the
        // Single check shows the play scene loads only once.
        Run("click MissionManager NextVehicle", "click MissionManager BuyByCash", "click UIManager SetPanel 2",
            "click MissionManager FreeMode", "click MissionManager FreeMode", "frames 120");
        Assert.Single(Host.Log, l => l == "OnSceneLoaded: Play(RCC)");
        Assert.Equal("FREE MODE", Text("LevelText"));
        // Free mode turns on all four level objects, spawns at SpawnPoint0 with trailer and load
        // 0, and places no drop marker.
        Assert.True(Enumerable.Range(0, 4).All(i => Active("Level" + i)));
        Assert.True(Active("Vehicle1") && !Active("Vehicle0") && Active("Panel5"));
        Assert.Equal(Find("SpawnPoint0").transform.position, Find("Vehicle1").transform.position);
        Assert.True(Active("Vehicle1Trailer") && Active("Vehicle1Load0") && !Active("Vehicle1Load1"));
        Assert.False(Interactable("FreeModeButton") || Self("FreeModeObject"));
        Assert.DoesNotContain(Host.SceneObjects(), g => g.name == "DropMarker(Clone)");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SettingsSetControlsMusicSoundAndResetSaveData()
    {
        Start();
        // Control 1 turns off steer and the vehicle's steeringWheelControl; the SetControls calls
        // without an argument are checked only through the toggles they leave.
        Run("click UIManager SetControls 1", "click UIManager SetControls");
        Assert.True(Self("Control0Off") && Self("Control2On") && !UIManager.Instance.steer);
        Assert.False(MissionManager.instance.VManager.VehicleRef[0].steeringWheelControl);
        // Ending on control 2 restores steer and saves 2 under Controls.
        Run("click UIManager SetControls 0", "click UIManager SetControls", "click UIManager SetControls 2");
        Assert.True(Self("Control0On") && Self("Control2Off") && UIManager.Instance.steer);
        Assert.Equal(2, PlayerPrefs.GetInt("Controls"));
        // Turning sound off in the menu saves SoundPref 0 but leaves AudioListener unpaused. The
        // pause applies once Play loads the play scene, and SoundTurn true lifts it there.
        Run("click MissionManager MusicTurn true", "click MissionManager SoundTurn false");
        Assert.True(Self("MusicOn") && !Get<AudioSource>("BGSound").mute);
        Assert.True(Self("SoundOff") && Self("Sound1Off") && !AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundPref"));
        Play(0);
        Assert.True(AudioListener.pause);
        Run("click MissionManager SoundTurn true");
        Assert.False(AudioListener.pause);
        // ResetSaveData removes the keys rather than zeroing them, so HasKey is false.
        Run("click MissionManager ResetSaveData");
        Assert.False(PlayerPrefs.HasKey("SoundPref") || PlayerPrefs.HasKey("Currency"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PanelsSwitchVisitEscapeAndExit()
    {
        Start();
        // VisitPanel opens a panel on top of the current one, while SetPanel switches panels and
        // also accepts names such as Info. Panel8 stays open through both SetPanel calls.
        Run("click UIManager SetPanel 2", "click UIManager VisitPanel 8");
        Assert.True(Active("Panel2") && Active("Panel8") && !Active("Panel0"));
        Run("click UIManager SetPanel 3", "click UIManager SetPanel Info", "click UIManager MorePenel MoreOption");
        Assert.True(Active("Panel3") && Active("Panel8") && !Active("Panel2") && Active("MoreOption"));
        // A second VisitPanel 8 and MorePenel call close what the first ones opened. Escape on
        // Panel0 then opens ExitPage, sets timeScale to 0 and asks for one interstitial.
        Run("click UIManager VisitPanel 8", "click UIManager MorePenel MoreOption", "click UIManager SetPanel 0", "key Escape", "frames 1");
        Assert.True(!Active("Panel8") && !Active("MoreOption") && Active("ExitPage"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, ShowInterstitialScript.instance.Requests);
        // Escape1 alone closes ExitPage but keeps time frozen; Escape followed by Escape1 brings
        // timeScale back to 1.
        Run("click UIManager VisitPanel 21", "click UIManager SetPanel Escape1");
        Assert.False(Active("ExitPage"));
        Assert.Equal(0, Time.timeScale);
        Run("click UIManager VisitPanel 21", "click UIManager SetPanel Escape", "click UIManager SetPanel Escape1");
        Assert.Equal(1, Time.timeScale);
        // GameExit is seen through Host.QuitRequested.
        Run("click MissionManager GameExit");
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FreeCoinBoxesPayOnceAndOpenTheirAddress()
    {
        Start();
        // Box 1 and box 3 raise 2000 to 4000, so box 3 pays 1500 given box 1's 500. The repeated
        // box 1 click pays nothing but opens its address again, and box 2's key stays 0.
        Run("click UIManager EarnFreeSubs 1", "click UIManager EarnFreeSubs 3", "click UIManager EarnFreeSubs 1");
        Assert.Equal("4000", Text("CurrencyText0"));
        Assert.Equal(4000, PlayerPrefs.GetFloat("Currency"));
        Assert.Equal(2, Host.Log.Count(l => l == "OpenURL: https://example.com/free-coins/1"));
        Assert.True(Logged("OpenURL: https://example.com/free-coins/3"));
        Assert.Equal(0, PlayerPrefs.GetInt("EarnFree2"));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("frames 130")]
    [InlineData("click SpleshPrompt Nothanks")]
    [InlineData("click SpleshPrompt Yes_sure")]
    [InlineData("ad")]
    public void SplashClosesOnTimerReadyAdOrButton(string how)
    {
        // At 60 frames the splash is still up. Each row closes it a different way: the 130-frame
        // timer, either prompt button, or a rewarded ad made ready through Advertisement.Load. The
        // 200 frames that follow must not bring it back.
        Start();
        Run("frames 60");
        Assert.True(Active("SplashScreen"));
        if (how == "ad")
        {
            Advertisement.Load("rewardedVideo", ShowResult.Finished);
        }
        Run(how == "ad" ? "frames 1" : how);
        Assert.False(Active("SplashScreen"));
        Run("frames 200");
        Assert.False(Active("SplashScreen"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HomePagesCashAndLoadButtonWaitingForSpace()
    {
        // The home screen opens on HomePanel0 with its tween played forward. FreeCash 250 adds to
        // the 2000 start, giving 2250 shown and saved.
        Start();
        Assert.True(Active("HomePanel0") && Active("HomeHomePage"));
        Assert.Equal("Forward", Get<DOTweenAnimation>("HomeHomePage").LastPlay);
        Run("click HomeManager FreeCash 250", "click HomeManager SetPanel 2");
        Assert.Equal("2250", Text("HomeGameCurrency"));
        Assert.Equal(2250, PlayerPrefs.GetFloat("Currency"));
        Assert.True(Active("HomeGameInfo") && !Active("HomeHomePage"));
        // Invoking onClick directly starts the load. After 3 frames the progress reads 30, and
        // after 60 more the load waits in MainMenu until Space is pressed.
        Get<Button>("Homem_Button").onClick.Invoke();
        Run("frames 3");
        Assert.StartsWith("Loading progress: 30", Text("Homem_Text"));
        Run("frames 60");
        Assert.Equal("Press the space bar to continue", Text("Homem_Text"));
        Assert.Equal("MainMenu", Scene());
        Run("key Space", "frames 2");
        Assert.Equal("Play(RCC)", Scene());
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("LoadGarage")]
    [InlineData("LoadSceneNum 1")]
    public void HomeLoadsThePlayScene(string load)
    {
        // LoadGarage shows HomePanel4 first; LoadSceneNum 1 is not checked for that panel. Either
        // way the play scene is up within 10 frames at LEVEL 01.
        Start();
        Run("click HomeManager " + load);
        Assert.True(load == "LoadSceneNum 1" || Active("HomePanel4"));
        Run("frames 10");
        Assert.Equal("Play(RCC)", Scene());
        Assert.Equal("LEVEL 01", Text("LevelText"));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("None", 0, true)]
    [InlineData("UnlockAllBus", 1, true)]
    [InlineData("FullUnlock", 2, true)]
    [InlineData("BuyBus1", 3, true)]
    [InlineData("BuyBus2", 4, true)]
    [InlineData("UnlockSpacial", 5, true)]
    [InlineData("BuyBus3", 6, true)]
    [InlineData("BuyBus1", 4, false)]
    [InlineData("UnlockSpacial", 3, false)]
    public void OwnershipKeyFollowsTheUnlockFlags(string flag, int index, bool owned)
    {
        // The flag is written before browsing, and NextVehicle reads it on reaching each vehicle,
        // with no relaunch. The owned key for index i is Bus i+1. Vehicle 0 is owned with no flag.
        // UnlockAllBus owns vehicle 1, FullUnlock owns 2, BuyBus1 owns 3, BuyBus2 owns 4,
        // UnlockSpacial owns 5 and BuyBus3 owns 6. BuyBus1 does not own 4, and UnlockSpacial does
        // not own 3.
        Start();
        PlayerPrefs.SetInt(flag, 1);
        for (int i = 0; i < index; i++)
        {
            Run("click MissionManager NextVehicle");
        }
        Assert.Equal(owned, PlayerPrefs.GetInt("Bus" + (index + 1)) == 1);
        Assert.Equal(owned, Self("GarageNext"));
    }

    [Theory]
    [InlineData("Level1", 1, true)]
    [InlineData("Level3", 2, false)]
    [InlineData("UnlockAllLevel", 3, true)]
    [InlineData("FullUnlock", 2, true)]
    public void LevelLocksFollowTheSavedLevelKeys(string key, int level, bool unlocked)
    {
        // The key is written and the game relaunched, so the level select rebuilds its locks from
        // the store. Level1 opens level 1, but Level3 does not open level 2. UnlockAllLevel and
        // FullUnlock open the levels checked, and level 0 is open in every row.
        Start();
        PlayerPrefs.SetInt(key, 1);
        Relaunch();
        Assert.Equal(unlocked, !Self("LevelLock" + level) && Self("LevelNumber" + level));
        Assert.Equal(unlocked, Interactable("LevelButton" + level));
        Assert.True(!Self("LevelLock0") && Interactable("LevelButton0"));
    }

    [Fact]
    public void FreeCashPromptAlternatesItsKeyAcrossLaunches()
    {
        // The first launch leaves FreeCashPrompt at 0. After Relaunch, which quits first, the
        // prompt shows and the key reads 1, and the next Relaunch shows the prompt again.
        Start();
        Assert.Equal(0, PlayerPrefs.GetInt("FreeCashPrompt"));
        Relaunch();
        Assert.True(Active("FreeCashPrompt"));
        Assert.Equal(1, PlayerPrefs.GetInt("FreeCashPrompt"));
        Relaunch();
        Assert.True(Active("FreeCashPrompt"));
        // A session that ends without OnApplicationQuit leaves 1: the next launch shows none.
        PlayerPrefs.Save();
        // Resetting and loading by hand skips the Application.Quit that Relaunch calls.
        Host.Reset(Host.DataPath);
        Host.Load(0);
        Host.Frames(5);
        Assert.False(Active("FreeCashPrompt"));
    }

    [Fact]
    public void ClaimedBoxPaysNothingAfterRelaunch()
    {
        // Box 2 is claimed before relaunch. Afterwards Coin2 is 0 while Coin1 is still 500, so
        // claims are read back from the store. 2000 plus 1000 for box 2 plus 500 for box 1 gives
        // 3500; the second box 2 click pays nothing but still opens its address.
        Start();
        Run("click UIManager EarnFreeSubs 2");
        Relaunch();
        Assert.Equal(0, UIManager.Instance.Coin2);
        Assert.Equal(500, UIManager.Instance.Coin1);
        Run("click UIManager EarnFreeSubs 2", "click UIManager EarnFreeSubs 1");
        Assert.Equal(3500, PlayerPrefs.GetFloat("Currency"));
        Assert.True(Logged("OpenURL: https://example.com/free-coins/2"));
    }
}
