/*
 * Logs when this object's renderer becomes visible or invisible to any camera, but only while
 * DebugON is set. Unity calls both handlers itself, and in the editor the scene-view camera counts
 * too.
 */
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.UI;
using DG.Tweening;

public partial class VisibleManager : MonoBehaviour
{
    [Header("Visibility")]
    public MeshRenderer ThisMesh;
    public bool DebugON;

    void OnBecameVisible()
    {
        if (DebugON)
        {
            Debug.Log("Visible1");
        }

    }

    void OnBecameInvisible()
    {
        if (DebugON)
        {

            Debug.Log("InVisible1");
        }
    }

    void update()
    {
        if (ThisMesh.isVisible == true)
        {
            if (DebugON)
            {

                Debug.Log("Visible");
            }
        }
        else
        {
            if (DebugON)
            {

                Debug.Log("InVisible");
            }
        }
    }

}
