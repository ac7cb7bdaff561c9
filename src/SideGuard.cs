using UnityEngine;

public class SideGuard : MonoBehaviour {

	public int flag;
	public int level;
	Vector3 pos_up;
	Vector3 pos_down;
	float time;

	// Awake
	void Awake(){
		// The scene places the side walls where they guard; they wait 20 units below, out of play.
		flag = 0;
		level = 1;
		time = 0.0f;
		pos_up = transform.position;
		pos_down = pos_up + new Vector3 (0, -20.0f, 0);
		transform.position = pos_down;
	}

	// Update is called once per frame
	void Update () {
		// flag 1 raises the walls for 10 seconds a level; a new request while they are up starts
		// the time again.
		if (flag == 1) {
			transform.position = pos_up;
			time = 0.0f;
			flag = 2;
		}
		if (flag == 2) {
			time = time + Time.deltaTime;
			if (time > 10.0f * level) {
				transform.position = pos_down;
				flag = 0;
			}
		}
	}
}
