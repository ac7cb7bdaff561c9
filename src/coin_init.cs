using UnityEngine;

/// <summary>
/// Detaches every child to the scene root, then destroys itself on the first frame it finds no
/// children left.
/// </summary>
public class coin_init : MonoBehaviour {
	private int a;
	private int coin_lock;
	private GameObject tmp;
	// Use this for initialization
    void Start () {

	}

    void Awake(){
        coin_lock = 1;
    }

    void Update () {
		a = 0;
		foreach ( Transform ite in transform) {
			// Unparenting while iterating relies on Unity's transform enumerator; at least one
			// child is released per frame.
			ite.parent = null;
            a = 1;
        }
		if (a == 0) {
			Destroy (this.gameObject);
		}
	}
}
