// Stand-in for UnityEngine.Quaternion: a rotation. The stand-in's transforms keep none, so the game's only
// rotation is the identity.
namespace UnityEngine
{
    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }
}
