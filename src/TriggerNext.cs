/*
 * Makes a box collider a trigger that seats arriving objects or counts them at a drop-off, and
 * drives ManagerOnTruck's door flag and UI panels from that count. Each entering object is
 * appended to Passanger and paired with the SittingPosition slot of the same index. The list
 * starts over when full, and it is cleared on enable, on disable and when the last child leaves.
 */
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.UI;
using DG.Tweening;



[RequireComponent(typeof(BoxCollider))]
public partial class TriggerNext : MonoBehaviour
{
    [Header("Passanger Seats")]
    public bool Sit;
    public bool StopDrop;
    /// <summary>
    /// Number of seated objects that completes boarding.
    /// </summary>
    public int count;
    public System.Collections.Generic.List<GameObject> SittingPosition;

    [Header("Path")]
    public GameObject Next;
    /// <summary>
    /// Read by SObjController: a value of 4 makes an arriving follower copy this trigger's rotation
    /// and take ClipTrigg as its ClipNum.
    /// </summary>
    public int ClipTrigg;

    [Header("Debug")]
    public bool DebugTest;

    private System.Collections.Generic.List<GameObject> Passanger = new System.Collections.Generic.List<GameObject>();
    private Collider m_ObjectCollider;
    private int DropPassCount;

    void OnEnable()
    {
        Passanger.Clear();

    }

    void OnDisable()
    {
        Passanger.Clear();

    }

    void OnTransformChildrenChanged()
    {

        if (transform.childCount == 0)
        {
            Passanger.Clear();

        }
    }

    void Start()
    {
        m_ObjectCollider = GetComponent<Collider>();
        // Forces trigger mode so that OnTriggerEnter fires for entering colliders.
        if (!m_ObjectCollider.isTrigger)
        {
            m_ObjectCollider.isTrigger = true;
        }
    }


    void OnTriggerEnter(Collider other)

    {
        if (other.gameObject.GetComponent<SinglePlayer>() && Sit)
        {
            // The slot index is Passanger.Count - 1 after the add. With three seats, the fourth
            // arrival clears the list and takes slot 0 again, but that path sets neither target
            // nor ClipNum. At least one SittingPosition is required, and the entering object must
            // also carry SObjController.
            if (Passanger.Count < SittingPosition.Count)
            {
                Passanger.Add(other.gameObject);
                Passanger[Passanger.Count - 1].GetComponent<SObjController>().target = SittingPosition[Passanger.Count - 1].transform;

                Passanger[Passanger.Count - 1].gameObject.transform.position = SittingPosition[Passanger.Count - 1].transform.position;
                Passanger[Passanger.Count - 1].gameObject.transform.rotation = SittingPosition[Passanger.Count - 1].transform.rotation;
                Passanger[Passanger.Count - 1].GetComponent<SinglePlayer>().ClipNum = 4;
            }
            else
            {
                Passanger.Clear();
                Passanger.Add(other.gameObject);
                Passanger[Passanger.Count - 1].gameObject.transform.position = SittingPosition[Passanger.Count - 1].transform.position;
                Passanger[Passanger.Count - 1].gameObject.transform.rotation = SittingPosition[Passanger.Count - 1].transform.rotation;
            }
            // Under AutoDoor, the door opens when an object arrives while fewer than count are
            // seated.
            if (MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().AutoDoor && MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().DoorOn == false && Passanger.Count < count)
            {
                MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().DoorOn = true;

            }
            // Boarding finishes exactly when the seated number reaches count. With AutoDoor, the
            // door closes and the game panel returns; otherwise the Drop panel is shown.
            if (Passanger.Count == count)
            {
                if (MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().AutoDoor)
                {
                    MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().PassangerView.SetActive(false);
                    MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().DoorOn = false;
                    UIManager.Instance.SetPanel("GamePanel");
                    MissionManager.instance.PassangerCamera();
                }
                else
                {
                    UIManager.Instance.SetPanel("Drop");
                }

            }

        }

        // If both Sit and StopDrop are set, an object carrying both components is added once in
        // each branch.
        if (other.gameObject.GetComponent<SObjController>() && StopDrop)
        {
            if (Passanger.Count < SittingPosition.Count)
            {
                Passanger.Add(other.gameObject);
                Passanger[Passanger.Count - 1].GetComponent<SObjController>().target = SittingPosition[Passanger.Count - 1].transform;
                if (DebugTest)
                {
                    Debug.Log("Passanger index = " + (Passanger.Count - 1));
                }
            }
            else
            {
                Passanger.Clear();
                Passanger.Add(other.gameObject);
            }
            if (MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().DoorOn)
            {
                // While the door is open, the second drop-off arrival calls LevelCompleteData and
                // the fourth closes the door.
                if (Passanger.Count == 2)
                {
                    MissionManager.instance.LevelCompleteData();
                }
                if (Passanger.Count >= 4)
                {
                    MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().DoorOn = false;
                }
            }
            if (DropPassCount < 0)
            {
                DropPassCount = 0;
            }
        }
    }
}
