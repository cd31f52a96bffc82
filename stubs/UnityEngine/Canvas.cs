// Stand-in for UnityEngine.Canvas: the sorting layer a canvas draws in (plain state); nothing is laid out,
// so forcing a canvas update has nothing to do.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public string sortingLayerName = "Default";

        public static void ForceUpdateCanvases()
        {
        }
    }
}
