// Stand-in for UnityEngine.Mesh, MeshFilter and MeshCollider: a mesh's normals and its triangles per
// submesh (arrays handed out and taken in as copies, as Unity does); nothing is drawn or collided.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object
    {
        private Vector3[] normalArray = new Vector3[0];
        private readonly List<int[]> submeshes = new List<int[]> { new int[0] };

        public Vector3[] normals
        {
            get { return (Vector3[])normalArray.Clone(); }
            set { normalArray = (Vector3[])value.Clone(); }
        }

        public int subMeshCount
        {
            get { return submeshes.Count; }
        }

        public int[] GetTriangles(int submesh)
        {
            return (int[])submeshes[submesh].Clone();
        }

        public void SetTriangles(int[] triangles, int submesh)
        {
            submeshes[submesh] = (int[])triangles.Clone();
        }
    }

    public class MeshFilter : Component
    {
        private Mesh meshInstance;

        /// <summary>The object's own mesh (an empty one until it is given one).</summary>
        public Mesh mesh
        {
            get { return meshInstance ?? (meshInstance = new Mesh()); }
            set { meshInstance = value; }
        }
    }

    public class MeshCollider : Component
    {
        public Mesh sharedMesh;
    }
}
