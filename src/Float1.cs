/*
 * Floats a game object on the Worley-noise water like Float but without any player tilt. Each
 * Update samples four nearby noise points for a surface orientation, turns 2% toward it, and eases
 * its height toward the scaled noise below.
 */
using UnityEngine;   

public class Float1 : MonoBehaviour
{
	private WorleyNoise water;

	private FloatMean positionMean;

	private Quaternion waterRot;
	void Start() {
		positionMean = new FloatMean();
		water = FindObjectOfType (typeof(WorleyNoise)) as WorleyNoise;
		waterRot = transform.rotation;
	}

	void Update()
	{
		Vector3 position = transform.position;

		// The four samples sit around (0.25, 0.25), closer together than Float's, while di keeps
		// Float's spacing.
		float ox = water.Sample (0.2f, 0.25f);
		float oX = water.Sample (0.3f, 0.25f);
		float oy = water.Sample (0.25f, 0.2f);
		float oY = water.Sample (0.25f, 0.3f);
		Vector3[] di = new Vector3[4] {
			new Vector3 (2.5f, ox, 5),
			new Vector3 (7.5f, oX, 5),
			new Vector3 (5, oy, 2.5f),
			new Vector3 (5, oY, 7.5f)};
		
		Vector3 localx = Vector3.Normalize (di [1] - di [0]);
		Vector3 localz = Vector3.Normalize (di [3] - di [2]);
		Vector3 localy = Vector3.Cross (localx, localz);


		waterRot = Quaternion.Lerp (waterRot, Quaternion.LookRotation (localx, -localy), 0.02f);
		transform.rotation = waterRot;

		position.y = (water.Sample (position.x + .5f, position.z + .5f) + 0.2f) * 9;

		transform.position = Vector3.Lerp (transform.position, position, 0.02f);
	}
}
