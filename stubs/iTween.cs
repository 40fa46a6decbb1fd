// A small replacement for the iTween animation asset, written from waveController's call alone:
// MoveBy of "y" over "time" seconds, looping pingpong, eased in and out on a sine.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeInOutSine }

	float y, time, start, done;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveBy(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.y = (float)args["y"];
		tween.time = (float)args["time"];
		tween.start = Time.time;
	}

	void Update() {
		float p = (Time.time - start) / time % 2;
		float eased = (1 - MathF.Cos(MathF.PI * (p > 1 ? 2 - p : p))) / 2;
		transform.position += new Vector3(0, y * (eased - done));
		done = eased;
	}
}
