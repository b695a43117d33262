// Stand-in for the DOTween asset's DOTweenAnimation (DG.Tweening): a plain animation component
// that only keeps which way it last played.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public bool isBackwards { get; private set; }

        public void DORestart(bool fromHere = false)
        {
            isBackwards = false;
        }

        public void DOPlayBackwards()
        {
            isBackwards = true;
        }
    }
}
