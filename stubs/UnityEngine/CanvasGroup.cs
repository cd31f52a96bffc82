// Stand-in for UnityEngine.CanvasGroup: whether a group of UI objects takes pointer hits (plain state).
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }
}
