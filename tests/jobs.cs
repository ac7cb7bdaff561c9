// One test a job of the game, through the scenes as the example builds them and its commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scenes as the example starts them, its commands, and what the tests read of the scene.
public abstract class play
{
	/// <summary>
	/// The example writes everything it prints into this writer, so run can clear it and return
	/// only what its own commands printed.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	// The title scene as the example starts it, from the given saved progress.
	protected void title(string lang, params (string, object)[] prefs)
	{
		// The language is set before start so the title scene picks it up: en_US gives the _E
		// buttons and ja_JP the _J buttons.
		Environment.SetEnvironmentVariable("LANG", lang);
		// Saved progress from earlier tests is wiped, so only the given pairs count. Each value is
		// stored as text through ToString, so a value of 2 is saved as "2".
		PlayerPrefs.DeleteAll();
		foreach (var (key, value) in prefs) PlayerPrefs.SetString(key, value.ToString());
		// A fixed seed makes the coin drops and roulette draws repeat from run to run.
		UnityEngine.Random.InitState(1);
		// The writer is handed over before start, and start is called last so that it sees the
		// language, the progress and the seed.
		example.output = output;
		example.start();
	}

	/// <summary>
	/// Every game test starts from the English title and presses play, so the game scene shows the
	/// _E buttons.
	/// </summary>
	protected void game(params (string, object)[] prefs)
	{
		title("en_US.UTF-8", prefs);
		run("press B_PLAY_E");
	}

	protected string run(params string[] commands)
	{
		// Clearing first means the returned text holds only the output of these commands. The
		// commands run in order, so a "wait" moves time on before the command after it runs.
		output.GetStringBuilder().Clear();
		foreach (var c in commands) example.exec(c);
		return output.ToString();
	}

	/// <summary>
	/// one throws when no such component exists, because First fails on an empty array. count
	/// returns 0 in that case.
	/// </summary>
	protected static T one<T>() where T : Component => Object.FindObjectsOfType<T>().First();
	protected static int count<T>() where T : Component => Object.FindObjectsOfType<T>().Length;
	/// <summary>
	/// Only private or internal instance fields are searched, so a public field or a static field
	/// is not found this way.
	/// </summary>
	protected static object field(object o, string name) =>
		o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

	// The roulette ends on a result: its effect fires as rulette_ctrl fires it.
	protected void result(int sel)
	{
		// The private result is written first and the state is set to 4, then one frame runs so
		// the controller acts on both. The tests use 1 for the side guard, 2 for the plane, 3 for
		// the tower, 4 for missiles, 5 for a chest and 6 for all of them.
		var r = one<rulette_ctrl>();
		typeof(rulette_ctrl).GetField("sel_num", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(r, sel);
		r.rulette_state = 4;
		Engine.Frame();
	}
}

public class jobs : play
{
	[Fact]
	public void title_buttons_follow_the_language_and_play_or_end()
	{
		title("en_US.UTF-8");
		Assert.Contains("on screen: B_PLAY_E, B_END_E\n", run("show"));
		Assert.Contains("scene game loaded", run("press B_PLAY_E"));
		title("ja_JP.UTF-8");
		Assert.Contains("on screen: B_PLAY_J, B_END_J\n", run("show"));
		Assert.Contains("B_END_E is not on screen", run("press B_END_E"));
		Assert.Contains("game quit", run("press B_END_J"));
	}

	[Fact]
	public void title_rains_a_coin_every_half_second()
	{
		title("en_US.UTF-8");
		run("wait 0.5");
		Assert.Equal(1, count<coin>());
		var p = one<coin>().transform.position;
		// The coin starts at x 0 and z 10 and has fallen a little in half a second, so its y lies
		// between 26 and 27.
		Assert.True(p.x == 0 && p.z == 10 && p.y < 27 && p.y > 26);
		run("wait 0.5");
		Assert.Equal(2, count<coin>());
	}

	[Fact]
	public void holding_the_back_panel_drops_paid_coins_in_front_of_it()
	{
		game();
		// Holding for one second pays 6 coins, so 600 becomes 594, and the scene then holds the 15
		// starting coins plus those 6.
		Assert.Contains("balance 594", run("hold 320 420 1", "show"));
		Assert.Equal(15 + 6, count<coin>());
		Assert.All(Object.FindObjectsOfType<coin>().Where(c => c.transform.position.y > 1), c => Assert.Equal(-15, c.transform.position.z, 3));
		run("press B_MENU_E", "wait 0.1");
		// With the menu open, holding pays nothing and the balance stays at 594.
		Assert.Contains("balance 594", run("hold 320 420 1", "show"));
	}

	[Fact]
	public void a_coin_in_the_win_slot_pays_one_with_a_rising_message()
	{
		game();
		// One coin is paid, bringing 600 down to 599, and the win slot pays one back, so the
		// balance is 600 again.
		var shown = run("hold 320 750 0.05", "wait 1", "show");
		Assert.Contains("balance 600", shown);
		Assert.Contains("message \"+1\"", shown);
		// A second later the message is still shown, now with a height. By 4.5 seconds it is gone.
		Assert.Contains("message \"+1\" at y", run("wait 1", "show"));
		Assert.DoesNotContain("message", run("wait 2.5", "show"));
	}

	[Fact]
	public void a_coin_resting_in_the_pocket_starts_the_roulette_and_is_credited()
	{
		game();
		var shown = run("hold 336 420 0.05", "wait 2", "show");
		Assert.Contains("roulette: reel", shown);
		Assert.Contains("pocket coin colour", shown);
		// The test polls every 0.25 s, for up to 40 polls or ten seconds, until a result shows.
		for (int i = 0; i < 40 && !shown.Contains("result"); i++) shown = run("wait 0.25", "show");
		Assert.Contains("result", shown);
		run("wait 2");
		Assert.Equal(0, one<rulette_ctrl>().rulette_state);
		Assert.Equal(0, one<po>().lock_on);
		// After the roulette resets, the credited pocket coin brings the balance back from 599 to
		// 600.
		Assert.Equal(600ul, one<UI_TOP>().coin_num);
	}

	[Fact]
	public void the_roulette_draws_fewer_effects_after_90_idle_seconds()
	{
		game();
		var r = one<rulette_ctrl>();
		// After 100 seconds without a touch, which is more than 90, the next spin uses dev 6. A
		// frame must run after rulette_start for that value to be set.
		run("wait 100");
		r.rulette_start();
		Engine.Frame();
		Assert.Equal(6, r.dev);
		// The hold resets the idle time, so 12 seconds later the spin is back to dev 1.
		run("wait 12", "hold 320 420 0.05");
		r.rulette_start();
		Engine.Frame();
		Assert.Equal(1, r.dev);
	}

	[Fact]
	public void side_guard_rises_for_ten_seconds_a_level()
	{
		game(("Side_level", 2));
		result(1);
		// At level 2 the guard stays up for 20 seconds. It is still at 1.50 at 19.5 s and down at
		// -18.50 by 20.5 s.
		Assert.Contains("side guard y 1.50", run("wait 19.5", "show"));
		Assert.Contains("side guard y -18.50", run("wait 1", "show"));
	}

	[Fact]
	public void air_support_flies_across_once_dropping_five_coins_a_level()
	{
		game(("Hikouki_level", 2));
		result(2);
		Assert.Contains("plane (", run("show"));
		// The plane starts at a height of 20 and is off at 500 after 3.5 s. At level 2 it drops 2
		// × 5 = 10 coins on top of the 15.
		Assert.Equal(20f, one<Hikouki_CTRL>().transform.position.y);
		run("wait 3.5");
		Assert.Equal(500f, one<Hikouki_CTRL>().transform.position.y);
		Assert.Equal(15 + 10, count<coin>());
	}

	[Fact]
	public void towers_stack_covers_that_sink_and_let_their_coins_loose()
	{
		game(("Tower_level", 2));
		result(3);
		Assert.Contains("3 covers", run("show"));
		Assert.Contains("in play: 21 coins, 0 covers", run("wait 1", "show"));
	}

	[Fact]
	public void missiles_fall_one_after_another_and_burst()
	{
		game(("Missile_level", 2));
		result(4);
		// At level 2 two missiles are in play. The first has burst by 4.4 s, the second after a
		// further 2.7 s.
		Assert.Contains("2 missiles, 0 bursts", run("show"));
		var shown = run("wait 4.4", "show");
		Assert.Contains("1 bursts", shown);
		Assert.Contains("in play: 23 coins", shown);
		Assert.Contains("0 bursts", run("wait 1.5", "show"));
		Assert.Contains("1 bursts", run("wait 1.2", "show"));
	}

	[Fact]
	public void a_treasure_chest_in_the_pocket_pays_its_coins()
	{
		game();
		result(5);
		Assert.Contains("1 chests", run("show"));
		// A gold chest pays 100, so the balance goes from 600 to 700 within 8 seconds.
		Assert.Equal("takara_gold", one<takara>().name);
		var shown = run("wait 8", "show");
		Assert.Contains("balance 700", shown);
		Assert.Contains("message \"+100\"", shown);
		Assert.Contains("0 chests", shown);
	}

	[Fact]
	public void seven_seven_seven_fires_all_five_effects()
	{
		game();
		// The tower's flag is set to 1 before the draw of 6. The extra frame lets the effects
		// started in the first frame appear before show.
		one<Tower_CTRL>().flag = 1;
		result(6);
		Engine.Frame();
		var shown = run("show");
		Assert.Contains("side guard y 1.50", shown);
		Assert.Contains("4 covers, 1 chests, 1 missiles", shown);
		Assert.Equal(20f, one<Hikouki_CTRL>().transform.position.y);
	}

	[Fact]
	public void level_up_raises_the_chosen_defence_or_closes_without_a_choice()
	{
		// With c_flag at 1 the saved coin_num is used, and 2000 is enough for a level-up panel.
		// The panel appears between 9.9 s and 10.2 s.
		game(("c_flag", 1), ("coin_num", 2000));
		Assert.DoesNotContain("B_Tower", run("wait 9.9", "show"));
		var shown = run("wait 0.3", "show");
		Assert.Contains("B_Tower, B_Hikouki, B_Guard, B_Missile, T_Tower \"Level 1\"", shown);
		Assert.Contains("level_up_back, level_up_e", shown);
		run("press B_Missile", "wait 0.1");
		Assert.DoesNotContain("B_Tower", run("show"));
		// The choice is saved and also applied to the running missile controller.
		Assert.Equal(2, PlayerPrefs.GetInt("Missile_level"));
		Assert.Equal(2, one<missile_CTRL>().level);
		// Ten seconds later a panel shows B_OK. Pressing it closes the panel without raising
		// anything, and the next panel comes ten seconds after that.
		Assert.Contains("B_OK", run("wait 10.2", "show"));
		Assert.DoesNotContain("B_Tower", run("press B_OK", "wait 0.1", "show"));
		Assert.Contains("B_Tower", run("wait 10.2", "show"));
		Assert.DoesNotContain("B_Tower", run("press B_MENU_E", "wait 0.1", "show"));
		// Only the missile choice counts, so level_cnt is 1.
		Assert.Equal(1, one<UI_TOP>().level_cnt);
	}

	[Fact]
	public void rank_up_shows_the_new_rank_until_ok()
	{
		// Three defences at level 2 give a level count of 3: one level above 1 for each. That
		// count brings rank 1.
		game(("Tower_level", 2), ("Side_level", 2), ("Hikouki_level", 2));
		var shown = run("wait 10.2", "show");
		Assert.Contains("shoukaku_e", shown);
		Assert.Contains("rank_e1", shown);
		Assert.Contains("B_OK", shown);
		Assert.DoesNotContain("rank_e1", run("press B_OK", "wait 0.1", "show"));
		Assert.Equal(1, PlayerPrefs.GetInt("shougou_level"));
	}

	[Fact]
	public void menu_opens_status_play_and_exit()
	{
		game(("Tower_level", 3), ("shougou_level", 2));
		Assert.Contains("B_PLAY_E, B_STATUS_E, B_EXIT_E", run("press B_MENU_E", "wait 0.1", "show"));
		var shown = run("press B_STATUS_E", "wait 0.1", "show");
		Assert.Contains("T_Tower \"Level 3\"", shown);
		Assert.Contains("rank_e2", shown);
		Assert.DoesNotContain("T_Tower", run("press B_OK", "wait 0.1", "show"));
		Assert.DoesNotContain("B_PLAY_E", run("press B_MENU_E", "wait 0.1", "press B_PLAY_E", "wait 0.1", "show"));
		// One coin is paid before exit, so the saved balance is 599.
		Assert.Contains("game quit", run("hold 320 420 0.05", "press B_MENU_E", "wait 0.1", "press B_EXIT_E"));
		Assert.Equal("599", PlayerPrefs.GetString("coin_num"));
		Assert.True(one<UI_TOP>().bannerView.destroyed);
	}

	[Fact]
	public void progress_starts_at_600_and_level_1_and_is_saved_and_loaded()
	{
		game();
		Assert.Contains("balance 600", run("show"));
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { one<Tower_CTRL>().level, one<SideGuard>().level, one<Hikouki_CTRL>().level, one<missile_CTRL>().level });
		Assert.Equal(0, one<UI_TOP>().shougou_level);
		// After 3.1 s the balance of 599 is already saved.
		run("hold 320 420 0.05", "wait 3.1");
		Assert.Equal("599", PlayerPrefs.GetString("coin_num"));
		PlayerPrefs.SetInt("Side_level", 3);
		PlayerPrefs.SetInt("shougou_level", 1);
		// Calling start again reloads the saved progress into the new scenes.
		example.start();
		Assert.Contains("balance 599", run("press B_PLAY_E", "show"));
		Assert.Equal(3, one<SideGuard>().level);
		Assert.Equal(1, one<UI_TOP>().shougou_level);
	}

	[Fact]
	public void a_balance_below_10_becomes_300()
	{
		// A saved balance of 9 is raised to 300, while 10 is kept.
		game(("c_flag", 1), ("coin_num", 9));
		Assert.Contains("balance 300", run("show"));
		game(("c_flag", 1), ("coin_num", 10));
		Assert.Contains("balance 10", run("show"));
	}

	[Fact]
	public void banner_shows_10_seconds_after_every_300_and_hides_for_panels()
	{
		game();
		// The banner first shows at 300 s and stays for 10 s. It then shows again 300 s later, and
		// opening the menu hides it.
		Assert.Contains("banner hidden", run("wait 299.5", "show"));
		Assert.Contains("banner shown", run("wait 1", "show"));
		Assert.Contains("banner hidden", run("wait 10", "show"));
		Assert.Contains("banner shown", run("wait 300", "show"));
		Assert.Contains("banner hidden", run("press B_MENU_E", "wait 0.1", "show"));
	}

	[Fact]
	public void finger_blinks_until_the_first_touch()
	{
		game();
		// Twelve steps of 0.1 s must catch the finger both shown and hidden.
		var seen = Enumerable.Range(0, 12).Select(i => run("wait 0.1", "show").Contains("finger")).ToArray();
		Assert.Contains(true, seen);
		Assert.Contains(false, seen);
		run("hold 320 420 0.05");
		Assert.DoesNotContain("finger", run("wait 0.5", "show", "wait 0.5", "show"));
	}

	[Fact]
	public void pusher_and_pocket_go_to_and_fro_carrying_the_panels()
	{
		game();
		float z0 = 0, z1 = -100, x0 = 0, x1 = 0;
		var pk = one<pocket>().transform;
		// Over 1500 frames the test tracks the pusher's z and the pocket's x. po must match the
		// pocket's x, and po_C must sit about 1.7 to its right.
		for (int i = 0; i < 1500; i++)
		{
			Engine.Frame();
			float z = one<ita_push>().transform.position.z, x = pk.position.x;
			z0 = Math.Min(z0, z); z1 = Math.Max(z1, z); x0 = Math.Min(x0, x); x1 = Math.Max(x1, x);
			Assert.Equal(x, one<po>().transform.position.x, 3);
			Assert.InRange(GameObject.Find("po_C").transform.position.x - x, 1.65f, 1.75f);
		}
		Assert.InRange(z0, -24.4f, -24.3f);
		Assert.InRange(z1, -16.4f, -16.3f);
		Assert.InRange(x0, -4.9f, -4.86f);
		Assert.InRange(x1, 4.86f, 4.9f);
	}

	[Fact]
	public void coins_sound_on_landing_are_nudged_off_piles_and_go_below_the_board()
	{
		game();
		run("wait 1");
		Assert.Null(GameObject.Find("coin_init"));
		// Every coin that has landed has no parent and a count of 1, and its sound has played
		// exactly when its test flag is set.
		Assert.All(Object.FindObjectsOfType<coin>(), c => Assert.True(c.transform.parent == null && c.count == 1 && c.audioSource.played == c.test));
		result(1);
		var high = Object.Instantiate(one<coin>().gameObject);
		// A coin dropped onto the pile settles at y 3.15 with a small downward push of -0.02. A
		// coin placed at y 0 and x 15 is removed, so Unity's comparison reports it as null.
		high.transform.position = new Vector3(-10.5f, 3.5f, -20);
		var low = Object.Instantiate(one<coin>().gameObject);
		low.transform.position = new Vector3(15, 0, -20);
		run("wait 1");
		Assert.Equal(3.15f, high.transform.position.y, 3);
		Assert.Equal(-0.02f, high.GetComponent<Rigidbody>().velocity.y);
		Assert.True(low == null);
	}
}
