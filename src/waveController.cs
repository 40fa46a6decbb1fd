using UnityEngine;

public class waveController : MonoBehaviour {

	public float height;
	public float time;
	// Use this for initialization
	void Start () {
		// Moves up by height over time and back forever, eased at both ends.
		iTween.MoveBy(gameObject, iTween.Hash("y", height, "time", time, "looptype","pingpong","easetype",iTween.EaseType.easeInOutSine));
		

	}
	
	// Update is called once per frame
	void Update () {

	}
}
