using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the start does, on an empty PlayerPrefs store, and reads the scene.
public static class Game
{
    public static void Start(bool truckProject = true)
    {
        Scenes.Register(truckProject);
        Host.Reset(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
        chart_Ads.Instance = new chart_Ads();
        ShowInterstitialScript.instance = new ShowInterstitialScript();
        Advertisement.Reset();
        UnityPurchasing.Reset();
        Host.Load(0);
        Host.Frames(5);
    }

    // Launches again on the PlayerPrefs the last run saved.
    public static void Relaunch()
    {
        Application.Quit();
        Host.Reset(Host.DataPath);
        Host.Load(0);
        Host.Frames(5);
    }

    // Level select to the play scene, as a player does.
    public static void Play(int level)
    {
        Run("click MissionManager SelectLevel " + level, "click MissionManager freeCoinWatch false", "frames 120");
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    public static GameObject Find(string name) => Commands.Find(name);
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static bool Active(string name) => Find(name).activeInHierarchy;
    public static bool Logged(string text) => Host.Log.Any(l => l.Contains(text));
}
