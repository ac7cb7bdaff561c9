/*
 * Controls one coin object. It is deleted once it falls below y -8, replaced by a boom2 effect
 * when flag is 2, or replaced by a boom effect when it enters a trigger tagged coin_break while
 * flag is 0.
 */
using UnityEngine;


public class coin : MonoBehaviour {
	public GameObject boom;
	public GameObject boom2;
	Vector3 vec;
	public int count;
	public AudioClip test;
	public AudioSource audioSource;
	public int flag;
	public int coin_mode;

	private Vector3 coin_vel;

	// Use this for initialization
	void Start () {
		flag = 0;
		audioSource = this.gameObject.GetComponent<AudioSource>();
		transform.tag = "coin";
	}
	void Awake()
	{
	}

	// Update is called once per frame
	void Update () {

		if (		transform.position.y < -8)
		{
//落ちたのを削除
			Destroy(gameObject);
		}

		if (flag == 2)
		{

			//フラグ2の時、マグネットの効果
			GameObject boo2 = Instantiate(boom2);
			boo2.transform.position = gameObject.transform.position;
			// Each effect gets coin_get state 1 before this coin is destroyed.
			boo2.GetComponent<coin_get>().state = 1;
			Destroy(gameObject);
		}

		if ((transform.position.y > 2) && gameObject.GetComponent<Rigidbody>().useGravity == true)
		{
			//Y座標が2をこえてて、重力の影響が働いている時
			//ベロシティチェック
			coin_vel = transform.GetComponent<Rigidbody>().velocity;

			// A coin resting above y 2 with gravity on and nearly zero speed gets a small downward
			// velocity so that it falls.
			if (coin_vel.magnitude < 0.01)
			{
				//高く積んで速度が止まった時に落とす
				transform.GetComponent<Rigidbody>().velocity = new Vector3(0, -0.02f, 0);
			}

		}

	}

	void OnTriggerEnter(Collider coin_break)
	{
		

			if (coin_break.tag == "coin_break")
			{
				
				if (flag == 0)
				{
					//フラグ0の時、落とした
					GameObject boo = Instantiate(boom);
					boo.transform.position = gameObject.transform.position;
					boo.GetComponent<coin_get>().state = 1;
					//エフェクトセット
					Destroy(gameObject);
				}
			}
		
	}
	/// <summary>
	/// The clip plays only on the first collision; count stays 1 after that.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if (count == 0)
		{
			audioSource.clip = test;
			audioSource.Play();
			count = 1;
		}
	}
	void OnCollisionExit(Collision collision)
	{
		
	}


}
