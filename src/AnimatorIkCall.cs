/*
 * Caches the Animator component found on this GameObject when Start runs.
 */
using UnityEngine;

public partial class AnimatorIkCall : MonoBehaviour
{
    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }
}
