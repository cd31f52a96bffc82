// Stand-in for UnityEngine.Mathf: the float maths the game calls.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }
}
