// Stand-in for UnityEngine.AndroidJavaClass and AndroidJavaObject: the stand-in does not run on Android, so
// making one throws, as Unity does where Android Java is not available.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected AndroidJavaObject()
        {
            throw Unavailable();
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw Unavailable();
        }

        public T Get<T>(string fieldName)
        {
            throw Unavailable();
        }

        public T GetStatic<T>(string fieldName)
        {
            throw Unavailable();
        }

        private static Exception Unavailable()
        {
            return new NotSupportedException("Android Java is not available off Android");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
