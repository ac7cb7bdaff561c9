/*
 * Slides this base along x between -4.86 and 4.86 at 1 unit per second, carrying po and the seven
 * panels po_A to po_G. Awake records each object's offset from the base and each panel's rotation.
 * Every frame, set_velo moves the base and po by position and gives the panels a matching
 * rigidbody velocity. Past either end, muki flips and set_pos snaps the panels back to their
 * recorded offsets and rotations.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class pocket : MonoBehaviour {

	float x_sta;
	float x_sto;
	float velo;
	int flag;
	float time;
	Vector3 pos;
	Vector3 tmp_pos;

	float muki;
	public GameObject po;
	Vector3 pos_po;

	//今は7パネル
	public GameObject po_A;
	Vector3 pos_po_A;
	Quaternion q_A;

	public GameObject po_B;
	Vector3 pos_po_B;
	Quaternion q_B;

	public GameObject po_C;
	Vector3 pos_po_C;
	Quaternion q_C;

	public GameObject po_D;
	Vector3 pos_po_D;
	Quaternion q_D;

	public GameObject po_E;
	Vector3 pos_po_E;
	Quaternion q_E;

	public GameObject po_F;
	Vector3 pos_po_F;
	Quaternion q_F;

	public GameObject po_G;
	Vector3 pos_po_G;
	Quaternion q_G;

	// Use this for initialization
	void Start () {
		
	}

	//awake
	void Awake(){
		x_sta = -4.86f;
		x_sto = 4.86f;
		velo = 1.0f;
		time = 0;
		flag = 0;
		muki = 1.0f;
		pos = transform.position;
		// Offsets are captured once here, so the panels and po must already sit in place on the
		// base in the scene when Awake runs.
		pos_po = (po.transform.position - transform.position);
		pos_po_A = (po_A.transform.position - transform.position);
		pos_po_B = (po_B.transform.position - transform.position);
		pos_po_C = (po_C.transform.position - transform.position);
		pos_po_D = (po_D.transform.position - transform.position);
		pos_po_E = (po_E.transform.position - transform.position);
		pos_po_F = (po_F.transform.position - transform.position);
		pos_po_G = (po_G.transform.position - transform.position);
		q_A = po_A.transform.rotation;
		q_B = po_B.transform.rotation;
		q_C = po_C.transform.rotation;
		q_D = po_D.transform.rotation;
		q_E = po_E.transform.rotation;
		q_F = po_F.transform.rotation;
		q_G = po_G.transform.rotation;
	}

	/// <summary>
	/// Restores each panel to its Awake offset from the base's current position and to its Awake
	/// rotation, removing any drift from physics.
	/// </summary>
	void set_pos(){
		//池をbaseの上にぴったりくっつける。
		po_A.transform.position = pos_po_A + transform.position;
		po_B.transform.position = pos_po_B + transform.position;
		po_C.transform.position = pos_po_C + transform.position;
		po_D.transform.position = pos_po_D + transform.position;
		po_E.transform.position = pos_po_E + transform.position;
		po_F.transform.position = pos_po_F + transform.position;
		po_G.transform.position = pos_po_G + transform.position;
		po_A.transform.rotation = q_A;
		po_B.transform.rotation = q_B;
		po_C.transform.rotation = q_C;
		po_D.transform.rotation = q_D;
		po_E.transform.rotation = q_E;
		po_F.transform.rotation = q_F;
		po_G.transform.rotation = q_G;
	}

	/// <summary>
	/// The base moves by muki * velo * deltaTime, for example 1 × 1 × 0.0167 ≈ 0.017 units per
	/// frame at 60 fps, while the panels move by velocity; set_pos brings them back into line at
	/// each turn.
	/// </summary>
	void set_velo(){
		time = Time.deltaTime;
		po_A.transform.GetComponent<Rigidbody> ().velocity = new Vector3 (muki*velo, 0, 0);
		po_B.transform.GetComponent<Rigidbody> ().velocity = new Vector3 (muki*velo, 0, 0);
		po_C.transform.GetComponent<Rigidbody> ().velocity = new Vector3 (muki*velo, 0, 0);
		po_D.transform.GetComponent<Rigidbody> ().velocity = new Vector3 (muki*velo, 0, 0);
		po_E.transform.GetComponent<Rigidbody> ().velocity = new Vector3 (muki*velo, 0, 0);
		po_F.transform.GetComponent<Rigidbody> ().velocity = new Vector3 (muki*velo, 0, 0);
		po_G.transform.GetComponent<Rigidbody> ().velocity = new Vector3 (muki*velo, 0, 0);
		tmp_pos = transform.position;
		tmp_pos.x = tmp_pos.x + muki * velo * time;
		transform.position = tmp_pos; 
		// po is placed directly at its offset rather than given a velocity.
		po.transform.position = tmp_pos + pos_po;
	}
	
	// Update is called once per frame
	void Update () {
		// While the base is past an end, the check repeats every frame, so set_pos keeps running
		// until the base is back inside the range.
		if (transform.position.x > x_sto) {
			flag = 0;
			muki = -1.0f;
			set_pos ();
		}
		if (transform.position.x < x_sta) {
			flag = 1;
			muki = 1.0f;
			set_pos ();
		}	
		set_velo();
	}
}
