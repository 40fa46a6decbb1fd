/*
 * Rides a game object on the Worley-noise water and tilts it under its players. Each Update
 * samples the noise at four points to get a surface orientation. It then rebuilds the rotation
 * from one tilt per player plus that smoothed orientation, and eases the height toward the noise
 * below. Once playerCount drops under two, the UI scene loads after three seconds.
 */
using UnityEngine;   
using System.Collections;
using System.Collections.Generic;

public class FloatMean {
	List<float> floats;
	public FloatMean() {
		floats = new List<float>();
	}

	public void Add(float value) {
		// Dropping the oldest value before adding caps the window at 31 entries.
		if (floats.Count > 30) {
			floats.RemoveAt(0);
		}
		floats.Add (value);
	}

	public float GetValue() {
		float sum = 0;
		for (int i = 0; i < floats.Count; i++) {
			sum += floats [i];
		}

		// With no values this is 0 / 0, which gives NaN.
		return sum / floats.Count;
	}
}

public class VectorMean {
}

public class Float : MonoBehaviour
{
	private WorleyNoise water;
	public List<Transform> players = new List<Transform>(4);
	public int playerCount = 4;
	private Quaternion waterRot = new Quaternion(0, 0, 0, 0);

	private FloatMean positionMean;

	private Vector3 oldRotVector = Vector3.zero;
	public float weightSensitivity;
	void Start() {
		positionMean = new FloatMean();
		water = FindObjectOfType (typeof(WorleyNoise)) as WorleyNoise;
		waterRot = transform.rotation;
	}

	void Update()
	{
		Vector3 position = transform.position;

		float ox = water.Sample (0.25f, 0.5f);
		float oX = water.Sample (0.75f, 0.5f);
		float oy = water.Sample (0.5f, 0.25f);
		float oY = water.Sample (0.5f, 0.75f);
		Vector3[] di = new Vector3[4] {
			new Vector3 (2.5f, ox, 5),
			new Vector3 (7.5f, oX, 5),
			new Vector3 (5, oy, 2.5f),
			new Vector3 (5, oY, 7.5f)};
		
		Vector3 localx = Vector3.Normalize (di [1] - di [0]);
		Vector3 localz = Vector3.Normalize (di [3] - di [2]);
		// On flat water localx is (1,0,0) and localz is (0,0,1), so localy is (0,-1,0), which is
		// why LookRotation below uses -localy as up.
		Vector3 localy = Vector3.Cross (localx, localz);

		transform.rotation = new Quaternion (0, 0, 0, 0);

		for (int i = 0; i < players.Count; i++) {
			if (players [i] != null) {
				Vector3 pos = players [i].position;
				Vector3 thispos = transform.position;
				float distance = Mathf.Sqrt (Mathf.Pow (pos.x - thispos.x, 2) + Mathf.Pow (pos.z - thispos.z, 2));
				Vector3 diff = new Vector3 (thispos.x - pos.x, 0, thispos.z - pos.z);
				Vector3 cross = Vector3.Cross (diff.normalized, transform.up);
				Vector3 rotVector = cross * (distance * weightSensitivity);
				// oldRotVector is shared by all players, so each player's 2% step starts from the
				// previous player's result.
				oldRotVector = Vector3.Lerp (oldRotVector, rotVector, 0.02f);
				transform.rotation *= Quaternion.Euler (oldRotVector);
			}
		}

		waterRot = Quaternion.Lerp (waterRot, Quaternion.LookRotation (localx, -localy), 0.02f);
		transform.rotation *= waterRot;
		
		// A noise sample of 0.3 gives a target height of (0.3 + 0.2) * 9 = 4.5.
		position.y = (water.Sample (position.x + .5f, position.z + .5f) + 0.2f) * 9;

		transform.position = Vector3.Lerp (transform.position, position, 0.02f);

		if (playerCount < 2) {
			StartCoroutine (EndGame ());
		}

	}

	IEnumerator EndGame() {
		yield return new WaitForSeconds (3);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("UI");
	}
}
