using UnityEngine;

//<summary>
//This Class is on the Pickup and Drop markers: the truck starts a mission at a pickup and ends it at a drop.
//</summary>
public class MissionMarker : MonoBehaviour
{
    [Header("Marker")]
    public bool PickUp;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "mainTruck")
        {
            if (PickUp)
            {
                MissionManager.instance.MissionStart();
            }
            else if (MissionManager.instance.MissionActive)
            {
                MissionManager.instance.MissionEnd();
            }
        }
    }
}
