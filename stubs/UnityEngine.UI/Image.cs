// Stand-in for UnityEngine.UI.Image: the sprite it shows and how much of it is filled (plain state).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}
