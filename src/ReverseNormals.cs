using UnityEngine;

//The game object must have a mesh filter.
[RequireComponent(typeof(MeshFilter))] 
public class ReverseNormals : MonoBehaviour
{
	//Called when the game starts
	void Start()
	{
		MeshFilter filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		//If the mesh filter is not empty,
		if(filter != null)
		{
			// Reading filter.mesh gives this object its own mesh instance, so flipping does not
			// change the shared mesh asset.
			Mesh mesh = filter.mesh; //and it contains a mesh ...
			// The normals array is a copy, so it has to be assigned back afterwards.
			Vector3[] normals = mesh.normals; //identify the normals ...
			for(int i = 0; i < normals.Length; i++)
				normals[i] = -normals[i]; //and reverse all of them by multiplying them by -.
			mesh.normals = normals; //Then reinstate the mesh.
			
			//Do just like reversing normals, except with triangles
			for(int m = 0; m < mesh.subMeshCount; m++)
			{
				int[] triangles = mesh.GetTriangles(m);
				// Swapping two indices of each triangle reverses its winding. Back-face culling
				// then draws the inside faces.
				for(int i = 0; i < triangles.Length; i += 3)
				{
					int temp = triangles[i + 0];
					triangles[i + 0] = triangles[i + 1];
					triangles[i + 1] = temp;
				}
				mesh.SetTriangles(triangles, m);
			}
		}
		
		// Needs a MeshCollider on this object. The collider gets the flipped mesh so that it
		// matches what is drawn.
		GetComponent<MeshCollider>().sharedMesh = filter.mesh; //Share the reversed mesh with the mesh collider.
	}
}
