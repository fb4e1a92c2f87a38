using UnityEngine;

//<summary>
//The mission table: GMissionLevels[LevelType].MissionIndex[LevelNum].
//</summary>

// One mission type (a list of levels).
[System.Serializable]
public class MissionType
{
    public MissionLevel[] MissionIndex;
}

// One level of a mission: its time limit in seconds, trailer, rewards and points.
[System.Serializable]
public class MissionLevel
{
    public float Timers;
    public int TrailerNum;
    public string Distance;
    public float ExpPoints;
    public float CashPoints;
    public string Passenger;
    public GameObject DropPoint;
    public GameObject PickUpPoint;
}
