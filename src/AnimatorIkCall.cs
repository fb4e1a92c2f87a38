using UnityEngine;

public partial class AnimatorIkCall : MonoBehaviour
{
    void Start()
    {
        // Caches the Animator on this GameObject; null if none is attached.
        animator = GetComponent<Animator>();
    }
}
