/*
 * Drives the game through the Game helpers Start, Run, Play, Get, Active, Text and Logged to check
 * rewarded ads, interstitials and in-app purchases from the player's side. Each test calls Start,
 * then either queues an ad result with Advertisement.Load or approves one payment with
 * UnityPurchasing.ApproveNextPayment, and only after that clicks the buttons that use it. Results
 * are read back from saved PlayerPrefs, active objects, shown texts, logged messages and
 * Host.Errors. The asserted starting balance is 2000, so every grant is checked as an offset from
 * it, such as 2500 after a 500 coin reward.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Game;

// Ads and store: no ad is ready and every purchase is declined unless a test's own
// call loads an ad or approves the next payment.
public class StoreTests
{
    static MissionManager Mission => MissionManager.instance;

    /// <summary>
    /// True when the object is inactive, or its Button is disabled or not interactable; asserting
    /// False on several Off calls joined by || therefore requires every listed button to be fully
    /// usable.
    /// </summary>
    static bool Off(string name) => !Active(name) || !Get<Button>(name).enabled || !Get<Button>(name).interactable;

    /// <summary>
    /// Loads the rewarded placement before running the click, because a click that finds no loaded
    /// ad takes the no-ad path instead of granting the result.
    /// </summary>
    static void Ad(ShowResult result, string click)
    {
        Advertisement.Load("rewardedVideo", result);
        Run(click);
    }

    [Fact]
    public void RewardedAdWithNoneReadyOpensNoAdPromptAndIndex7StillLoadsTheLevel()
    {
        Start();
        // Nothing was loaded, so the skippable video and rewarded index 0 both find no ad and
        // NoAdPrompt opens.
        Run("click UnityAdsExample SkipableVideo", "click UnityAdsExample buttonIndexShow 0");
        Assert.True(Active("NoAdPrompt"));
        // Index 7 with no ad still loads the chosen level: selection 2 shows as "LEVEL 03" with
        // Level2 active, and the balance stays at 2000.
        Run("click MissionManager SelectLevel 2", "click MissionManager freeCoinWatch true", "frames 120");
        Assert.Equal("LEVEL 03", Text("LevelText"));
        Assert.True(Active("Level2"));
        Assert.Equal(2000, PlayerPrefs.GetFloat("Currency"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PurchaseIsDeclinedUnpaidAndGrantsNothing()
    {
        Start();
        // Neither payment is approved, so the coin pack and the garage store purchase of vehicle
        // 3, reached by three NextVehicle clicks, both fail as declined.
        Run("click Purchaser BuyCoins1", "click UIManager SetPanel 11", "click MissionManager NextVehicle",
            "click MissionManager NextVehicle", "click MissionManager NextVehicle", "click MissionManager BuyByStore");
        Assert.True(Logged("OnPurchaseFailed: FAIL. Product: 'coinspack6', PurchaseFailureReason: PaymentDeclined"));
        Assert.True(Logged("OnPurchaseFailed: FAIL. Product: 'buy_tanker1', PurchaseFailureReason: PaymentDeclined"));
        Assert.Equal("2000", Text("CurrencyText0"));
        // The garage buy button stays up and the Bus4 flag stays 0, so a declined payment grants
        // no ownership.
        Assert.True(Active("GarageBuy"));
        Assert.False(Active("IAPSuccess"));
        Assert.Equal(0, PlayerPrefs.GetInt("Bus4"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void IAPBuyCheckSetsStoreButtonsFromSavedFlagsInMenuAndPlay()
    {
        Start();
        // Fresh start: buttons 2, 4 and 5 must all be active, enabled and interactable.
        Assert.False(Off("IAPButtonsObject2") || Off("IAPButtonsObject4") || Off("IAPButtonsObject5"));
        // Setting the saved flag directly shows that IAPBuyCheck reads PlayerPrefs; ResetSaveData
        // then clears it and button 7 becomes usable again.
        PlayerPrefs.SetInt("2xReward", 1);
        Run("click MissionManager IAPBuyCheck");
        Assert.True(Off("IAPButtonsObject7"));
        Run("click MissionManager ResetSaveData", "click MissionManager IAPBuyCheck");
        Assert.False(Off("IAPButtonsObject7"));
        // After LevelAllUnlock, buttons 1 and 2 are hidden while button 4 stays usable.
        Run("click MissionManager LevelAllUnlock", "click MissionManager IAPBuyCheck");
        Assert.False(Active("IAPButtonsObject1") || Active("IAPButtonsObject2"));
        Assert.False(Off("IAPButtonsObject4"));
        // The play scene has its own store buttons, checked after entering level 0.
        Play(0);
        Assert.False(Active("IAPButtonsObject9"));
        Assert.True(Off("IAPButtonsObject15"));
        Assert.False(Off("IAPButtonsObject10"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AdsAndInterstitialsAreAskedForWhereTheScriptsAskAndPluginVersionIsSet()
    {
        Start();
        Assert.Equal("stand-in", Text("PluginVersionText"));
        // Three panel changes give only two chart_Ads requests, so not every panel asks for an ad.
        Run("click UIManager SetPanel 11", "click UIManager SetPanel 3", "click UIManager SetPanel 2");
        Assert.Equal(2, chart_Ads.Instance.Requests);
        Run("click UIManager SetPanel Escape", "click UIManager SetPanel Escape", "click UIManager SetPanel Escape1");
        Assert.Equal(1, ShowInterstitialScript.instance.Requests);
        Play(0);
        // Pause, panel 3, retry and next level bring the interstitial count from 1 to 3 and the ad
        // count from 2 to 3.
        Run("click MissionManager GamePause", "click UIManager SetPanel 3", "click MissionManager Retry", "frames 120", "click MissionManager NextLevel");
        Assert.Equal(3, ShowInterstitialScript.instance.Requests);
        Assert.Equal(3, chart_Ads.Instance.Requests);
        Assert.Empty(Host.Errors);
    }

    // Menu rewards: 500 coins; index 7 also loads the chosen level.
    [Theory]
    [InlineData("click UnityAdsExample buttonIndexShow 0", false)]
    [InlineData("click UnityAdsExample buttonIndexShow 1", false)]
    [InlineData("click MissionManager freeCoinWatch true", true)]
    public void FinishedAdInMenuGrants500(string click, bool loadsLevel)
    {
        Start();
        Run("click MissionManager SelectLevel 1");
        // Finished pays 500 for every listed click; only the freeCoinWatch row also switches to
        // the Play(RCC) scene with Level1 active.
        Ad(ShowResult.Finished, click);
        Assert.False(Active("NoAdPrompt"));
        Run("frames 120");
        Assert.Equal(2500, PlayerPrefs.GetFloat("Currency"));
        Assert.Equal(loadsLevel, Host.ActiveScene.name == "Play(RCC)" && Active("Level1"));
    }

    // Index 7 skipped or failed: no coins, the level loads anyway; only a failure says so.
    [Theory]
    [InlineData(ShowResult.Skipped, false)]
    [InlineData(ShowResult.Failed, true)]
    public void UnfinishedAdGrantsNothingAndStillLoadsTheLevel(ShowResult result, bool noAdPrompt)
    {
        Start();
        Run("click MissionManager SelectLevel 1");
        Ad(result, "click MissionManager freeCoinWatch true");
        // Skipped and Failed both leave the balance at 2000 and still load Level1; only Failed
        // opens NoAdPrompt.
        Assert.Equal(noAdPrompt, Active("NoAdPrompt"));
        Run("frames 120");
        Assert.Equal(2000, PlayerPrefs.GetFloat("Currency"));
        Assert.True(Active("Level1"));
    }

    // Play rewards: 2 health back at the checkpoint, 3 back to the checkpoint, 4 double reward,
    // 5 more time, 8 500 coins.
    [Fact]
    public void FinishedAdInPlayGrantsItsReward()
    {
        Start();
        Play(1);
        ManagerOnTruck truck = Get<ManagerOnTruck>("Vehicle0");
        Vector3 checkpoint = Find("LastPosition").transform.position;
        // Health is zeroed and the truck moved away so each reward's restore and teleport can be
        // seen.
        truck.healthPoint = 0;
        truck.transform.position = new Vector3(40, 0, 40);
        Ad(ShowResult.Finished, "click UnityAdsExample buttonIndexShow 2");
        // Index 2 restores a third of 100, about 33.333, and puts the truck back on the
        // LastPosition checkpoint.
        Assert.Equal(100 / 3f, truck.healthPoint, 3);
        Assert.Equal(checkpoint, truck.transform.position);
        truck.transform.position = new Vector3(40, 0, 40);
        Ad(ShowResult.Finished, "click UnityAdsExample buttonIndexShow 3");
        Assert.Equal(checkpoint, truck.transform.position);
        Assert.True(Active("Panel5"));
        float minutes = Mission.GTime.minutes;
        // The mission and timer are stopped first so index 5 is shown to restart both as well as
        // adding one minute.
        Mission.MissionActive = Mission.GTime.startCounter = false;
        Ad(ShowResult.Finished, "click UnityAdsExample buttonIndexShow 5");
        Assert.Equal(minutes + 1, Mission.GTime.minutes);
        Assert.True(Mission.MissionActive && Mission.GTime.startCounter);
        // Driving into the drop marker finishes the level and fills TotalCash, which is parsed
        // before the double reward changes its text.
        Run("send DropMarker(Clone) OnTriggerEnter Vehicle0Body");
        float coins = PlayerPrefs.GetFloat("Currency");
        float total = float.Parse(Text("TotalCash"));
        Ad(ShowResult.Finished, "click UnityAdsExample buttonIndexShow 4");
        // Index 4 adds the shown total once more to the saved balance, marks the text " X 2" and
        // makes button 16 non-interactable.
        Assert.Equal(coins + total, PlayerPrefs.GetFloat("Currency"));
        Assert.EndsWith(" X 2", Text("TotalCash"));
        Assert.False(Get<Button>("IAPButtonsObject16").interactable);
        Ad(ShowResult.Finished, "click MissionManager freeCoinWatch true");
        Assert.Equal(coins + total + 500, PlayerPrefs.GetFloat("Currency"));
        Assert.Empty(Host.Errors);
    }

    // Approved purchases: what each grants, the flags it saves, the store button it turns off
    // and the prompt it opens; after RemoveAds a skippable video is no longer shown.
    [Theory]
    [InlineData("BuyCoins1", 250000, "", null, "IAPSuccess")]
    [InlineData("BuyCoins7", 0, "RemoveAds", "IAPButtonsObject4", "IAPSuccess")]
    [InlineData("BuyCoins8", 0, "RemoveAds FullUnlock 2xReward UnlockSpacial UnlockAllBus UnlockAllLevel", "IAPButtonsObject3", "IAPSuccess")]
    [InlineData("BuyCoins10", 5000, "UnlockSpacial BuyBus3 Bus6 RemoveAds", "IAPButtonsObject0", "SpacialOffer")]
    public void ApprovedPurchaseGrantsItsProduct(string buy, float coins, string flags, string button, string prompt)
    {
        Start();
        // Approval covers the next payment only, so it is given just before the purchase click.
        UnityPurchasing.ApproveNextPayment();
        Run("click Purchaser " + buy);
        // The saved balance and CurrencyText0 must agree, for example 2000 + 250000 = 252000 for
        // BuyCoins1.
        Assert.Equal(2000 + coins, PlayerPrefs.GetFloat("Currency"));
        Assert.Equal((2000 + coins).ToString(), Text("CurrencyText0"));
        // An empty flags string splits into no entries, so BuyCoins1 checks no flags.
        foreach (string flag in flags.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
        {
            Assert.Equal(1, PlayerPrefs.GetInt(flag));
        }
        // A null button means the product turns no store button off.
        Assert.True(button == null || Off(button));
        Assert.True(Active(prompt));
        // SpacialPrompt is active for every product except the one that opens SpacialOffer.
        Assert.Equal(prompt != "SpacialOffer", Active("SpacialPrompt"));
        // A loaded "video" result that is still ready after the skippable click means it was not
        // shown, which must hold exactly when RemoveAds is saved.
        Advertisement.Load("video", ShowResult.Finished);
        Run("click UnityAdsExample SkipableVideo");
        Assert.Equal(flags.Contains("RemoveAds"), Advertisement.IsReady());
        Assert.Empty(Host.Errors);
    }

    // The flags a purchase saves reach ownership: buy_tanker1 from the garage owns vehicle 3,
    // unlock_game owns vehicle 6 too.
    [Theory]
    [InlineData(3, "click MissionManager BuyByStore", "BuyBus1")]
    [InlineData(6, "click Purchaser BuyCoins8", "FullUnlock")]
    public void ApprovedPurchaseOwnsTheVehicle(int vehicle, string buy, string flag)
    {
        Start();
        Run("click UIManager SetPanel 11");
        // Each NextVehicle click moves one vehicle on, so vehicle 3 is checked through Bus4 and
        // vehicle 6 through Bus7.
        for (int i = 0; i < vehicle; i++)
        {
            Run("click MissionManager NextVehicle");
        }
        UnityPurchasing.ApproveNextPayment();
        // The buy column is already a full command, either the garage store button or a Purchaser
        // product.
        Run(buy);
        Assert.Equal(1, PlayerPrefs.GetInt(flag));
        Assert.Equal(1, PlayerPrefs.GetInt("Bus" + (vehicle + 1)));
        Assert.True(Active("GarageNext"));
        Assert.False(Active("GarageBuy"));
        Assert.True(Active("IAPSuccess"));
    }

    [Fact]
    public void UnknownProductGrantsNothing()
    {
        Start();
        Product product = new Product { definition = new ProductDefinition { id = "free_gold" } };
        // An id the purchaser does not know still completes the transaction, is logged and grants
        // no coins or success prompt.
        Assert.Equal(PurchaseProcessingResult.Complete, Get<Purchaser>("Purchaser").ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product }));
        Assert.True(Logged("Unrecognized product: 'free_gold'"));
        Assert.Equal(2000, PlayerPrefs.GetFloat("Currency"));
        Assert.False(Active("IAPSuccess"));
    }
}
