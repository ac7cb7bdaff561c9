/*
 * When flag is set to 1 from outside, spawns level missiles at once at random x and z, stacked in
 * height, each falling at a steady 7 units per second without gravity, then clears flag so each
 * request fires once.
 */
using UnityEngine;

public class missile_CTRL : MonoBehaviour {

	public GameObject missile;
	public Vector3 target_pos;
	public int flag;
	public int level;
	int x_min;
	int x_max;
	int z_min;
	int z_max;
	int x_r;
	int z_r;
	float time;
	float y;
	float target_x;
	float target_z;

	// Use this for initialization
	void Start () {
		
	}

	// Awake
	void Awake(){
		target_pos = new Vector3( 0.0f, 30.0f, -4.0f);
		flag = 0;
		time = 0;
		level = 4;
		x_min = -380;
		z_min = -667;
		x_max = 200;
		z_max = -220;
		x_r = x_max - x_min;
		z_r = z_max - z_min;
	}

	// Update is called once per frame
	void Update () {
		if (flag == 1) {
			y = 30.0f;
			for (int i = 0; i < level; i++) {
				// Bounds are held in hundredths so the int Random.Range picks whole steps; x lands
				// in -3.80 to 1.99 and z in -6.67 to -2.21.
				target_x = 0.01f * (x_min + Random.Range (0, x_r));
				target_z = 0.01f * (z_min + Random.Range (0, z_r));
				GameObject missile = Instantiate (this.missile);
				missile.transform.position = new Vector3 (target_x, y, target_z);
				missile.GetComponent<Rigidbody>().useGravity = false;
				missile.GetComponent<Collider>().isTrigger = true;
				missile.transform.GetComponent<Rigidbody> ().velocity = new Vector3 (0, -7.0f, 0);
				// With level 4, missiles start at y = 30, 46, 62 and 78, so they land one after
				// another.
				y = y + 16.0f;
			}
			flag = 0;
		}
	}
}
