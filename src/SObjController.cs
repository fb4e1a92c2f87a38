/*
 * Moves an object toward a target transform every frame and sets SinglePlayer.ClipNum from its
 * distance to that target. The P key or StartPassage chooses a target from the player's
 * ManagerOnTruck, and the O key or StartPassage turns following on. Trigger zones carrying
 * TriggerNext either hand the object on to their Next node or become its parent.
 */
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.UI;
using DG.Tweening;
using ControlFreak2;

public partial class SObjController : MonoBehaviour
{
    [Header("Follow")]
    public Transform target;
    public float speed;
    public float disArea;
    public bool FollowOnDrop;

    private bool FollowOn;
    private float dis;

    void OnEnable()
    {
        if (!target)
        {
        }
    }

    void Update()
    {
        if (CF2Input.GetKeyDown(KeyCode.O))
        {
            FollowOn = !FollowOn;
        }

        if (CF2Input.GetKeyDown(KeyCode.P))
        {
            if (!FollowOnDrop)
            {
                // When no Follow object is set, the player transform itself is used, so P always
                // yields a target; otherwise the first child of the Follow object is taken.
                if (MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().Follow)
                {
                    target = MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().Follow.transform.GetChild(0);
                }
                else
                {
                    target = MissionManager.instance.PlayerIns.transform;
                }
            }
            else
            {
                if (MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().FollowDrop)
                {
                    target = MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().FollowDrop.transform.GetChild(0);
                }
                else
                {
                    target = MissionManager.instance.PlayerIns.transform;
                }
            }
        }
        if (FollowOn && target)
        {
            CheckTargetDis();
           
        }
    }

    /// <summary>
    /// Moves before measuring, so dis is the distance after this frame's step. For example, with
    /// speed 4, a 0.02 s frame and disArea 0.5, an object 0.55 away moves 0.08 and ends 0.47 away,
    /// so the arrival branches below fire in the same frame.
    /// </summary>
    void CheckTargetDis()
    {

        FollowPath();
        dis = Vector3.Distance(transform.position, target.transform.position);
        transform.LookAt(target);

        // A target without TriggerNext ends the walk: the object snaps onto it and stops
        // following. With AutoDoor on, the object is destroyed five seconds later.
        if (dis <= disArea && !target.GetComponent<TriggerNext>())
        {
            GetComponent<SinglePlayer>().ClipNum = 5;
            transform.position = target.position;
            transform.rotation = target.rotation;
            FollowOn = false;
            if (MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().AutoDoor)
            {
                
                Destroy (gameObject, 5f);
            }
        }
        else if (dis <= disArea && target.GetComponent<TriggerNext>().ClipTrigg != 4)
        {
            // This branch is reached within range only when the target has a TriggerNext, so
            // GetComponent above cannot return null. The object snaps but keeps following.
            GetComponent<SinglePlayer>().ClipNum = 5;
            transform.position = target.position;
            transform.rotation = target.rotation;
        }

        if (target && target.GetComponent<TriggerNext>())
        {
            // With ClipTrigg 4, only the rotation is copied and ClipNum takes the trigger's value;
            // beyond disArea, ClipNum becomes 2.
            if (target.GetComponent<TriggerNext>().ClipTrigg == 4 && dis <= disArea)
            {
                GetComponent<SinglePlayer>().ClipNum = target.GetComponent<TriggerNext>().ClipTrigg;
                transform.rotation = target.rotation;
            }
            else if (dis > disArea)
            {
                GetComponent<SinglePlayer>().ClipNum = 2;
            }
        }
    }

    public void FollowPath()
    {
        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target.position, step);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Follow" || other.GetComponent<TriggerNext>())
        {
            if (other.GetComponent<TriggerNext>() && other.GetComponent<TriggerNext>().Next)
            {
                target = other.GetComponent<TriggerNext>().Next.transform;
            }
            else
            {
                transform.parent = other.gameObject.transform;
            }
        }
    }

    public void StartPassage()
    {
        if (!FollowOnDrop)
        {
            // Unlike the P key, there is no fallback here: Follow or FollowDrop must be set and
            // must have a child.
            target = MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().Follow.transform.GetChild(0);

        }
        else
        {
            target = MissionManager.instance.PlayerIns.GetComponent<ManagerOnTruck>().FollowDrop.transform.GetChild(0);

        }
        FollowOn = true;
    }
}
