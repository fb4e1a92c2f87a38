using UnityEngine;
using DG.Tweening;

public partial class TriggerTag : MonoBehaviour
{
    [Header("Door Animation")]
    public DOTweenAnimation Target;
    public bool DoorActive;

    private bool DoorOn;

    void Start()
    {
        DoorOn = false;
    }

    
    //Determines if the Player can use the Trigger on Animation for doors
    void OnEnable()
    {
        // Doors react only when FreeModeOn is 1. DoorActive is never cleared here, so re-enabling
        // outside free mode keeps an earlier true.
        if (PlayerPrefs.GetInt("FreeModeOn") == 1)
        {
            DoorActive = true;
        }
    }


    //On Trigger enter start door animation
    void OnTriggerEnter(Collider other)
    {
        // Only an object tagged "mainTruck" opens the door on enter and closes it on exit.
        if(DoorActive == true && other.gameObject.tag == "mainTruck")
        {
            DoorOn = true;
            PlayAnime();
        }
    }


    //On Trigger exit start door animation
    void OnTriggerExit(Collider other)
    {
        if (DoorActive == true && other.gameObject.tag == "mainTruck")
        {
            DoorOn = false;
            PlayAnime();
        }
    }
    

    //Handles the Door Animation
    void PlayAnime()
    {
        if (DoorOn == true)
        {
            Target.DOPlayForward();
        }
        else
        {
            Target.DOPlayBackwards();
        }
    }

}
