// Stand-in for UnityEngine.SpriteRenderer: whether the sprite is drawn and its tint (plain state).
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Color color = Color.white;
    }
}
