// Stand-in for TextMesh Pro: the namespace the SDK's ad items import; they call nothing in it.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
    }
}
