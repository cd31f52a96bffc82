// Stand-in for UnityEngine.Collider2D (and its box, circle and capsule shapes) and Collision2D: physics is
// not simulated; the host delivers the triggers.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }
}
