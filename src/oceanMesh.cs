using UnityEngine;

public class oceanMesh : MonoBehaviour
{
	/// <summary>
	/// Regenerated every frame into the one Mesh made on the first frame.
	/// </summary>
	Mesh mesh;
	Vector3[] vertices;

	int xSize = 100;
	int ySize = 100;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		Generate ();
	}

	void Generate() {
		if (mesh == null) GetComponent<MeshFilter> ().mesh = mesh = new Mesh ();
		mesh.name = "Procedural Grid";

		vertices = new Vector3[(xSize+1)*(ySize+1)];
		// Vertices run row by row, (xSize+1) per row, so the vertex at (x, y) has index
		// y*(xSize+1)+x.
		for (int i = 0, y = 0; y <= ySize; y++) {
			for (int x = 0; x <= xSize; x++, i++) {
				vertices[i] = new Vector3 (x, y);
			}
		}
		mesh.vertices = vertices;

		int[] triangles = new int[xSize * ySize * 6];
		// The extra vi++ per row skips the last vertex of each row, which starts no quad.
		for (int ti = 0, vi = 0, y = 0; y < ySize; y++, vi++) {
			for (int x = 0; x < xSize; x++, ti+=6, vi++) {
				triangles [ti] = vi;
				// Two triangles per quad share vertices vi+1 and vi+xSize+1; with xSize 100 the
				// first quad uses 0, 1, 101, 102.
				triangles [ti + 3] = triangles [ti + 2] = vi + 1;
				triangles [ti + 4] = triangles [ti + 1] = vi + xSize + 1;
				triangles [ti + 5] = vi + xSize + 2;
			}
		}

		mesh.triangles = triangles;
	}
}
