/*
 * Runs two clocks from Update: a countdown held in minutes and seconds, which stops and sets
 * failed when both reach zero, and an elapsed total in _thetimetaken, which grows while startTime
 * or the countdown is on. ReturnSecondsToMinutes and ConvertSecondsToMinutes write their split
 * into the same minutes and seconds fields, so calling either while the countdown runs changes the
 * countdown. ResetTImer zeroes the countdown fields and the text only.
 */
using UnityEngine;
using UnityEngine.UI;

//<summary>
//This Class Does the Game Timer.
//</summary>

public partial class GameTimer : MonoBehaviour
{
    [Header("Timer")]
    public bool startCounter;
    public bool startTime;
    public bool failed;
    public float minutes;
    public float seconds;
    public float _thetimetaken;
    public string timerText;

    private int ms;
    private string CompleteTime;

    public void Update()
    {

        //Test Purpose
        if (startCounter == true)
        {
            GameTime();
        }

        //Test Purpose
        if (startTime == true)
        {
            GamePlayTime();
        }

    }


    //<summary>
    //Do the timing and clock in seconds.
    //</summary>
    public void ConvertSecondsToMinutes(float _totalSeconds)
    {
        int totalSeconds = (int)_totalSeconds;

        // The fractional part becomes milliseconds: 125.75 gives ms 750, seconds 5 and minutes 2.
        ms = (int)(_totalSeconds * 1000) % 1000;

        seconds = totalSeconds % 60;

        minutes = totalSeconds / 60;

        // Each conversion clears the elapsed total as a side effect.
        _thetimetaken = 0f;
    }


    //<summary>
    //Check the time it took for the player to play.
    //</summary>
    void GamePlayTime()
    {
        if (startTime == true)
        {
            _thetimetaken += Time.deltaTime;
        }
    }

    
    //<summary>
    //Test Purpose: Function is a timeout mechanism.
    //</summary>
    void GameTime()
    {
        if (startCounter == true)
        {
            if (seconds > 0f)
            {

                // Seconds can drop slightly below zero here; the next frame's branches handle
                // that.
                seconds -= Time.deltaTime;

                _thetimetaken += Time.deltaTime;

                ms = (int)(seconds * 1000) % 1000;
            }
            else if ((seconds == 0|| seconds < 0) && minutes > 0)
            {
                // Borrows a minute: seconds restart at 60 and minutes drop by one.
                seconds = 60;

                minutes -= 1;
            }
            else if ((seconds == 0 || seconds < 0) && minutes == 0)
            {
                // At zero minutes with no seconds left, the countdown stops and failure is
                // flagged; the formatting below still runs this frame.
                startCounter = false;

                 timerText = "00 : 00";

                failed = true;
            }
        }

        //Convet to UI TEXT
        if (minutes < 10 && seconds >= 9.5f)
        {
            // The 9.5 threshold matches the rounding of "f0": 9.4 prints as "9" and gets a padding
            // zero, so minutes 3 and seconds 9.4 give "03 : 09", while 9.6 prints as "10" and
            // needs none.
            timerText = "0" + minutes.ToString() + " : " + seconds.ToString("f0");
        }
        else if (minutes > 9 && seconds < 9.5f)
        {
            timerText = minutes.ToString() + " : 0" + seconds.ToString("f0");
        }
        else if (minutes < 10 && seconds < 9.5f)
        {
            timerText = "0" + minutes.ToString() + " : 0" + seconds.ToString("f0");
        }
        else
        {
            timerText = minutes.ToString() + " : " + seconds.ToString("f0");
        }
    }


    
    //<summary>
    //Reset the timing and clock.
    //</summary>
    public void ResetTImer()
    {
        timerText = "00 : 00";

        seconds = 0f;

        minutes = 0f;
    }



    //<summary>
    //Returns the seconds in Minutes.
    //</summary>
    public string ReturnSecondsToMinutes()
    {
        // Elapsed time is truncated to whole seconds, so thresholds of 9 and 10 are enough here:
        // 754.8 gives minutes 12, seconds 34 and "12 : 34".
        int totalSeconds = (int)_thetimetaken;

        ms = (int)(_thetimetaken * 1000) % 1000;

        seconds = totalSeconds % 60;

        minutes = totalSeconds / 60;

       
        if (minutes < 10 && seconds > 9)
        {
            CompleteTime = "0" + minutes.ToString() + " : " + seconds.ToString("f0");
        }
        else if (minutes > 9 && seconds < 10)
        {
            CompleteTime = minutes.ToString() + " : 0" + seconds.ToString("f0");
        }
        else if (minutes < 10 && seconds < 10)
        {
            CompleteTime = "0" + minutes.ToString() + " : 0" + seconds.ToString("f0");
        }
        else
        {
           CompleteTime = minutes.ToString() + " : " + seconds.ToString("f0");
        }


        return CompleteTime;
    }
}
