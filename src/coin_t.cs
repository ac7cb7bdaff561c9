using UnityEngine;

public class coin_t : MonoBehaviour {

	public int flag;
	public GameObject coin_ref;

	void Awake(){
		flag = 0;
	}

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		// Swaps this placeholder for a live physics coin at the same pose once flag is set, then
		// removes the placeholder.
		if(flag == 1){
			GameObject coin = Instantiate (coin_ref);
			coin.transform.position = transform.position;
			coin.transform.rotation = transform.rotation;
			coin.GetComponent<Rigidbody> ().useGravity = true;
			coin.GetComponent<Collider> ().isTrigger = false;
			Destroy (this.gameObject);
		}
	}
}
