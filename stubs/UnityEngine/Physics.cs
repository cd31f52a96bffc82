// Stand-in for UnityEngine.Collider2D: physics is not simulated; the host delivers the triggers.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }
}
