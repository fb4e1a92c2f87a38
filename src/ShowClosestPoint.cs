/*
 * Draws editor gizmos: a solid sphere at location and a wire sphere at the point of this object's
 * collider nearest to it, both of radius 1.
 */
using UnityEngine;


public partial class ShowClosestPoint : MonoBehaviour
{
    [Header("Closest Point")]
    public Transform location;
    public bool DebugOn;

    private Collider collider;
    private Vector3 closestPoint;

    public void OnDrawGizmos()
    {
        if (GetComponent<Collider>())
        {
            collider = GetComponent<Collider>();
        }
        if (!collider) return;


        
        if (collider)
        {
            // If location lies inside the collider, ClosestPoint returns that position itself.
            closestPoint = collider.ClosestPoint(location.position);

            if(DebugOn == true)
            {
                Debug.Log(closestPoint);
            }

            Gizmos.DrawSphere(location.position, 1f);


            Gizmos.DrawWireSphere(closestPoint, 1.0F);

            

        }
    }
}
