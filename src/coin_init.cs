/*
 * Each frame unparents this object's children to the scene root; on a frame that finds no
 * children, the emptied holder object destroys itself.
 */
using UnityEngine;

public class coin_init : MonoBehaviour {
	private int has_child;
	private int coin_lock;
	private GameObject tmp;
	// Use this for initialization
    void Start () {

	}

    void Awake(){
        coin_lock = 1;
    }

    void Update () {
		has_child = 0;
		foreach ( Transform child in transform) {
			child.parent = null;
            has_child = 1;
        }
		if (has_child == 0) {
			Destroy (this.gameObject);
		}
	}
}
