/*
 * While UI_TOP reports UI_STATE 0 and the left button is held, casts a ray from the cursor every
 * 0.15 seconds and drops a coin 3 units beyond where it hits the object named dai_back. Each drop
 * takes one from UI_TOP's coin_num and sets its flag. Start sets global gravity and a 60 fps
 * target.
 */
using UnityEngine;

public class player_ctrl : MonoBehaviour {

	Ray ray;
	Vector3 target_pos;
	float time_count;
	public GameObject coin_ref;
	GameObject coin;

	public GameObject UI_TOP;
	public int ru_flag;

	// Use this for initialization
	void Start () {
		Physics.gravity = new Vector3(0, -30, 0);
		time_count = 0;
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
	}
		
	// Update is called once per frame
	void Update () {
		if (UI_TOP.GetComponent<UI_TOP> ().UI_STATE == 0) {
			if (Input.GetMouseButton (0)) {	
				time_count = time_count + Time.deltaTime;
				if (time_count > 0.15f) {
					// ru_flag counts repeat shots while the button is held, stops rising at 5 and
					// returns to 0 on release.
					if (ru_flag <= 4) {
						ru_flag++;
					}
					time_count = 0;
					ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					RaycastHit[] hit = Physics.RaycastAll (ray, Mathf.Infinity);

					foreach (RaycastHit hit_target in hit) {
						if (hit_target.collider.name == "dai_back") {
							// The loop body runs once with i = 0, so each hit on dai_back drops a
							// single coin.
							for (float i = 0.0f; i < 1.0f; i = i + 1.0f) {
								target_pos = hit_target.point;
								target_pos.z = target_pos.z + 3.0f;
								target_pos.y = target_pos.y + i;

								coin = Instantiate (coin_ref);
								coin.transform.position = target_pos;
								coin.GetComponent<Rigidbody> ().useGravity = true;
								coin.GetComponent<Collider> ().isTrigger = false;
								coin.transform.Rotate (new Vector3 (Random.Range (0, 360), Random.Range (0, 360), Random.Range (0, 360)));
								UI_TOP.GetComponent<UI_TOP> ().coin_num = UI_TOP.GetComponent<UI_TOP> ().coin_num - 1;
								UI_TOP.GetComponent<UI_TOP> ().flag = 1;
							}
						}
					}
				}
			} else {
				// Setting the timer to 1.0 on release means the first frame of the next press is
				// already past 0.15, so a click fires at once.
				time_count = 1.0f;
				ru_flag = 0;
			}
		}
	}
}
