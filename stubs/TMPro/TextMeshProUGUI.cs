// Stand-in for TextMesh Pro: the SDK's ad items import its namespace but call nothing in it yet.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
    }
}
