// Stand-in for UnityEngine.Quaternion: a rotation, kept as its Euler angles. Multiplying adds the angles,
// which is exact for turns about one axis, the only kind the game makes.
namespace UnityEngine
{
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return Euler(a.eulerAngles.x + b.eulerAngles.x, a.eulerAngles.y + b.eulerAngles.y, a.eulerAngles.z + b.eulerAngles.z);
        }
    }
}
