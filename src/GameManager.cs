using UnityEngine;
using System.Collections.Generic;
using EVP;

//<summary>
//This Class Takes Care of the Entities Within the Game.
//</summary>
public partial class GameManager : MonoBehaviour
{
    [Header("Entities")]
    public List<GameObject> Entities;
    public float maxDistance;
    public float testCount;

    private int i;
    private float CallBack;
    private string TestData;
    private float distance;
    
    void Start()
    {
        // All entities start inactive, and AIManager turns on only those near the player once the
        // game starts.
        i = 0;
        while (i < Entities.Count)
        {
            if (Entities[i].activeInHierarchy)
            {
                Entities[i].SetActive(false);
            }

            i++;
        }
    }


    //<summary>
    //Callback function to Manage entites.
    //<summary>
    void Update()
    {

        // Time.time % testCount is at or below 0.5 for the first half second of every
        // testCount-second cycle. With testCount 5 the check runs during 0–0.5 s, 5–5.5 s and so
        // on, not every frame.
        CallBack = Time.time % testCount; //smaller the bigger the frames jitter

        TestData = CallBack.ToString();

        if (MissionManager.instance.StartGame == true && CallBack <= 0.5f)
        {
            AIManager();
        }
  
    }


    public void GetEntities()
    {
        // The list is rebuilt from scratch from every VehicleController found in the scene.
        Entities = new List<GameObject>();
        var AiCars = FindObjectsOfType<VehicleController>();

        foreach (VehicleController ai in AiCars)
        { Entities.Add(ai.gameObject); }
    }


    void AIManager()
    {
        i = 0;

        while (i < Entities.Count)
        {
            //Get the Distance from the player to the entities in the scene then move them if there is a distance issue
            distance = Vector3.Distance(MissionManager.instance.PlayerIns.transform.position, Entities[i].transform.position);

            // At maxDistance or beyond a car is turned off, and inside it is turned on. The
            // activeInHierarchy checks avoid calling SetActive when the state is already right.
            if (distance >= maxDistance)
            {
                if (Entities[i].activeInHierarchy)
                {
                    Entities[i].SetActive(false);
                }
            }
            else
            {
                if (Entities[i].activeInHierarchy == false)
                {
                    Entities[i].SetActive(true);
                }
            }

            i++;
        }
  
    }
        
}
