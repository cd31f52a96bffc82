// Stand-in for Spine's SkeletonGraphic (a UI skeleton animation): the starting animation, loop and speed as
// plain state; nothing is drawn, so Initialize has nothing to rebuild.
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : Graphic
    {
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;

        public void Initialize(bool overwrite)
        {
        }
    }
}
