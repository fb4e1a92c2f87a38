using System.Collections.Generic;
using UnityEngine;

//<summary>
//This Class Holds the Player Vehicles and Selects the one in use.
//</summary>
public class VehicleManager : MonoBehaviour
{
    [Header("Player Vehicles")]
    public List<GameObject> vehicles;
    public List<RCCCarController> VehicleRef;
    public int m_currentVehicleIdx;

    //Makes the vehicle at index the current one and turns it on
    public void SelectVehicle(int index)
    {
        m_currentVehicleIdx = index;
        vehicles[index].SetActive(true);
    }

    //Turns every vehicle off, so only the one selected afterwards is on
    public void GameStart()
    {
        foreach (GameObject vehicle in vehicles)
        {
            vehicle.SetActive(false);
        }
    }
}
