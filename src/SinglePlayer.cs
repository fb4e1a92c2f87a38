/*
 * Copies ClipNum into the Animator integer named ControllerName every LateUpdate, after other
 * scripts' Update calls have set it.
 */
using UnityEngine;
using DG.Tweening;

public partial class SinglePlayer : MonoBehaviour
{
    [Header("Animation")]
    public Animator animator;
    public string ControllerName;
    public int ClipNum;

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
