/*
 * Every half second, drops a physics coin with random orientation at a fixed point above the
 * board; Start also sets global gravity and a 60 fps target.
 */
using UnityEngine;

public class dmp_ctrl : MonoBehaviour {

	Vector3 target_pos;
	float time_count;
	public GameObject coin_ref;
	GameObject coin;
	// Use this for initialization
	void Start () {
		Physics.gravity = new Vector3(0, -30, 0);
		time_count = 0;
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
	}

	void Awake(){
		target_pos = new Vector3( 0.0f, 27.0f, 10.0f);
	}
		
	// Update is called once per frame
	void Update () {
		time_count = time_count + Time.deltaTime;
		// The timer resets to zero instead of subtracting 0.5, so time past the threshold is lost;
		// at 60 fps a coin appears roughly every 30 frames.
		if (time_count > 0.5f) {
			time_count = 0;
			coin = Instantiate (coin_ref);
			coin.transform.position = target_pos;
			coin.GetComponent<Rigidbody> ().useGravity = true;
			coin.GetComponent<Collider> ().isTrigger = false;
			coin.transform.Rotate (new Vector3(Random.Range(0,360),Random.Range(0,360),Random.Range(0,360)));
		}
	}
}
