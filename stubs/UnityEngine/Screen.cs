// Stand-in for UnityEngine.Screen: the size in pixels of a phone screen held upright.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }
}
