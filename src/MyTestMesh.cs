/*
 * Builds a one-triangle mesh at start and assigns it to this object's MeshFilter, placing the
 * object at the world origin.
 */
using UnityEngine;

public class MyTestMesh : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Vector3[] vertices = new Vector3[3];
		vertices[0] = new Vector3(-1, 1, 0);
		vertices[1] = new Vector3(1, 1, 0);
		vertices[2] = new Vector3(-2, -1, 0);
		Vector2[] uvs = new Vector2[3];
		// The UVs map the two top vertices to the texture's top edge and the third vertex to its
		// bottom-left corner.
		uvs[0] = new Vector2(0, 1);
		uvs[1] = new Vector2(1, 1);
		uvs[2] = new Vector2(0, 0);
		int[] tri = new int[3] { 0, 1, 2 };
		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.triangles = tri;
		transform.position = Vector3.zero;
		GetComponent<MeshFilter>().mesh = mesh;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
