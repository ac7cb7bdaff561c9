/*
 * Drives a cover object through flag. At -2 it idles; at -1 it turns on gravity and mass 6 on the
 * coin layer. At 0 it waits until it has moved more than 2 units from where it began or m_flag is
 * 1. At 1 it becomes a trigger and releases its children, and at 2 it sets flag_dn on makizoe and
 * destroys itself.
 */
using UnityEngine;



	public class coin_cover : MonoBehaviour {

	Vector3 pos;
	Vector3 tmp_pos;
	Vector3 del;
	public int flag;
	float distance;
	public int flag_dn;
	public GameObject makizoe;
	public int m_flag;

	// Use this for initialization
	void Start () {
		pos = transform.position;
		transform.tag = "coin_cover";
	}
	void Awake()
	{
		flag = -2;
		flag_dn = 0;
		m_flag = 0;
	}

	// Update is called once per frame
	void Update () {
		if(flag == -1)
		{
			//生成された瞬間はTriggerなし
			pos = transform.position;
			//生成場所
			gameObject.layer = LayerMask.NameToLayer("coin");
			//Layer指定
			gameObject.GetComponent<Rigidbody>().useGravity = true;
			//重力オン
			gameObject.GetComponent<Rigidbody>().mass = 6;
			//重さで沈む
			flag = 0;
		}

		if (flag == 0)
		{
			tmp_pos = transform.position;
			del = pos - tmp_pos;
			distance = del.magnitude;
			if (((distance > 2)&&(flag == 0))||(m_flag == 1))
			{
				//沈み終わった、もしくは巻きづる判定取った時
				flag = 1;
				gameObject.GetComponent<Collider>().isTrigger = true;
				 gameObject.GetComponent<Rigidbody>().useGravity = false;
			}
		}
		// With flag_dn set, a cover that has slowed below 0.1 is pushed down at 0.2.
		if (flag_dn == 1)
		{
			//ベロシティチェック
			if (transform.GetComponent<Rigidbody>().velocity.magnitude < 0.1)
			{ 
				//高く積んで速度が止まった時に落とす
				transform.GetComponent<Rigidbody>().velocity = new Vector3(0, -0.2f, 0);
			}

		}
		if (flag == 1)
		{
			flag = 2;
			// flag stays 1 while the loop finds any child, so destruction waits for a later frame
			// in which no children remain.
			foreach (Transform child in transform)
			{
				//親子関係切る
				child.parent = null;
				child.gameObject.GetComponent<coin_t>().flag = 1;
				//TriggerありにするとOnCollitionExitが機能する
				flag = 1;
			}
		}
		if (flag == 2)
		{
			if (makizoe != null){
				makizoe.GetComponent<coin_cover>().flag_dn = 1;
			}
			//ふたが取れたら削除
			Destroy(gameObject);
		}
	}
}
