// Stand-in for DOTween Pro (DG.Tweening.DOTweenAnimation): the tween component the scripts play
// forward, backwards or restart. Nothing is animated; it records which way the tween last ran.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        // "Forward", "Backwards" or "Restart"; empty until the tween is first played.
        public string LastPlay = "";

        public void DOPlayForward()
        {
            LastPlay = "Forward";
        }

        public void DOPlayBackwards()
        {
            LastPlay = "Backwards";
        }

        public void DORestart()
        {
            LastPlay = "Restart";
        }
    }
}
