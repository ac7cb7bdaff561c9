/*
 * Moves a rigidbody back and forth along z between -24.3 and -16.4 at 3 units per second. flag
 * holds the direction: 0 moves toward negative z and 1 toward positive z.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ita_push : MonoBehaviour {

	float z_sta;
	float z_sto;
	float velo;
	int flag;
	float time;
	Vector3 pos;
	Vector3 tmp_pos;

	// Use this for initialization
	void Start () {
		z_sta = -24.3f;
		z_sto = -16.4f;
		velo = 3.0f;
		time = 0.0f;
		flag = 0;
		pos = transform.position;

	}
	
	// Update is called once per frame
	void Update () {

		// Past the far end, the object turns toward negative z, and x and y snap back to their
		// Start values so sideways or vertical drift is cleared.
		if (transform.position.z > z_sto) {
			flag = 0;
			transform.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, -1.0f*velo);
			tmp_pos = transform.position;
			tmp_pos.y = pos.y;
			tmp_pos.x = pos.x;
			transform.position = tmp_pos;	
		}

		if (transform.position.z < z_sta) {
			flag = 1;
			transform.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, velo);
			tmp_pos = transform.position;
			tmp_pos.y = pos.y;
			tmp_pos.x = pos.x;
			transform.position = tmp_pos;	
		}	
		
		// Velocity is reapplied every frame, so any change from collisions lasts only until the
		// next Update.
		if(flag == 0){
			transform.GetComponent<Rigidbody>().velocity = new Vector3(0 , 0 , -1.0f*velo);	
		}
		if(flag == 1){
			transform.GetComponent<Rigidbody>().velocity = new Vector3(0 , 0 , velo);
		}

	}
}
