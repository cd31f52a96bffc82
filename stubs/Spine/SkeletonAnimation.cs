// Stand-in for spine-unity's SkeletonAnimation (a world-space skeleton animation): the animation playing
// and whether it loops, as plain state; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public bool loop;

        public string AnimationName { get; set; }
    }
}
