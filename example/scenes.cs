// The title and game scenes as the editor's scenes would hold them, built in code: the objects,
// their scripts with every public reference wired, and the prefabs. Art is left blank.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class scenes
{
	/// <summary>
	/// Its x of 8000 is what Program's on_screen treats as hidden.
	/// </summary>
	static readonly Vector3 away = new Vector3(8000, 8000, 0);

	static GameObject make(string name, float x, float y, float z, float sx = 1, float sy = 1, float sz = 1, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(sx, sy, sz);
		return go;
	}

	// A box collider; a body also moves by its velocity, and falls with gravity.
	static GameObject box(GameObject go, bool trigger = false, bool body = false, bool gravity = false)
	{
		// Physics takes the box's size from the transform's scale, so the scale given to make is
		// the collider's size.
		go.AddComponent<Collider>().isTrigger = trigger;
		// Set explicitly because a new Rigidbody falls by default; a body without gravity moves
		// only by its velocity.
		if (body) go.AddComponent<Rigidbody>().useGravity = gravity;
		return go;
	}

	static GameObject child(GameObject parent, GameObject go)
	{
		go.transform.parent = parent.transform;
		return go;
	}

	static AudioClip clip(string name) => new AudioClip { name = name };

	// Each Button, Text and Image field, and each Image array, gets objects named after it.
	static void wire(MonoBehaviour m, Func<string, Vector3> place)
	{
		// Goes through the public fields found by reflection; an Image[] field gets five Images
		// named with the field name followed by 0 to 4. The place callback picks each widget's
		// position from its name.
		foreach (var f in m.GetType().GetFields())
		{
			if (f.FieldType == typeof(Image[]))
				f.SetValue(m, Enumerable.Range(0, 5).Select(i => (Image)widget(f.Name + i, typeof(Image), place)).ToArray());
			else if (f.FieldType == typeof(Button) || f.FieldType == typeof(Text) || f.FieldType == typeof(Image))
				f.SetValue(m, widget(f.Name, f.FieldType, place));
		}
	}

	static Component widget(string name, Type type, Func<string, Vector3> place)
	{
		var go = new GameObject(name);
		go.transform.localPosition = place(name);
		// Every widget gets an Animation, so any script can play one on it.
		go.AddComponent<Animation>();
		return go.AddComponent(type);
	}

	static GameObject message(string text)
	{
		var m = make("message", 0, 0, 0);
		m.AddComponent<TextMesh>().text = text;
		m.AddComponent<coin_message>();
		// Taken out of the scene, it appears only through copies.
		return Engine.Prefab(m);
	}

	static GameObject make_coin()
	{
		// A 1.6 by 0.3 by 1.6 box tagged "coin" that falls with gravity.
		var c = box(make("coin", 0, 0, 0, 1.6f, 0.3f, 1.6f, "coin"), body: true, gravity: true);
		c.AddComponent<Renderer>().material.color = new Color(1, 0.84f, 0);
		c.AddComponent<AudioSource>();
		var s = c.AddComponent<coin>();
		s.test = clip("coin");
		// Each effect is its own prefab carrying its own "+1" message.
		s.boom = make_effect("boom");
		s.boom2 = make_effect("boom2");
		return Engine.Prefab(c);
	}

	static GameObject make_effect(string name)
	{
		var e = make(name, 0, 0, 0);
		e.AddComponent<coin_get>().message = message("+1");
		return Engine.Prefab(e);
	}

	static GameObject make_cover(GameObject coin)
	{
		// A gravity-free body with two coin_t children at x -0.8 and 0.8, both pointing to the
		// coin prefab; Prefab also takes the children out of the scene.
		var c = box(make("coin_cover", 0, 0, 0, 3, 1, 3, "coin_cover"), body: true);
		c.AddComponent<coin_cover>();
		foreach (var x in new[] { -0.8f, 0.8f })
			child(c, make("coin_t", x, 0, 0)).AddComponent<coin_t>().coin_ref = coin;
		return Engine.Prefab(c);
	}

	static GameObject make_missile(GameObject cover)
	{
		// A trigger body without gravity; its 4 by 4 by 4 burst becomes a prefab of its own.
		var m = box(make("missile", 0, 0, 0, 1, 2, 1), trigger: true, body: true);
		var s = m.AddComponent<missile>();
		s.coin_m = cover;
		var burst = make("missile_boom", 0, 0, 0, 4, 4, 4);
		burst.AddComponent<missile_boom>();
		s.boom = Engine.Prefab(burst);
		return Engine.Prefab(m);
	}

	static GameObject make_chest(string name, ulong vol, int id)
	{
		var t = box(make(name, 0, 0, 0, 3, 2, 2), body: true);
		var s = t.AddComponent<takara>();
		s.coin_vol = vol;
		s.ID = id;
		var get = make("takara_get", 0, 0, 0);
		// Left blank; takara_get writes the payout sum into the copy.
		get.AddComponent<takara_get>().message = message("");
		s.boom = Engine.Prefab(get);
		return Engine.Prefab(t);
	}

	/// <summary>
	/// Empty named prefabs; every name starts with "reel", which is the prefix Program.show filters
	/// on.
	/// </summary>
	static GameObject reel(string name) => Engine.Prefab(make(name, 0, 0, 0));

	/// <summary>
	/// Pocket parts are bodies without gravity, so they can be moved by velocity but never fall.
	/// </summary>
	static GameObject panel(string name, float x, float y, float z, float sx, float sy, float sz) =>
		box(make(name, x, y, z, sx, sy, sz), body: true);

	public static void title()
	{
		var coin = make_coin();
		make("Main Camera", 0, 40, 10).AddComponent<Camera>();
		var t = make("title", 0, 0, 0);
		t.AddComponent<AudioSource>();
		var s = t.AddComponent<title>();
		// Names starting with B_PLAY go at y -100 and the rest at y -300; none is at x 8000, so
		// all count as on screen.
		wire(s, name => new Vector3(0, name.StartsWith("B_PLAY") ? -100 : -300, 0));
		s.au_button = clip("button");
		make("dmp", 0, 0, 0).AddComponent<dmp_ctrl>().coin_ref = coin;
	}

	public static void game()
	{
		var coin = make_coin();
		var cover = make_cover(coin);
		// With ScreenPointToRay, the screen centre (320, 480) maps to x 0, z -15. Screen y runs
		// from 0 to 960, which maps to z -39 to 9, and screen x from 0 to 640 maps to x -16 to 16,
		// covering the whole table.
		make("Main Camera", 0, 40, -15).AddComponent<Camera>();

		var ui = make("UI_TOP", 0, 0, 0);
		ui.AddComponent<AudioSource>();
		var top = ui.AddComponent<UI_TOP>();
		// Only the coin count, the menu buttons and the finger get visible places; every other
		// widget goes to away and counts as hidden.
		wire(top, name => name == "coin_num_text" ? new Vector3(0, 860, 0) : name.StartsWith("B_MENU") ? new Vector3(331, 727, 0)
			: name == "finger" ? new Vector3(60, 475, 0) : away);
		top.au_levelup = clip("levelup");
		top.au_button = clip("button");
		var player = make("player", 0, 0, 0).AddComponent<player_ctrl>();
		player.coin_ref = coin;
		player.UI_TOP = ui;

		// The table's top is y 0, from the back (z -30) to the win slot at its front edge (z 0).
		box(make("dai", 0, -1, -15, 20, 2, 30, "dai"));
		box(make("dai_back", 0, 10, -15, 20, 0.2f, 30), trigger: true);
		// A trigger 4 deep centred at z 2 and y -3. It spans z 0 to 4 and y -5 to -1, just past
		// the table's front edge and below its top, so coins that fall off the front enter it.
		box(make("coin_break", 0, -3, 2, 20, 4, 4, "coin_break"), trigger: true);
		// Spans z -21 to -19 near the back, a body without gravity that the ita_push script moves.
		box(make("ita_push", 0, 1, -20, 20, 2, 2), body: true).AddComponent<ita_push>();

		// The pocket: a floor, two side walls, a back and a front wall and two flaps, with po over them.
		var base_obj = make("pocket", 0, 0, -15);
		base_obj.AddComponent<Renderer>().material.color = new Color(1, 0.4f, 0.7f);
		var pk = base_obj.AddComponent<pocket>();
		pk.po_A = panel("po_A", 0, 0.25f, -15, 3, 0.5f, 3);
		pk.po_B = panel("po_B", -1.7f, 1, -15, 0.4f, 2, 3.8f);
		pk.po_C = panel("po_C", 1.7f, 1, -15, 0.4f, 2, 3.8f);
		pk.po_D = panel("po_D", 0, 1, -16.7f, 3, 2, 0.4f);
		pk.po_E = panel("po_E", 0, 0.6f, -13.3f, 3, 1.2f, 0.4f);
		pk.po_F = panel("po_F", -2.4f, 0.1f, -15, 1, 0.2f, 3.8f);
		pk.po_G = panel("po_G", 2.4f, 0.1f, -15, 1, 0.2f, 3.8f);
		// The trigger spans x and z 2.2 either side of the pocket's centre, from y 0 to 3, over
		// the floor and walls.
		var po = box(make("po", 0, 1.5f, -15, 4.4f, 3, 4.4f), trigger: true).AddComponent<po>();
		pk.po = po.gameObject;

		var rul = make("rulette", 0, 0, 0);
		rul.AddComponent<AudioSource>();
		var r = rul.AddComponent<rulette_ctrl>();
		r.r_image_null = reel("reel_none");
		r.r_side_guard = reel("reel_side_guard");
		r.r_hikouki = reel("reel_air_support");
		r.r_tower = reel("reel_tower");
		r.r_bomb = reel("reel_bomb");
		r.r_takara = reel("reel_treasure");
		r.r_777 = reel("reel_777");
		r.ru_dy = reel("reel");
		r.ru_dy2 = reel("reel");
		// Placed at x -100 so that Program.show can read its moving away as a result being on
		// show.
		r.r_game_text = make("r_game_text", -100, 13.6f, -18.27f);
		r.r_game_text.AddComponent<TextMesh>();
		r.r_game_text.AddComponent<Animation>();
		r.test = clip("reel");
		r.test2 = clip("result");
		r.UI_TOP = ui;
		r.pocket = base_obj;
		// Links po to the roulette, so what enters the pocket can reach the roulette's controller.
		po.rul = rul;

		var bomb = make("missile_CTRL", 0, 0, 0);
		bomb.AddComponent<missile_CTRL>().missile = make_missile(cover);
		var takara = make("takara_CTRL", 0, 0, 0);
		var tc = takara.AddComponent<takara_CTRL>();
		tc.gold = make_chest("takara_gold", 100, 0);
		tc.dia = make_chest("takara_dia", 500, 1);
		tc.UI_TOP = ui;
		var tower = make("Tower_CTRL", 0, 0, 0);
		tower.AddComponent<Tower_CTRL>().cover = cover;
		// The walls sit at x -10.5 and 10.5, just outside the table's half-width of 10, and run
		// its full 30 length.
		var side = make("side_guard", 0, 1.5f, -15);
		side.AddComponent<SideGuard>();
		child(side, box(make("guard_L", -10.5f, 1.5f, -15, 1, 3, 30)));
		child(side, box(make("guard_R", 10.5f, 1.5f, -15, 1, 3, 30)));
		// Hikouki_CTRL flies it from x -10 to the mirrored x 10, dropping 5 coins a level evenly
		// along the way.
		var plane = make("hikouki", -10, 20, -10);
		plane.AddComponent<Hikouki_CTRL>().coin_ref = coin;
		// UI_TOP and the roulette are given the same controller objects.
		top.Tower = tower;
		top.Side = side;
		top.Hikouki = plane;
		top.Missile = bomb;
		r.side_guard = side;
		r.hikouki = plane;
		r.tower = tower;
		r.bomb = bomb;
		r.takara = takara;

		var pile = make("coin_init", 0, 0, 0);
		pile.AddComponent<coin_init>();
		// Five columns at x -8 to 8 and three rows at z -11 to -3 give 15 coins. Each sits at y
		// 0.15, half its 0.3 height, on the table's top at y 0.
		for (int x = -8; x <= 8; x += 4)
			for (int z = -11; z <= -3; z += 4)
				child(pile, UnityEngine.Object.Instantiate(coin)).transform.position = new Vector3(x, 0.15f, z);
	}
}
