// Stand-in for UnityEngine.Camera: the orthographic size (plain state) and Camera.main, the active camera
// tagged MainCamera.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                return Engine.Objects().Where(go => go.activeInHierarchy && go.CompareTag("MainCamera"))
                    .SelectMany(go => go.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);
            }
        }
    }
}
