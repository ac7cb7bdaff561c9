using UnityEngine;

public class takara_get : MonoBehaviour {

	public int state;
	public ulong coin_pulse;
	public GameObject message;

	void Awake(){
		state = 0;
		coin_pulse = 0;
	}

	// Update is called once per frame
	void Update () {
		// State 1 is set by takara.cs with the chest's coin_vol in coin_pulse: all of it is
		// credited at once, a message shows the sum, and the payout goes.
		if (state == 1) {
			GameObject ui = GameObject.Find ("UI_TOP");
			ui.GetComponent<UI_TOP> ().coin_num = ui.GetComponent<UI_TOP> ().coin_num + coin_pulse;
			ui.GetComponent<UI_TOP> ().flag = 1;
			GameObject mes = Instantiate (message);
			mes.transform.position = transform.position;
			mes.GetComponent<TextMesh> ().text = "+" + coin_pulse;
			mes.GetComponent<coin_message> ().flag = 1;
			Destroy (gameObject);
		}
	}
}
