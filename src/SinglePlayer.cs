using UnityEngine;
using DG.Tweening;

public partial class SinglePlayer : MonoBehaviour
{
    void Start()
    {
        if (!animator)
        {
            animator = GetComponent<Animator>();
        }
    }
    void LateUpdate()
    {
     
        animator.SetInteger(ControllerName, ClipNum);
    }
}
