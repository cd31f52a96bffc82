// Stand-in for UnityEngine.UI.Image: the sprite it shows (plain state).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
    }
}
