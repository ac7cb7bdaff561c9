/*
 * A falling missile that bursts on first touching a coin, coin_cover or dai tagged collider: it
 * pushes all coins and covers away, spawns an explosion and four stacked coins, then parks itself
 * at (100,100,100) and is destroyed six seconds later. It is also destroyed whenever it falls
 * below y = -8. flag 0 means armed and 1 means burst.
 */
using UnityEngine;

public class missile : MonoBehaviour {

	Vector3 missile_y;
	Vector3 boom_y;
	float power;
	public GameObject coin_m;
	float time;
	int flag;
	public GameObject boom;
	float unit_y;
	
	// Use this for initialization
	void Start () {
		missile_y = new Vector3 (0, -5.0f, 0);
		boom_y = new Vector3 (0, -4.0f, 0);
		power = 10.0f;
		time = 0.0f;
		flag = 0;
		unit_y = 2.55f;
	}
	
	// Update is called once per frame
	void Update () {
		//破裂後の短縮処理
		if (flag == 1) {
			time = time + Time.deltaTime;
			if (time > 6.0f) {
				Destroy (this.gameObject); 
			}
		}

		//地平線に到達したら
		if (transform.position.y < -8.0f) {
			Destroy (this.gameObject); 
		}
	}
		
	void OnTriggerEnter(Collider other){
		// flag becomes 1 on the first burst, so later trigger contacts are ignored.
		if (flag == 0) {
			//コインに接触したとき
			if (other.tag == "coin" || other.tag == "coin_cover" || other.tag == "dai") {
				crush ();
				GameObject boom_e = Instantiate (boom);
				boom_e.transform.position = transform.position + boom_y;
				boom_e.GetComponent<missile_boom> ().state = 1;

				//コインつくりだし
				Vector3 pos_coin = transform.position + boom_y;
				// Coins stack upward from 4 units below the missile in steps of unit_y; a burst at
				// y = 2 puts them at -2, 0.55, 3.1 and 5.65.
				for (int i = 0; i < 4; i++) {
					GameObject coin_o = Instantiate(coin_m);
					coin_o.transform.position = pos_coin;
					pos_coin.y = pos_coin.y + unit_y;

					coin_o.GetComponent<Rigidbody> ().useGravity = true;
					coin_o.GetComponent<Collider> ().isTrigger = false;
					coin_o.transform.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
					coin_o.GetComponent<coin_cover>().flag = -1;
					coin_o.transform.Rotate (new Vector3(Random.Range(0,360),Random.Range(0,360),Random.Range(0,360)));
					coin_o.GetComponent<coin_cover>().m_flag = 1;
				}
				// The object is moved away rather than destroyed so that the six-second timer in
				// Update can still run.
				transform.position = new Vector3(100f,100f,100f);
				flag = 1;
			}
		}
	}

	void crush(){
        //破壊箇所

        //コイン破裂
        GameObject[] coins = GameObject.FindGameObjectsWithTag ("coin");
        foreach (GameObject target in coins) {
            // Subtracting the negative missile_y measures direction from a point 5 units below the
            // missile.
            Vector3 target_pos = target.transform.position - transform.position - missile_y;
            float d = target_pos.magnitude;
            // Dividing by the length makes the direction a unit vector, so every coin gets an
            // impulse of magnitude 10 whatever its distance.
            target.transform.GetComponent<Rigidbody> ().AddForce (target_pos * power/d, ForceMode.Impulse);
        	}
	
        GameObject[] covers = GameObject.FindGameObjectsWithTag ("coin_cover");
        foreach (GameObject target in covers) {
            Vector3 target_pos = target.transform.position - transform.position - missile_y;
            float d = target_pos.magnitude;
            // Covers get three times the coin impulse, magnitude 30.
            target.transform.GetComponent<Rigidbody> ().AddForce (target_pos * 3.0f * power/d, ForceMode.Impulse);
        	}
    }
}
