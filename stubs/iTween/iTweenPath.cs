// Stand-in for iTween's iTweenPath (a named path of points made in the editor): GetPath gives the points
// of the enabled path of that name, or null when there is none.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    private static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    private void OnEnable()
    {
        paths[pathName] = this;
    }

    private void OnDisable()
    {
        if (paths.ContainsKey(pathName) && paths[pathName] == this) paths.Remove(pathName);
    }

    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath path;
        return paths.TryGetValue(requestedName, out path) && path != null ? path.nodes.ToArray() : null;
    }
}
