using UnityEngine;

public class coin_get : MonoBehaviour {

	public int state;
	public GameObject message;
	float time;

	void Awake(){
		state = 0;
		time = 0.0f;
	}

	// Update is called once per frame
	void Update () {
		// State 1 is set by coin.cs on the effect it makes: one coin is credited, a message rises
		// from here, and the effect goes after 1 second. UI_TOP is found by name, as a prefab
		// can't hold a scene object.
		if (state == 1) {
			GameObject ui = GameObject.Find ("UI_TOP");
			ui.GetComponent<UI_TOP> ().coin_num = ui.GetComponent<UI_TOP> ().coin_num + 1;
			ui.GetComponent<UI_TOP> ().flag = 1;
			GameObject mes = Instantiate (message);
			mes.transform.position = transform.position;
			mes.GetComponent<coin_message> ().flag = 1;
			state = 2;
		}
		if (state == 2) {
			time = time + Time.deltaTime;
			if (time > 1.0f) {
				Destroy (gameObject);
			}
		}
	}
}
