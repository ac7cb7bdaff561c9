using UnityEngine;

public class missile_boom : MonoBehaviour {

	public int state;
	float time;

	void Awake(){
		state = 0;
		time = 0.0f;
	}

	// Update is called once per frame
	void Update () {
		// State 1 is set by missile.cs on the burst it makes; the burst shows for 1 second.
		if (state == 1) {
			time = time + Time.deltaTime;
			if (time > 1.0f) {
				Destroy (gameObject);
			}
		}
	}
}
