// Stand-in for UnityEngine.Collider2D and Collision2D: physics is not simulated; the host delivers the
// triggers.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}
