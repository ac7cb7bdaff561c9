/*
 * Locks onto the first coin that stays in its trigger and, if that coin is still locked after one
 * second, starts the rulette_ctrl roulette and passes the coin to it. lock_on goes from 0 to 1 on
 * lock and from 1 to 2 when the roulette starts. It returns to 0 if the coin leaves during state
 * 1, or once the roulette is idle and the coin no longer exists.
 */
using UnityEngine;

public class po : MonoBehaviour {
	
	public int lock_on; //1でコインロックオン中 2でルーレット部に入った状態   
	public GameObject A;
	public GameObject B;
	public GameObject rul;
	float time;

	// Use this for initialization
	void Start () {
		
	}

	// Awake
	void Awake(){
		lock_on = 0;
		time = 0.0f;
	}

	// Update is called once per frame
	void Update () {
		if (lock_on == 1) {
			time = time + Time.deltaTime;
			if (time > 1.0f) {
				rul.GetComponent<rulette_ctrl> ().rulette_start ();
				lock_on = 2;
				if (A != null) {
					rul.GetComponent<rulette_ctrl> ().target_coin = A;
				}
			}
		}
		if (lock_on == 2) {
			if (rul.GetComponent<rulette_ctrl> ().rulette_state == 0) {
				// While the coin survives, it is set to flag 2 on every frame that the roulette is
				// idle, and lock_on stays 2.
				time = 0;
				if (A != null) {
					A.GetComponent<coin> ().flag = 2;
				}
				if (A == null) {
					lock_on = 0;
				}
			}
		}
	} 

	//引数によりmainが受け取る情報をコインにする
	void OnTriggerStay(Collider coin){
		if (coin.tag == "coin") {
			if (lock_on == 0) {
				A = coin.gameObject;
				lock_on = 1;
				A.GetComponent<coin>().flag = 1;
            }
        }
	}

	//トリガーの内から外に出た時
	void OnTriggerExit(Collider coin){
		// Only an exit during state 1 by the coin that is locked cancels the lock; other coins
		// leaving are ignored.
		if (lock_on == 1) {
			if (coin.tag == "coin") {
				B = coin.gameObject;
				if (A == B) {
					lock_on = 0;
					time = 0.0f;
					A.GetComponent<coin>().flag = 0;
				}
			}
		}
	}

}
