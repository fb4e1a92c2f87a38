// Stand-in for the ad services the scripts call (IronSource plugin, interstitial and rewarded-video
// buttons, the chart_Ads manager): plain classes that print what was asked for. No ad network.
using UnityEngine;

public static class IronSource
{
    public static string pluginVersion()
    {
        return "stand-in";
    }
}

public class ShowInterstitialScript
{
    public static ShowInterstitialScript instance = new ShowInterstitialScript();

    // How many interstitials were asked for.
    public int Requests;

    public void ShowInterstitialButtonClicked()
    {
        Requests++;
        Debug.Log("Interstitial requested");
    }
}

public class ShowRewardedVideoScript
{
    public static ShowRewardedVideoScript instance = new ShowRewardedVideoScript();

    public void ShowRewardedVideoButtonClicked()
    {
        UnityAdsExample.instance.ShowRewardedAd();
    }
}

public class chart_Ads
{
    public static chart_Ads Instance = new chart_Ads();

    public bool IsGamePromptUsed;
    public bool IsVehiclePromptUsed;
    public bool IsLevelPromptUsed;
    public bool IsSceneLoading;

    // How many ads were asked for.
    public int Requests;

    public void ShowAds()
    {
        Requests++;
        Debug.Log("Ad requested");
    }
}
