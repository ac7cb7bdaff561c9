/*
 * Once flag is set to 1 from outside, the object rises one unit per second while shrinking from
 * its Awake scale.
 */
using UnityEngine;

public class coin_message : MonoBehaviour {

	public int flag;
	public float time;
	Vector3 pos;
	Vector3 size;
	// Use this for initialization
	void Start () {
		
	}
	
	void Awake(){
		flag = 0;
		time = 0.0f;
		size = transform.localScale ;
	}

	void Update () {
		if(flag == 1){
			time = time + Time.deltaTime;
			pos = transform.position;
			pos.y = pos.y + Time.deltaTime * 1.0f;
			transform.position = pos;
			// Scale falls by 20% of the original per second, so at time 3.0 it is at 40% just
			// before being destroyed.
			transform.localScale = size * (1.0f - time*0.2f);
			if (time > 3.0f) {
				Destroy (this.gameObject); 
			}
		}
	}
}
