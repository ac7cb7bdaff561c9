using UnityEngine;

public class Tower_CTRL : MonoBehaviour {

	public GameObject cover;
	public int flag;
	public int level;
	int x_min;
	int x_max;
	int z_min;
	int z_max;
	int x_r;
	int z_r;
	float y;
	float unit_y;
	float target_x;
	float target_z;

	// Awake
	void Awake(){
		// Towers stand on random hundredths of the same area as the missiles' targets.
		flag = 0;
		level = 1;
		x_min = -380;
		z_min = -667;
		x_max = 200;
		z_max = -220;
		x_r = x_max - x_min;
		z_r = z_max - z_min;
		unit_y = 3.0f;
	}

	// Update is called once per frame
	void Update () {
		// flag counts the pending requests, as each Tower or 777 result adds one; one tower is
		// built a frame and its request counted off.
		if (flag > 0) {
			target_x = 0.01f * (x_min + Random.Range (0, x_r));
			target_z = 0.01f * (z_min + Random.Range (0, z_r));
			// level + 1 covers, unit_y apart from y 4, so each has room to sink its 2 units;
			// each is linked to the one above it, which it wakes when it goes.
			y = 4.0f;
			GameObject below = null;
			for (int i = 0; i <= level; i++) {
				GameObject c = Instantiate (cover);
				c.transform.position = new Vector3 (target_x, y, target_z);
				c.GetComponent<coin_cover> ().flag = -1;
				if (below != null) {
					below.GetComponent<coin_cover> ().makizoe = c;
				}
				below = c;
				y = y + unit_y;
			}
			flag = flag - 1;
		}
	}
}
