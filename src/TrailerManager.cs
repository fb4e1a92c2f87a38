/*
 * Chooses which trailer load, center of mass and wheel set a truck shows. SetTrailer stores an
 * index and calls TrailerActive; OnEnable calls TrailerActive1 when ActiveTrailer is set, which
 * shows the same loader and wheels but does not set TruckManager.TailerActive or the center of
 * mass. CurrentTrailer indexes PlayerLoader, TrailerCount and TrailerWheelActive, so each must
 * have an entry for every index used. TrailerOn and TrailerOff only toggle Trailer and the flag on
 * TruckManager.
 */
using UnityEngine;

//<summary>
//This Class Handles the behaviour for the trailer system. Such as attaching other trailers and manipulating center of mass.
//</summary>

public partial class TrailerManager : MonoBehaviour
{
    [Header("Trailer")]
    public GameObject Trailer;
    public bool ActiveTrailer;
    public int CurrentTrailer;
    public ManagerOnTruck TruckManager;
    public GameObject[] PlayerLoader;
    public int[] TrailerCount;

    [Header("Center Of Mass")]
    public GameObject Com1;
    public GameObject Com2;

    [Header("Trailer Wheels")]
    public int[] TrailerWheelActive;
    public GameObject[] wheelsActive1;
    public GameObject[] wheelsActive2;
    public GameObject[] wheelsActive3;
 
    void OnEnable()
    {
        if(ActiveTrailer == true)
        {
            TrailerActive1();
        }
    }


    //What Trailer is on?
    public void TrailerOn()
    {
        Trailer.SetActive(true);
        // Keeps the flag on TruckManager in step with the trailer's visibility.
        TruckManager.TailerActive = true;
    }
    

    public void TrailerOff()
    {
        Trailer.SetActive(false);
        TruckManager.TailerActive = false;
    }


    //Activate the Trailer from this Script
    public void SetTrailer(int num)
    {
        // The index is not range-checked; one past the end of any of the three arrays throws
        // inside TrailerActive, after Trailer has been shown and the loaders hidden.
        CurrentTrailer = num;
        TrailerActive();
    }


    //Update for the trailer to be displayed in the Garage.
     void TrailerActive()
    {

        TruckManager.TailerActive = true;

        if (Trailer.activeInHierarchy == false)
        {
            Trailer.SetActive(true);
        }
        
        // Hides every loader first, so the single activation at the end leaves exactly one shown.
        foreach (GameObject d in PlayerLoader)
        {

            if (d.activeInHierarchy == true)
            {
                d.SetActive(false);
            }

        }

        
        // The center of mass is changed only on an object tagged "Player": a TrailerCount entry of
        // 0 picks Com1, any other value Com2. Trailer needs an RCCTruckTrailer component for this.
        if (this.gameObject.tag == "Player")
        {
            if (TrailerCount[CurrentTrailer] == 0)
            {
                Trailer.GetComponent<RCCTruckTrailer>().centerOfMass = Com1.transform;
            }
            else
            {
                Trailer.GetComponent<RCCTruckTrailer>().centerOfMass = Com2.transform;
            }
        }
       


        //Wheel Check!
        if (TrailerWheelActive[CurrentTrailer] == 0)
        {
            // TrailerWheelActive picks one of three wheel groups: 0 shows wheelsActive1, 1 shows
            // wheelsActive2, and any other value, such as 2 or -1, shows wheelsActive3; the other
            // two groups are hidden.
            foreach (GameObject d in wheelsActive1)
            {
                d.SetActive(true);
            }

            foreach (GameObject d in wheelsActive2)
            {
                d.SetActive(false);
            }

            foreach (GameObject d in wheelsActive3)
            {
                d.SetActive(false);
            }
        }
        else if(TrailerWheelActive[CurrentTrailer] == 1)
        {
            foreach (GameObject d in wheelsActive1)
            {
                d.SetActive(false);
            }

            foreach (GameObject d in wheelsActive2)
            {
                d.SetActive(true);
            }

            foreach (GameObject d in wheelsActive3)
            {
                d.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject d in wheelsActive1)
            {
                d.SetActive(false);
            }

            foreach (GameObject d in wheelsActive2)
            {
                d.SetActive(false);
            }

            foreach (GameObject d in wheelsActive3)
            {
                d.SetActive(true);
            }
        }


        // The chosen loader is shown last, after the wheels are set.
        PlayerLoader[CurrentTrailer].SetActive(true);
    }


    //A function is used when trailer is on
    void TrailerActive1()
    {
        // Runs from OnEnable, so it uses whatever CurrentTrailer holds at that moment, from the
        // inspector or an earlier SetTrailer.
        if (Trailer.activeInHierarchy == false)
        {
            Trailer.SetActive(true);
        }

        foreach (GameObject d in PlayerLoader)
        {

            if (d.activeInHierarchy == true)
            {
                d.SetActive(false);
            }

        }

        // Same wheel-group rule as in TrailerActive.
        if (TrailerWheelActive[CurrentTrailer] == 0)
        {
            foreach (GameObject d in wheelsActive1)
            {
                d.SetActive(true);
            }

            foreach (GameObject d in wheelsActive2)
            {
                d.SetActive(false);
            }

            foreach (GameObject d in wheelsActive3)
            {
                d.SetActive(false);
            }
        }
        else if (TrailerWheelActive[CurrentTrailer] == 1)
        {
            foreach (GameObject d in wheelsActive1)
            {
                d.SetActive(false);
            }

            foreach (GameObject d in wheelsActive2)
            {
                d.SetActive(true);
            }

            foreach (GameObject d in wheelsActive3)
            {
                d.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject d in wheelsActive1)
            {
                d.SetActive(false);
            }

            foreach (GameObject d in wheelsActive2)
            {
                d.SetActive(false);
            }

            foreach (GameObject d in wheelsActive3)
            {
                d.SetActive(true);
            }
        }

        PlayerLoader[CurrentTrailer].SetActive(true);

    }

}
