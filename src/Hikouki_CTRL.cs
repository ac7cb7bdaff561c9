using UnityEngine;

public class Hikouki_CTRL : MonoBehaviour {

	public GameObject coin_ref;
	public int flag;
	public int level;
	Vector3 pos_sta;
	Vector3 pos_away;
	Vector3 pos;
	float velo;
	float step;
	float drop_x;
	GameObject coin;

	// Awake
	void Awake(){
		// The scene places the plane where its flight starts; it waits out of play until called.
		flag = 0;
		level = 1;
		velo = 8.0f;
		pos_sta = transform.position;
		pos_away = new Vector3 (pos_sta.x, 500.0f, pos_sta.z);
		transform.position = pos_away;
	}

	// Update is called once per frame
	void Update () {
		// flag 1 starts one flight across to the mirrored x; 5 coins a level drop evenly along
		// it, then the plane goes back out of play.
		if (flag == 1) {
			transform.position = pos_sta;
			step = -2.0f * pos_sta.x / (5 * level);
			drop_x = pos_sta.x + 0.5f * step;
			flag = 2;
		}
		if (flag == 2) {
			pos = transform.position;
			pos.x = pos.x + velo * Time.deltaTime;
			transform.position = pos;
			if (pos.x > drop_x) {
				drop_x = drop_x + step;
				coin = Instantiate (coin_ref);
				coin.transform.position = pos;
				coin.GetComponent<Rigidbody> ().useGravity = true;
				coin.GetComponent<Collider> ().isTrigger = false;
				coin.transform.Rotate (new Vector3 (Random.Range (0, 360), Random.Range (0, 360), Random.Range (0, 360)));
			}
			if (pos.x > -pos_sta.x) {
				transform.position = pos_away;
				flag = 0;
			}
		}
	}
}
