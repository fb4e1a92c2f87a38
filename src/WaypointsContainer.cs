/*
 * In the editor, draws the waypoint list as spheres joined by green lines, closing the loop back
 * to the first waypoint. When ForAnimation is on, it links each waypoint's TriggerNext.Next to the
 * following waypoint during gizmo drawing, and adds a kinematic, gravity-free Rigidbody to this
 * object at start.
 */
using UnityEngine;
using UnityEngine.AI;
using EVP;

public partial class WaypointsContainer : MonoBehaviour
{
    [Header("Waypoints")]
    public System.Collections.Generic.List<Transform> waypoints;
    public bool ForAnimation;

    //Draws Waypoints
    void OnDrawGizmos()
    {
        for (int i = 0; i < waypoints.Count; i++)
        {
            Gizmos.color = new Color(0f, 1f, 1f, 0.3f);
            Gizmos.DrawSphere(waypoints[i].transform.position, 0.5f);
            Gizmos.DrawWireSphere(waypoints[i].transform.position, 2f);

            // A segment is drawn only when both of its end waypoints are assigned.
            if (i < waypoints.Count - 1 && waypoints[i] && waypoints[i + 1] && waypoints.Count > 0)
            {
                Gizmos.color = Color.green;

                
                if (i < waypoints.Count - 1)
                {
                    Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);
                }


                // The closing line from the last waypoint to the first is drawn again on every
                // step with i below Count - 2, so it needs at least three waypoints; with four it
                // is drawn at i = 0 and 1.
                if (i < waypoints.Count - 2)
                {
                    Gizmos.DrawLine(waypoints[waypoints.Count - 1].position, waypoints[0].position);
                }
            }
        }

        if (ForAnimation)
        {
            for (int i = 0; i < waypoints.Count; i++)
            {
                if (i < waypoints.Count)
                {
                    if (i < waypoints.Count - 1)
                    {
                        // Each waypoint except the last needs a TriggerNext component; the last
                        // one's Next is left unchanged. The links are rewritten every time gizmos
                        // are drawn.
                        waypoints[i].GetComponent<TriggerNext>().Next = waypoints[i + 1].gameObject;
                    }
                }
            }
        }
    }


    //Adds a kinematic Rigidbody when used for animation.
    void Start()
    {
        if (ForAnimation)
        {
            Rigidbody body = this.gameObject.AddComponent<Rigidbody>();
            // A kinematic body is not moved by forces, and gravity is turned off as well.
            body.isKinematic = true;
            body.useGravity = false;
        }
    }


}
