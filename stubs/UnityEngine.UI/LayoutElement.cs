// Stand-in for UnityEngine.UI.LayoutElement: whether layout groups place the object (plain state).
namespace UnityEngine.UI
{
    public class LayoutElement : MonoBehaviour
    {
        public bool ignoreLayout;
    }
}
