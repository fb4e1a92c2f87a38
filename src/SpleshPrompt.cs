/*
 * Shows splashScreen at start and hides it on whichever comes first: the timer running out, the
 * "rewardedVideo" ad placement becoming ready, or a call to either button handler. The first two
 * also store 1 under "Splashads" in PlayerPrefs, and OnDestroy stores 0.
 */
using UnityEngine;
using UnityEngine.Advertisements;

//<summary>
//This Class Handles The Splice Prompt on Start Up
//</summary>
public partial class SpleshPrompt : MonoBehaviour
{
    [Header("Splash Screen")]
    public GameObject splashScreen;
    public float timer;

    private bool startup;

    void Start()
    {
        Debug.Log("Splash:" + PlayerPrefs.GetInt("Splashads"));

        // startup is false on a new component, so this branch shows the splash.
        if (startup == false)
        {
            splashScreen.SetActive(true);
        }
        else
        {
            splashScreen.SetActive(false);
        }
    }

    private void Update()
    {
        if(timer >= 0)
        {
            timer -= Time.deltaTime;
        }

        //Counting down
        if(timer <= 0f && startup == false)
        {
            splashScreen.SetActive(false);
            // Clamps the slightly negative timer left by the countdown above.
            timer = 0;
            startup = true;
            PlayerPrefs.SetInt("Splashads", 1);
        }

        // The startup check means an ad becoming ready after the splash has closed has no effect.
        if (Advertisement.IsReady("rewardedVideo") && startup == false)
        {
            if (splashScreen != null)
            {
                splashScreen.SetActive(false);
                startup = true;
                PlayerPrefs.SetInt("Splashads", 1);
            }
        }
    }

    private void OnDestroy()
    {
        PlayerPrefs.SetInt("Splashads", 0);
    }
    

    public void Nothanks()
    {
        startup = true;
        splashScreen.SetActive(false);
       

    }

    public void Yes_sure()
    {
        startup = true;
        splashScreen.SetActive(false);
    }





}
