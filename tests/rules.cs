// The rules that the jobs rest on: thresholds, draw weights and the chest's kind.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class rules : play
{
	// How often each roulette result is drawn in 7300 draws.
	int[] draws(int level, float idle)
	{
		// p_level and the private idle time r_count are set directly. The private set_image is
		// then called 7300 times and each sel_num from 0 to 6 is tallied.
		var r = one<rulette_ctrl>();
		r.p_level = level;
		typeof(rulette_ctrl).GetField("r_count", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(r, idle);
		var set_image = typeof(rulette_ctrl).GetMethod("set_image", BindingFlags.Instance | BindingFlags.NonPublic);
		var n = new int[7];
		for (int i = 0; i < 7300; i++)
		{
			set_image.Invoke(r, null);
			n[(int)field(r, "sel_num")]++;
		}
		return n;
	}

	[Fact]
	public void roulette_weights_follow_the_level_count_and_idle_time()
	{
		game();
		var n = draws(2, 0);
		// At level 2 results 5 and 6 never come. Result 0 comes about three times as often as each
		// of 1 to 4.
		Assert.Equal(0, n[5] + n[6]);
		Assert.InRange(n[0], 2800, 3500);
		Assert.All(n.Skip(1).Take(4), k => Assert.InRange(k, 850, 1200));
		n = draws(3, 0);
		Assert.InRange(n[5], 140, 260);
		Assert.InRange(n[6], 60, 140);
		// With 100 idle seconds dev becomes 6, and result 0 takes most of the draws.
		n = draws(3, 100);
		Assert.Equal(6, one<rulette_ctrl>().dev);
		Assert.InRange(n[0], 5600, 6200);
	}

	[Fact]
	public void level_up_needs_more_than_the_threshold_and_leaves_capped_defences_out()
	{
		game(("c_flag", 1), ("coin_num", 1500), ("Tower_level", 2));
		// 1500 coins are not enough, while 1501 are. A defence at level 4 is left off the panel,
		// and with all four at level 4 no panel shows.
		Assert.DoesNotContain("level_up_e", run("wait 10.2", "show"));
		one<UI_TOP>().coin_num = 1501;
		Assert.Contains("B_Tower, B_Hikouki, B_Guard, B_Missile", run("wait 0.1", "show"));
		game(("c_flag", 1), ("coin_num", 5001), ("Tower_level", 4), ("shougou_level", 1));
		var shown = run("wait 10.2", "show");
		Assert.Contains("on screen: coin_num_text \"5001\", B_Hikouki, B_Guard, B_Missile, T_Hikouki", shown);
		game(("c_flag", 1), ("coin_num", 999999999), ("Tower_level", 4), ("Side_level", 4), ("Hikouki_level", 4), ("Missile_level", 4), ("shougou_level", 4));
		Assert.DoesNotContain("level_up_back", run("wait 10.2", "show"));
	}

	[Fact]
	public void rank_up_comes_at_level_counts_3_6_9_12_and_stops_at_rank_4()
	{
		// The level count is the sum of levels above 1. Here 3 + 2 = 5 gives no rank-up, 3 + 3 = 6
		// gives rank 2, and rank 4 stops there.
		game(("Tower_level", 4), ("Side_level", 3), ("shougou_level", 1));
		Assert.DoesNotContain("shoukaku_e", run("wait 10.2", "show"));
		game(("Tower_level", 4), ("Side_level", 4), ("shougou_level", 1));
		Assert.Contains("rank_e2", run("wait 10.2", "show"));
		game(("Tower_level", 4), ("Side_level", 4), ("Hikouki_level", 4), ("Missile_level", 4), ("shougou_level", 4));
		Assert.DoesNotContain("shoukaku_e", run("wait 10.2", "show"));
	}

	// How many of 300 chests are diamond ones.
	int diamonds()
	{
		int n = 0;
		for (int i = 0; i < 300; i++)
		{
			// Each chest is made by one frame and destroyed after its name is read. The second
			// frame lets the destroy take effect before one finds the next chest.
			one<takara_CTRL>().flag = 1;
			Engine.Frame();
			var chest = one<takara>();
			if (chest.name == "takara_dia") n++;
			Object.Destroy(chest.gameObject);
			Engine.Frame();
		}
		return n;
	}

	[Fact]
	public void diamond_chests_come_a_fifth_of_the_time_from_level_count_6()
	{
		game(("Tower_level", 3), ("Side_level", 2), ("Hikouki_level", 2), ("Missile_level", 2), ("shougou_level", 2));
		Assert.Equal(0, diamonds());
		game(("Tower_level", 3), ("Side_level", 3), ("Hikouki_level", 2), ("Missile_level", 2), ("shougou_level", 2));
		// A level count of 5 gives no diamonds. A count of 6 gives about a fifth of 300, or 60.
		Assert.InRange(diamonds(), 35, 90);
	}
}
