/*
 * Runs the roulette that po starts. Reel images fall from set_pos, and each time the current one
 * passes trig_pos_y the speed drops by 2.5 and a new weighted prize is drawn into the other slot,
 * until the speed falls below 5. The last draw, sel_num, is then shown as text with sound and
 * animation, and when the animation ends the matching object's flag is set. While the reels run,
 * the target coin's colour pulses between its own colour and the pocket's. States run 0 idle, 1
 * started, 2 reeling, 3 showing text and 4 waiting for the animation to end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class rulette_ctrl : MonoBehaviour {

	//ルーレットアイテム群
	public GameObject r_bomb;
	public GameObject r_tower;
	public GameObject r_side_guard;
	public GameObject r_hikouki;
	public GameObject r_takara;
	public GameObject r_777;
	public GameObject r_image_null;

	/// <summary>
	/// Matches the seven p_list weights in set_image and the sel_num values 0 to 6.
	/// </summary>
	int number_of_item = 7;

	//ゲームシステム
	public int dev;
	public GameObject UI_TOP;
	public GameObject side_guard;
	public GameObject hikouki;
	public GameObject tower;
	public GameObject bomb;
	public GameObject takara;
	public GameObject r_game_text;
	/// <summary>
	/// State 4 is also used: waiting for the result animation to finish.
	/// </summary>
	public int rulette_state; //0:状態無　1：ルーレット起動状態　2:結果発表中 3:ゲーム実行中
	int sel_num;
	string r_text_bomb			=	"Bomb!!"; 
	string r_text_tower			=	"Tower";
	string r_text_side_guard	=	"Side Guard";
	string r_text_hikouki		=	"Air Support";  
	string r_text_takara		=	"Treasure";
	string r_text_777			=	"777";
	string r_text_null = string.Empty;

	//カギ
	public GameObject ru_dy;
	GameObject image_a;
	public GameObject ru_dy2;
	GameObject image_b;
	int image_sel; //1と2交互に数字が代入される。
	Vector3 set_pos;
	Vector3 init_pos;
	float trig_pos_y;
	float time;
	float velo_init;
	float velo; //今の鍵の生するスピード
	
	//音声
	public AudioClip test;
	public AudioClip test2;
	public AudioSource audioSource;

	//ルーレットが始まった際にこのプレーヤーのコインに色を付ける
	//プレーヤーコイン
	public GameObject target_coin;
	Color coin_color;
	//エフェクトピンク
	Color pink;
	public GameObject pocket;
	float val_sin;
	float val_cos;
	float val_y;
	float val_y_max;
	int flag_get_color;

	//未操作時間が90を超えたら確率調整
	float r_count;

	//プレイヤーの段位
	public GameObject player;
	public int p_level;
	
	// Use this for initialization
	void Start () {
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.clip = test;
		velo_init = 80.0f;
		set_pos = new Vector3 (0.0f,16.32f,-21.16f);
		init_pos = new Vector3 (500f, 500f, 33.0f);
		trig_pos_y = 10.25f;
		val_y_max = set_pos.y; 
		// all_reset reads init_pos and velo_init, so it must run after they are set.
		all_reset();
		flag_get_color = 0;
		r_count = 0;
		p_level = 0;
	}

	//全状態リセット
	void all_reset(){
		// Old reel images are destroyed before new ones are made, so each run starts with two
		// images parked at init_pos.
		Destroy (image_a);
		image_a = Instantiate (ru_dy);
		Destroy (image_b);
		image_b = Instantiate (ru_dy2);
		image_a.transform.position = init_pos;
		image_b.transform.position = init_pos;
		rulette_state = 0;
		time = 0;
		image_sel = 0;
		velo = velo_init;
	}

	/// <summary>
	/// Calls are ignored unless the roulette is idle, so a second request during a run does not
	/// restart it.
	/// </summary>
	public void rulette_start(){
		
		if (rulette_state == 0) {
			all_reset ();
			rulette_state = 1;
		}
		
	}

	// Update is called once per frame
	void Update () {
		//r_count加算減算
		if (Input.GetMouseButton (0) && UI_TOP.GetComponent<UI_TOP> ().UI_STATE == 0) {
			// r_count measures seconds without a held click during play and feeds the odds in
			// set_image.
			r_count = 0;
		}else{
			r_count = r_count + Time.deltaTime;
		}

		//以下ルーレット進行section
		if (rulette_state != 0) {
			// time holds only this frame's delta and is not accumulated.
			time = Time.deltaTime;

			//リスト初期化&画像設定
			if (rulette_state == 1) {
				// The player level is read once per run, before the first draw.
				p_level = UI_TOP.GetComponent<UI_TOP> ().level_cnt;
				set_image ();
				flag_get_color = 0;
				rulette_state = 2;	
			}

			//2:結果発表中
			if (rulette_state == 2) {
				//エフェクト
				if (target_coin != null) {
					if (flag_get_color == 0) {
						pink = pocket.GetComponent<Renderer> ().material.color;
						coin_color = target_coin.GetComponent<Renderer> ().material.color;
						flag_get_color = 1;
					}
					// Uses the higher of the two images. On the first fall, the other image is
					// still parked at y = 500.
					if (image_a.transform.position.y > image_b.transform.position.y) {
						val_y = image_a.transform.position.y;
					} else {
						val_y = image_b.transform.position.y;
					}
					// The phase is the fraction of the fall from 16.32 to 10.25; halfway, at y =
					// 13.285, val_sin is 0.5 and val_cos is 0, so the coin shows half its own
					// colour and none of the pink.
					val_sin = 0.5f + 0.5f * Mathf.Sin (2.0f * (float)Math.PI * (val_y - trig_pos_y) / (val_y_max - trig_pos_y));
					val_cos = 0.5f + 0.5f * Mathf.Cos (2.0f * (float)Math.PI * (val_y - trig_pos_y) / (val_y_max - trig_pos_y));
					target_coin.GetComponent<Renderer> ().material.color = val_cos * pink + val_sin * coin_color;
				}

				//数字が来たら一つずつ消える。//3:一定の速さになったらストップのコマンドを送る。
				Vector3 p = image_a.transform.position;
				p.y -= velo * time;
				image_a.transform.position = p;

				p = image_b.transform.position;
				p.y -= velo * time;
				image_b.transform.position = p;

				// image_sel lets only the most recently placed image count a pass. Speed starts at
				// 80 and loses 2.5 per pass, so it first drops below 5, at 2.5, on the 31st pass;
				// that pass draws nothing, and sel_num keeps the previous draw.
				if (image_a.transform.position.y < trig_pos_y && image_sel == 0) {
					velo -= 2.5f;
					if (velo < 5) {
						rulette_state = 3;
					} else {
						image_sel = 1;
						set_image ();
					}
				}

				if (image_b.transform.position.y < trig_pos_y && image_sel == 1) {
					velo -= 2.5f; 
					if (velo < 5) {
						rulette_state = 3;
					} else {
						image_sel = 0;
						set_image ();
					}
				}
			}


			if (rulette_state == 3) {
				//ゲーム実行
				show_moji ();
				// The switch to 4 waits until the animation reports playing. Until then, show_moji
				// and its sound repeat every frame.
				if (r_game_text.GetComponent<Animation> ().isPlaying) {
					rulette_state = 4;
				}
			}

			if (rulette_state == 4 && r_game_text.GetComponent<Animation> ().isPlaying==false) {
				// Moves the text out of view at x = -100.
				r_game_text.transform.position = new Vector3(-100,13.6f, -18.27f);
				rulette_state = 0;
				// sel_num 0, the empty result, triggers nothing; 6 triggers all five.
				if (sel_num == 1 || sel_num == 6) {
					side_guard.GetComponent<SideGuard> ().flag = 1;
				}
				if (sel_num == 2 || sel_num == 6) {
					hikouki.GetComponent<Hikouki_CTRL> ().flag = 1;
				} 
				if (sel_num == 3 || sel_num == 6) {
					// Tower's flag is incremented rather than set, so repeated wins add up.
					tower.GetComponent<Tower_CTRL> ().flag = tower.GetComponent<Tower_CTRL> ().flag + 1;
				} 
				if (sel_num == 4 || sel_num == 6) {
					bomb.GetComponent<missile_CTRL> ().flag = 1;
				} 
				if (sel_num == 5 || sel_num == 6) {
					takara.GetComponent<takara_CTRL> ().flag = 1;
				} 
			}
		}
	}	
	void show_moji(){
		audioSource.clip = test2;
		audioSource.Play ();
		if (sel_num == 0) {
			r_game_text.GetComponent<TextMesh> ().text = r_text_null; 
		}
		if (sel_num == 1) {
			r_game_text.GetComponent<TextMesh> ().text = r_text_side_guard; 
		}
		if (sel_num == 2) {
			r_game_text.GetComponent<TextMesh> ().text = r_text_hikouki; 
		}
		if (sel_num == 3) {
			r_game_text.GetComponent<TextMesh> ().text = r_text_tower; 
		} 
		if (sel_num == 4) {
			r_game_text.GetComponent<TextMesh> ().text = r_text_bomb; 
		}  
		if (sel_num == 5) {
			r_game_text.GetComponent<TextMesh> ().text = r_text_takara; 
		} 
		if (sel_num == 6) {
			r_game_text.GetComponent<TextMesh> ().text = r_text_777; 
		}
		r_game_text.transform.position = new Vector3(0,13.6f, -18.27f);
		r_game_text.GetComponent<Animation> ().Play ();
	}

	void set_image(){
		audioSource.clip = test;
		audioSource.Play ();
		int[] p_list = new int[number_of_item];

		//ここにレベルによる出現率を設定
		if (r_count > 90) {
			// After 90 idle seconds, dev grows by 1 every 2 seconds. At r_count 100, dev is 6 and
			// each prize weight becomes 1000/6 = 166, while the empty weight stays 3000, so prizes
			// get rarer.
			dev = 1 + (int)((r_count - 90) * 0.5f);
		} else {
			dev = 1;
		}
		p_list [0] = 3000;
		p_list [1] = 1000/dev;
		p_list [2] = 1000/dev;
		p_list [3] = 1000/dev;
		p_list [4] = 1000/dev;
		// Items 5 and 6 can only be drawn at player level 3 or higher.
		if (p_level >= 3) {
			p_list [5] = 200/dev;
			p_list [6] = 100/dev;
		} else {
			p_list [5] = 0;
			p_list [6] = 0;
		}

		//リストから出現リストに追加する。
		//1.全リストの合計を求める。
		int max = 0;
		for (int i = 0;  i < number_of_item; i++) {
			max = max + p_list [i];
		}

		//2.ここから抽選
		int s = UnityEngine.Random.Range (1, max+1);//抽選
		int flag = 0;
				
		sel_num = 0;
		// flag keeps the first index at which the remainder reaches zero; a weight of 0 leaves s
		// unchanged, so that item is never chosen.
		for (int i = 0;  i < number_of_item; i++) {
			s = s - p_list [i];
			if (s <= 0 && flag == 0) {
				flag = 1;
				sel_num = i;
			}
		}

		GameObject image_t = null;
		if (sel_num == 0) {
			image_t = Instantiate (r_image_null);
		}
		if (sel_num == 1) {
			image_t = Instantiate (r_side_guard);
		}
		if (sel_num == 2) {
			image_t = Instantiate (r_hikouki);
		}
		if (sel_num == 3) {
			image_t = Instantiate (r_tower);
		}
		if (sel_num == 4) {
			image_t = Instantiate (r_bomb);
		}
		if (sel_num == 5) {
			image_t = Instantiate (r_takara);
		}
		if (sel_num == 6) {
			image_t = Instantiate (r_777);
		}


		// The new image replaces the slot named by image_sel, and the image that slot held is
		// destroyed.
		image_t.transform.position = set_pos;
		if (image_sel == 0) {
			Destroy (image_a);
			image_a = image_t;	
		} else {
			Destroy (image_b);
			image_b = image_t;
		}
	}
}
