using UnityEngine;

//<summary>
//This Class Takes Care of the Frame Rate Counter
//</summary>

public partial class FrameRateCounter: MonoBehaviour
{
    private float deltaTime;
    private float MiliSec;
    private float fps;
    private string FrameText;

    void Update()
    {
        //This will Get the Time between frames and age it out 
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;


        FRCounter();
    }
    

    //Function Handles the Frame Rate Counter 
    void FRCounter()
    {
        // This is a smoothed average: each frame moves deltaTime 10% toward the latest frame time.
        // At a steady 0.02 s it reads 20.0 ms (50 fps).
        MiliSec = deltaTime * 1000;
        fps = 1 / deltaTime;
        FrameText = string.Format("{0:0.0} ms ({1:0.} fps)", MiliSec, fps);
    }


    
    
}
