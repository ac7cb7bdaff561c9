/*
 * Runs the top-level game UI: it shows the coin count, saves coins and item levels to PlayerPrefs,
 * cycles a bottom banner ad, and drives three modal panels from Update through integer state
 * fields. After a 10 second wait, chk_level_up and chk_rank_up can open the level-up panel
 * (UI_STATE 1) or the rank panel (UI_STATE 2), and the menu uses UI_STATE 3 with its own
 * MENU_STATE. Button handlers never move widgets themselves; they only advance LV_UP_STATE or
 * MENU_STATE. The next Update then moves widgets, saves, and returns UI_STATE and e_flag to 0.
 * Widgets are hidden by parking them at V_away.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class UI_TOP : MonoBehaviour {

	public Text coin_num_text;
	public Text level_text;
	/// <summary>
	/// Current coins, held as an unsigned 64-bit value, so it is saved as a decimal string because
	/// PlayerPrefs has no ulong setter.
	/// </summary>
	public ulong coin_num;
	public int level;
	/// <summary>
	/// Setting this to 1 makes the next Update rewrite coin_num_text and clear it; otherwise the
	/// label is only written in Start.
	/// </summary>
	public int flag;
	/// <summary>
	/// ad_cnt counts time with the banner hidden and ad_cnt2 time with it shown; ad_flag 0 means
	/// hidden and 1 means shown.
	/// </summary>
	public float ad_cnt;
	public float ad_cnt2;
	public int ad_flag;
	public BannerView bannerView;

	public GameObject Tower;
	public GameObject Side;
	public GameObject Hikouki;
	public GameObject Missile;
	/// <summary>
	/// Upgrade levels of the four items, each starting at 1; the level-up panel only offers an item
	/// whose level isn't 4.
	/// </summary>
	private int Tower_level;
	private int Side_level;
	private int Hikouki_level;
	private int Missile_level;



	/// <summary>
	/// Rank index into rank_j, rank_e and shougou; raised only by shougou_up and never past
	/// shougou_max.
	/// </summary>
	public int shougou_level;
	

	private string ss;
	/// <summary>
	/// e_time counts the wait before the level and rank checks, and s_time counts the interval
	/// between coin saves.
	/// </summary>
	private  float e_time;
	private  float s_time;
	/// <summary>
	/// e_flag is 0 while e_time runs, 1 while the checks may fire, and 2 while a panel or the menu
	/// is open. l_flag is 0 on a Japanese system, which selects the _J widgets, and 1 otherwise,
	/// which selects the _E widgets.
	/// </summary>
	public int e_flag;
	public int l_flag;

	/// <summary>
	/// UI_STATE selects what Update drives: 0 nothing, 1 level-up, 2 rank, 3 menu. LV_UP_STATE
	/// steps a panel through show (0), wait for a button (1), hide (2) and finish (3). MENU_STATE
	/// is 1 for an open request, 2 idle, 3 show status, 4 hide and 5 finish.
	/// </summary>
	public int UI_STATE = 0;
	public int LV_UP_STATE = 0;
	public int MENU_STATE = 0;

	public  Button B_Tower;
	public  Button B_Hikouki;
	public  Button B_Guard;
	public  Button B_Missile;
	public  Text T_Tower;
	public  Text T_Hikouki;
	public  Text T_Guard;
	public  Text T_Missile;
	public Image level_up_back;
	public Image level_up_j;
	public Image level_up_e;
	/// <summary>
	/// V_Level_text is added to a button position, so each level label sits 188 units above its
	/// button; V_away hides a widget by moving it far outside the layout.
	/// </summary>
	private Vector3 V_Tower = new Vector3(-230, -55,0);
	private Vector3 V_Hikouki = new Vector3(230, -55,0);
	private Vector3 V_Guard = new Vector3(-230, -480,0);
	private Vector3 V_Missile = new Vector3(230, -480,0);
	private Vector3 V_Level_text = new Vector3(0, 188,0);
	private Vector3 V_Level_bk = new Vector3(0, -60,0);
	private Vector3 V_Level_message = new Vector3(0, 460,0);
	private Vector3 V_rank_message = new Vector3(0, 270,0);
    private Vector3 V_rank = new Vector3(0, -16,0);
    private Vector3 V_rank_ok = new Vector3(0, -352,0);
	private Vector3 V_away = new Vector3(8000, 8000,0);
	private Vector3 V_menu = new Vector3(331, 727,0);
	private Vector3 V_menu_play = new Vector3(0,  360,0);
	private Vector3 V_menu_status = new Vector3(0,  0,0);
	private Vector3 V_menu_exit = new Vector3(0, -360,0);
    private Vector3 V_menu_item_y = new Vector3(0,  40,0);
    private Vector3 V_menu_rank_1 = new Vector3(0, 412,0);
    private Vector3 V_menu_rank_2 = new Vector3(0, 645,0);
    private Vector3 V_menu_ok = new Vector3(0, -675, 0);

    /// <summary>
    /// level_cnt reaches 12 when all four items are at 4 (4+4+4+4-4), and at that value
    /// chk_level_up stops firing.
    /// </summary>
    private int level_max = 12;
	private int shougou_max = 4;

    public Image shoukaku_j;
    public Image shoukaku_e;
	/// <summary>
	/// Hint state: 0 means the finger is shown, 1 means it is hidden, and 2 means the hint has
	/// stopped for good after a press.
	/// </summary>
	int flag_finger = 0;
	float finger_time = 0;
	public Image  finger;
	private Vector3 V_finger = new Vector3(60, 475, 0);
	public Image shougou_j;
	public Image shougou_e;
    public Image[] rank_j = new Image[5];
    public Image[] rank_e = new Image[5];

    public Button B_OK;
	public Button B_MENU_E;
	public Button B_MENU_J;
	public Button B_PLAY_J;
	public Button B_PLAY_E;
	public Button B_STATUS_J;
	public Button B_STATUS_E;
	public Button B_EXIT_J;
	public Button B_EXIT_E;
	/// <summary>
	/// Number of upgrades bought, computed in up_date_level; it indexes coin_level_up and is
	/// compared against shougou.
	/// </summary>
	public int level_cnt;
	public Text t_level;

	/// <summary>
	/// Coin threshold for the next level-up, indexed by level_cnt. The panel opens only when
	/// coin_num is strictly greater, so at level_cnt 0 it needs 901 coins. Entries from index 12 on
	/// are never read, because the check stops at level_max.
	/// </summary>
	private ulong[] coin_level_up = { 900,1500,3000,5000,10000,20000,40000,80000,160000,320000,640000,1200000,999999999999999999,999999999999999999,999999999999999999};

    /// <summary>
    /// Rank n+1 is granted once level_cnt reaches shougou[n], so rank 1 comes at 3 upgrades. With
    /// shougou_max at 4, only the first four entries are read.
    /// </summary>
    private int[] shougou = { 3, 6, 9, 12, 99999, 99999 };
    public AudioClip au_levelup;
	public AudioClip au_button;
	public AudioSource audioSource;


    // Use this for initialization
    void Start () {

		string adUnitId = "YOUR_AD_UNIT_ID";

		// The banner is loaded once and starts hidden; the ad timer in Update shows and hides it
		// from then on.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		bannerView.Hide();

		audioSource = this.gameObject.GetComponent<AudioSource>();
		audioSource.clip = au_levelup;

		// Saved levels must be loaded before up_date_level pushes them to the item objects and
		// computes level_cnt.
		load_level();
		load_coin();
		set_val();
		up_date_level();

		B_Tower.onClick.AddListener(b_tower);
		B_Hikouki.onClick.AddListener(b_hikouki);
		B_Guard.onClick.AddListener(b_guard);
		B_Missile.onClick.AddListener(b_missile);
		B_MENU_E.onClick.AddListener(b_menu);
		B_MENU_J.onClick.AddListener(b_menu);
		B_EXIT_E.onClick.AddListener(b_exit);
		B_EXIT_J.onClick.AddListener(b_exit);
		B_PLAY_E.onClick.AddListener(b_play);
		B_PLAY_J.onClick.AddListener(b_play);
		B_STATUS_E.onClick.AddListener(b_status);
		B_STATUS_J.onClick.AddListener(b_status);
		B_OK.onClick.AddListener(b_ok);

		// Only the menu button of the active language set stays in place; the other one is parked
		// at V_away.
		if(l_flag ==1)
		{
			B_MENU_J.transform.localPosition = V_away;
		}
		else
		{
			B_MENU_E.transform.localPosition = V_away;
		}
	}
	void set_val()
	{
		ss = string.Format("{0}",coin_num);
		coin_num_text.text = ss;

	}
	/// <summary>
	/// Puts every counter and state at its start value; the coin_num set here is overwritten by
	/// load_coin in Start.
	/// </summary>
	void Awake()
	{
		ad_cnt = 0;
		ad_cnt2 = 0;
		ad_flag = 0;
		coin_num = 100;
		finger_time = 0;
		flag_finger = 0;
		shougou_level = 0;
		Tower_level = 1;
		Side_level = 1;
		Hikouki_level = 1;
		Missile_level = 1;
		flag = 0;
		e_time = 0;
		s_time = 0;
		e_flag = 0;
		UI_STATE = 0;
		LV_UP_STATE = 0;
		MENU_STATE = 0;
		l_flag = 0;
		// Any system language other than Japanese selects the _E widget set.
		if (Application.systemLanguage.ToString() != "Japanese")
		{
			l_flag = 1;
		}


	}
	

	// Update is called once per frame
	void Update () {

		// The finger hint blinks, shown for 0.9 s and hidden for 0.2 s, until the first press.
		if (flag_finger != 2)
		{
			finger_time += Time.deltaTime;
			if (flag_finger == 0)
			{
				if (finger_time > 0.9f)
				{
					finger_time = 0;
					flag_finger = 1;
					finger.transform.localPosition = V_away;
				}
			}
			else
			{
				if (finger_time > 0.2f)
				{
					finger_time = 0;
					flag_finger = 0;
					finger.transform.localPosition = V_finger;
				}
			}
			// Any press of mouse button 0 stops the hint for the rest of the session.
			if (Input.GetMouseButton(0))
			{
				finger_time = 0;
				flag_finger = 2;
				finger.transform.localPosition = V_away;
			}


		}

		// Banner cycle: hidden for 300 s, then shown for 10 s. The panels call Hide every frame
		// but leave ad_flag alone, so the 10 s count keeps running meanwhile.
		if (ad_flag == 0)
		{
			ad_cnt += Time.deltaTime;
			if (ad_cnt > 300)
			{
				ad_flag = 1;
				ad_cnt2 = 0;
				bannerView.Show();

			}
		}
		if (ad_flag == 1)
		{
			ad_cnt2 += Time.deltaTime;
			if (ad_cnt2 > 10)
			{
				ad_flag = 0;
				ad_cnt = 0;
				bannerView.Hide();

			}
		}
		
		// After 10 s with no panel open, e_flag becomes 1, and the checks below then run every
		// frame until one of them fires.
		if(e_flag == 0)
		{
			e_time += Time.deltaTime;
			if (e_time > 10)
			{
				e_flag = 1;
				e_time = 0;
			}
		}

		// The level-up check runs first and sets e_flag to 2 when it fires, so the rank check
		// waits until the level-up panel has closed.
		if(e_flag == 1)
		{
			chk_level_up();
		}
		if (e_flag == 1)
		{
			chk_rank_up();
		}

		// Panel handlers run every frame while their UI_STATE is set, but act only on the
		// LV_UP_STATE steps that a button or their own entry step has reached.
		if (UI_STATE == 1)
		{
			//ボタンイベント
			//アニメーション終了
			level_up();
		}
		if (UI_STATE == 2)
		{
			
			shougou_up();
		}

		// A menu request waits until no panel is open. Because b_menu sets LV_UP_STATE to 2, an
		// open panel closes earlier in this same Update and the menu opens right after.
		// LV_UP_STATE is cleared so that the upgrade buttons, which the status view reuses, ignore
		// clicks.
		if(UI_STATE == 0 && MENU_STATE == 1)
		{
			LV_UP_STATE = 0;
			UI_STATE = 3;
			e_flag = 2;
		}


		if (UI_STATE == 3)
		{
			//ボタンイベント
			//アニメーション終了
	
			menu_ctrl();
		}

		// Coins are saved every 3 s, and once more in b_exit.
		s_time += Time.deltaTime;
		if (s_time > 3.0f)
		{
			s_time = 0;
			save_coin();
		}

		if (flag == 1)
		{
			flag = 0;
			set_val();
		}

		// Below 10 coins, the balance is set to 300; the label shows this only after the next
		// refresh triggered by flag.
		if (coin_num < 10)
		{
			coin_num = 300;
		}
	}
	/// <summary>
	/// Opens the level-up panel when coins pass the threshold for level_cnt; the level_max test
	/// comes first, so coin_level_up is not read at level_cnt 12.
	/// </summary>
	void chk_level_up()
	{

		if ((level_cnt != level_max) && (coin_level_up[level_cnt] < coin_num))
		{
			UI_STATE = 1;
			e_flag = 2;
		}
	}
	/// <summary>
	/// Opens the rank panel once level_cnt meets the next rank's threshold; for example, with
	/// shougou_level 1 and level_cnt 6 it fires.
	/// </summary>
	void chk_rank_up()
	{

		if ((shougou_level != shougou_max) && (shougou[shougou_level] <= level_cnt))
		{
			UI_STATE = 2;
			e_flag = 2;
		}
	}
	/// <summary>
	/// Each MENU_STATE value is handled and moved on. States 4 and 5 both run in one call, so
	/// closing the menu hides every widget and resets all states in a single frame.
	/// </summary>
	void menu_ctrl()
	{
		bannerView.Hide();
		if (MENU_STATE == 1)
		{
			level_up_back.transform.localPosition = V_Level_bk;

			if (l_flag == 0)
			{
				B_PLAY_J.transform.localPosition = V_menu_play;
				B_STATUS_J.transform.localPosition = V_menu_status;
				B_EXIT_J.transform.localPosition = V_menu_exit;
			}
			else
			{
				B_PLAY_E.transform.localPosition = V_menu_play;
				B_STATUS_E.transform.localPosition = V_menu_status;
				B_EXIT_E.transform.localPosition = V_menu_exit;
			}
			
			MENU_STATE = 2;


		}

		if (MENU_STATE == 3)
        {
            //select画面表示
            B_PLAY_J.transform.localPosition = V_away;
			B_STATUS_J.transform.localPosition = V_away;
			B_EXIT_J.transform.localPosition = V_away;

			B_PLAY_E.transform.localPosition = V_away;
			B_STATUS_E.transform.localPosition = V_away;
			B_EXIT_E.transform.localPosition = V_away;
			


			// The status view reuses the upgrade buttons and level labels, raised by
			// V_menu_item_y, to show current levels and rank.
			B_Tower.transform.localPosition = V_menu_item_y + V_Tower;
			T_Tower.transform.localPosition = V_menu_item_y + V_Level_text + V_Tower;
			B_Hikouki.transform.localPosition = V_menu_item_y + V_Hikouki;
			T_Hikouki.transform.localPosition = V_menu_item_y + V_Level_text + V_Hikouki;
			B_Guard.transform.localPosition = V_menu_item_y + V_Guard;
			T_Guard.transform.localPosition = V_menu_item_y + V_Level_text + V_Guard;
			B_Missile.transform.localPosition = V_menu_item_y + V_Missile;
			T_Missile.transform.localPosition = V_menu_item_y + V_Level_text + V_Missile;
			T_Tower.text = "Level " + Tower_level;
			T_Hikouki.text = "Level " + Hikouki_level;
			T_Guard.text = "Level " + Side_level;
			T_Missile.text = "Level " + Missile_level;


			if (l_flag == 0)
			{
				rank_j[shougou_level].transform.localPosition = V_menu_rank_1;
				shougou_j.transform.localPosition = V_menu_rank_2;

			}
			else
			{
				rank_e[shougou_level].transform.localPosition = V_menu_rank_1;
				shougou_e.transform.localPosition = V_menu_rank_2;

			}
			B_OK.transform.localPosition = V_menu_ok;
			MENU_STATE = 2;


		}

		if (MENU_STATE == 4) {
			
			level_up_back.transform.localPosition = V_away;
			B_PLAY_J.transform.localPosition = V_away;
			B_STATUS_J.transform.localPosition = V_away;
			B_EXIT_J.transform.localPosition = V_away;

			B_PLAY_E.transform.localPosition = V_away;
			B_STATUS_E.transform.localPosition = V_away;
			B_EXIT_E.transform.localPosition = V_away;
			B_Tower.transform.localPosition = V_away;
			T_Tower.transform.localPosition = V_away;
			B_Hikouki.transform.localPosition = V_away;
			T_Hikouki.transform.localPosition = V_away;
			B_Guard.transform.localPosition = V_away;
			T_Guard.transform.localPosition = V_away;
			B_Missile.transform.localPosition = V_away;
			T_Missile.transform.localPosition = V_away;
			// Both language sets are hidden here, whatever l_flag is.
			rank_j[shougou_level].transform.localPosition = V_away;
			shougou_j.transform.localPosition = V_away;

			rank_e[shougou_level].transform.localPosition = V_away;
			shougou_e.transform.localPosition = V_away;
			B_OK.transform.localPosition = V_away;


			MENU_STATE = 5;


		}

		if (MENU_STATE == 5)
		{
			MENU_STATE = 0;
			LV_UP_STATE = 0;
			UI_STATE = 0;
			e_flag = 0;
		}

	}
	/// <summary>
	/// Rank panel: on entry it shows the new rank image and OK, then waits at LV_UP_STATE 1 until
	/// OK or the menu button sets 2, which hides everything; state 3 then saves in the same call.
	/// It does not call up_date_level, because item levels are unchanged.
	/// </summary>
	void shougou_up()
	{
		bannerView.Hide();
		if (LV_UP_STATE == 0)
		{
			// Incremented before use, so the image shown is the newly reached rank.
			shougou_level++;
			if (l_flag == 0)
			{
				shoukaku_j.transform.localPosition = V_rank_message;
				shoukaku_j.GetComponent<Animation>().Play();
				rank_j[shougou_level].transform.localPosition = V_rank;
			}
			else
			{
				shoukaku_e.transform.localPosition = V_rank_message;
				shoukaku_e.GetComponent<Animation>().Play();
				rank_e[shougou_level].transform.localPosition = V_rank;
			}
			B_OK.transform.localPosition = V_rank_ok;

			level_up_back.transform.localPosition = V_Level_bk;
			//効果音
			audioSource.clip = au_levelup;
			audioSource.Play();

			LV_UP_STATE = 1;
		}

		if (LV_UP_STATE == 2)
		{
			shoukaku_j.transform.localPosition = V_away;
			rank_j[shougou_level].transform.localPosition = V_away;
			shoukaku_e.transform.localPosition = V_away;
			rank_e[shougou_level].transform.localPosition = V_away;
			B_OK.transform.localPosition = V_away;
			level_up_back.transform.localPosition = V_away;
			LV_UP_STATE = 3;
		}
		if (LV_UP_STATE == 3)
		{
			save_level();

			LV_UP_STATE = 0;
			UI_STATE = 0;
			e_flag = 0;
		}
	}

	/// <summary>
	/// Level-up panel: it shows the upgrade button of each item below level 4 plus OK, then waits
	/// at LV_UP_STATE 1 for an upgrade button or OK to set 2. State 2 hides everything, and state 3
	/// pushes levels to the items, recomputes level_cnt and saves. If every item is already at 4,
	/// the panel goes straight to 3 and closes in the same call.
	/// </summary>
	void level_up()
	{
		// Becomes 1 if at least one item can still be upgraded.
		int chk_no = 0;
		bannerView.Hide();
		if (LV_UP_STATE == 0)
		{
			if (Tower_level !=4)
			{
				B_Tower.transform.localPosition = V_Tower;
				T_Tower.transform.localPosition = V_Level_text + V_Tower;
				chk_no = 1;
			}
			if (Hikouki_level != 4)
			{
				B_Hikouki.transform.localPosition = V_Hikouki;
				T_Hikouki.transform.localPosition = V_Level_text + V_Hikouki;
				chk_no = 1;
			}
			if (Side_level != 4)
			{
				B_Guard.transform.localPosition = V_Guard;
				T_Guard.transform.localPosition = V_Level_text + V_Guard;
				chk_no = 1;
			}
			if (Missile_level != 4)
			{
				B_Missile.transform.localPosition = V_Missile;
				T_Missile.transform.localPosition = V_Level_text + V_Missile;
				chk_no = 1;
			}
			if (chk_no == 1)
			{
				level_up_back.transform.localPosition = V_Level_bk;
				// OK closes the panel without a choice (b_ok), so it is shown with it.
				B_OK.transform.localPosition = V_rank_ok;
				T_Tower.text = "Level " + Tower_level;
				T_Hikouki.text = "Level " + Hikouki_level;
				T_Guard.text = "Level " + Side_level;
				T_Missile.text = "Level " + Missile_level;
				if (l_flag == 0)
				{
					level_up_j.transform.localPosition = V_Level_message;
					level_up_j.GetComponent<Animation>().Play();
				}
				else
				{
					level_up_e.transform.localPosition = V_Level_message;
					level_up_e.GetComponent<Animation>().Play();
				}
				//効果音
				audioSource.clip = au_levelup;
				audioSource.Play();
				
				
				LV_UP_STATE = 1;
			}
			else
			{
				LV_UP_STATE = 3;
			}
		}
		if (LV_UP_STATE == 2)
		{
			B_Tower.transform.localPosition = V_away;
			B_Hikouki.transform.localPosition = V_away;
			B_Guard.transform.localPosition = V_away;
			B_Missile.transform.localPosition = V_away;
			level_up_back.transform.localPosition = V_away;
			T_Tower.transform.localPosition = V_away;
			T_Hikouki.transform.localPosition = V_away;
			T_Guard.transform.localPosition = V_away;
			T_Missile.transform.localPosition = V_away;
			level_up_j.transform.localPosition = V_away;
			level_up_e.transform.localPosition = V_away;
			B_OK.transform.localPosition = V_away;
			LV_UP_STATE = 3;
		}
		if (LV_UP_STATE == 3)
		{
			// Must run before the next check so that level_cnt, and with it the coin threshold,
			// reflects the upgrade just chosen.
			up_date_level();
			save_level();

			LV_UP_STATE = 0;
			UI_STATE = 0;
			e_flag = 0;
		}
	}

	/// <summary>
	/// Upgrade buttons act only while a panel waits at LV_UP_STATE 1. Moving to 2 makes the next
	/// level_up call close the panel, so one click buys exactly one level.
	/// </summary>
	void b_tower()
	{
		//押せるかの判定
		if (LV_UP_STATE == 1)
		{
			Tower_level++;
			LV_UP_STATE = 2;
			audioSource.clip = au_button;
			audioSource.Play();

		}
	}
	void b_hikouki()
	{
		//押せるかの判定
		if (LV_UP_STATE == 1)
		{
			Hikouki_level++;
			LV_UP_STATE = 2;
			audioSource.clip = au_button;
			audioSource.Play();

		}
	}
	void b_guard()
	{
		//押せるかの判定
		if (LV_UP_STATE == 1)
		{
			Side_level++;
			LV_UP_STATE = 2;
			audioSource.clip = au_button;
			audioSource.Play();

		}
	}
	void b_missile()
	{
		//押せるかの判定
		if (LV_UP_STATE == 1)
		{
			Missile_level++;
			LV_UP_STATE = 2;
			audioSource.clip = au_button;
			audioSource.Play();

		}
	}
	/// <summary>
	/// Ignored while the menu is already open. An open level-up or rank panel is closed without a
	/// choice (the rank panel has already raised shougou_level), and then Update opens the menu.
	/// </summary>
	void b_menu()
	{
		//押せるかの判定
		if ((UI_STATE != 3))
		{
			if ((UI_STATE == 1) || (UI_STATE == 2))
			{
				LV_UP_STATE = 2;
			}

			MENU_STATE = 1;
			audioSource.clip = au_button;
			audioSource.Play();

		}
	}
	/// <summary>
	/// OK closes a panel without buying, or closes the menu from either the main view or the status
	/// view.
	/// </summary>
	void b_ok()
	{
		//押せるかの判定
		if ((UI_STATE == 1) || (UI_STATE == 2))
		{
			LV_UP_STATE = 2;
			audioSource.clip = au_button;
			audioSource.Play();

		}
		if (UI_STATE == 3)
		{
			MENU_STATE = 4;
			audioSource.clip = au_button;
			audioSource.Play();


		}
	}
	/// <summary>
	/// PLAY closes the menu through MENU_STATE 4.
	/// </summary>
	void b_play()
	{
		MENU_STATE = 4;
		audioSource.clip = au_button;
		audioSource.Play();

	}
	/// <summary>
	/// STATUS switches the open menu to the status view through MENU_STATE 3.
	/// </summary>
	void b_status()
	{
		MENU_STATE = 3;
		audioSource.clip = au_button;
		audioSource.Play();

	}
	/// <summary>
	/// Destroys the banner and saves coins and levels before quitting.
	/// </summary>
	void b_exit()
	{
		bannerView.Destroy();
		audioSource.clip = au_button;
		audioSource.Play();
		save_coin();
		save_level();
		Application.Quit();
	}

	/// <summary>
	/// Copies the four item levels to the item objects' components and derives level_cnt as
	/// upgrades bought; since each item starts at 1, levels 2, 1, 3 and 1 give 7-4 = 3.
	/// </summary>
	void up_date_level()
	{
		Tower.GetComponent<Tower_CTRL>().level = Tower_level;
		Side.GetComponent<SideGuard>().level = Side_level;
		Hikouki.GetComponent<Hikouki_CTRL>().level = Hikouki_level;
		Missile.GetComponent<missile_CTRL>().level = Missile_level;
		level_cnt = Tower_level + Side_level + Hikouki_level + Missile_level-4;

	}
	/// <summary>
	/// c_flag stays 0 until save_coin has run once, because GetInt returns 0 for a missing key, so
	/// a new player starts with 600 coins.
	/// </summary>
	void load_coin()
	{
		int c_flag = PlayerPrefs.GetInt("c_flag");
		if (c_flag == 0)
		{
			coin_num = 600;
		}
		else
		{
			coin_num = ulong.Parse(PlayerPrefs.GetString("coin_num"));
		}
	}
	void save_coin()
	{
		PlayerPrefs.SetString("coin_num", coin_num.ToString());
		PlayerPrefs.SetInt("c_flag", 1);//保存してるかどうかのフラグ
	}
	/// <summary>
	/// Missing keys read as 0 and are raised to 1, the starting item level, while shougou_level
	/// stays at 0.
	/// </summary>
	void load_level()
	{
		Tower_level = PlayerPrefs.GetInt("Tower_level");
		Side_level = PlayerPrefs.GetInt("Side_level");
		Hikouki_level = PlayerPrefs.GetInt("Hikouki_level");
		Missile_level = PlayerPrefs.GetInt("Missile_level");
		shougou_level = PlayerPrefs.GetInt("shougou_level");
		if (Tower_level == 0)
		{
			Tower_level = 1;
		}
		if (Side_level == 0)
		{
			Side_level = 1;
		}
		
		if (Hikouki_level == 0)
		{
			Hikouki_level = 1;
		}
		if (Missile_level == 0)
		{
			Missile_level = 1;
		}


	}
	/// <summary>
	/// Rank is saved only here, so it is written when either panel finishes or on exit.
	/// </summary>
	void save_level()
	{
		PlayerPrefs.SetInt("Tower_level",Tower_level);
		PlayerPrefs.SetInt("Side_level",Side_level);
		PlayerPrefs.SetInt("Hikouki_level",Hikouki_level);
		PlayerPrefs.SetInt("Missile_level",Missile_level);

		PlayerPrefs.SetInt("shougou_level", shougou_level);



	}

}
