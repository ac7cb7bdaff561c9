// The example: starts the title scene, then reads one command a line from standard input
// (hold X Y S, press NAME, wait S, show) until input ends or the game quits.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class example
{
	/// <summary>
	/// Public so a caller can send what say writes somewhere other than standard output.
	/// </summary>
	public static TextWriter output = Console.Out;
	/// <summary>
	/// Set by the sceneLoaded handler and cleared by first_frame, so a scene gets exactly one
	/// opening frame after each load, even a load that happens inside a command such as a button
	/// press.
	/// </summary>
	static bool loaded;

	static example()
	{
		// LoadScene looks the name up in this table, so only these two names can be loaded.
		SceneManager.Register("title", scenes.title);
		SceneManager.Register("game", scenes.game);
		SceneManager.sceneLoaded += name => { say("scene " + name + " loaded"); loaded = true; };
	}

	static void Main()
	{
		start();
		string line;
		// Stops at end of input, when ReadLine gives null, or as soon as exec reports that the
		// game has quit.
		while ((line = Console.ReadLine()) != null && exec(line)) { }
	}

	public static void start()
	{
		// SEED=n makes the draws repeat from run to run, as Unity's Random.InitState does.
		if (int.TryParse(Environment.GetEnvironmentVariable("SEED"), out int seed)) UnityEngine.Random.InitState(seed);
		// Cleared here so start can run again after an earlier run has quit.
		Application.quit = false;
		SceneManager.LoadScene("title");
		// LoadScene has already run Awake; this frame gives the new scene its Start and first
		// Update.
		first_frame();
	}

	// A scene starts (Start, then one Update) before the player can touch it, as in Unity.
	static void first_frame()
	{
		// Does nothing unless a scene loaded since the last call, and never runs a frame after a
		// quit.
		if (loaded && !Application.quit) Engine.Frame();
		loaded = false;
	}

	static void say(string text) => output.WriteLine(text);

	static bool number(string word, out float f) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f);

	// Runs one command; false once the game has quit.
	public static bool exec(string line)
	{
		// Runs of spaces count as one, so "wait   2" still gives two words; a blank line gives
		// none and falls through every branch without an error.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0, s;
		if (w.Length == 4 && w[0] == "hold" && number(w[1], out x) && number(w[2], out y) && number(w[3], out s))
		{
			// GetMouseButton(0) reads true only between here and the release below, so the game
			// sees the pointer held at (x, y) for the whole run.
			Input.mousePosition = new Vector3(x, y, 0);
			Input.held = true;
			run(s);
			Input.held = false;
		}
		else if (w.Length == 2 && w[0] == "press") press(w[1]);
		else if (w.Length == 2 && w[0] == "wait" && number(w[1], out s)) run(s);
		else if (w.Length == 1 && w[0] == "show") show();
		else if (w.Length > 0) say("error: can't read '" + line + "' (hold X Y S, press NAME, wait S, show)");
		// Runs after every command, including an unreadable one, so a scene loaded by that command
		// still starts before the next line.
		first_frame();
		if (Application.quit) say("game quit");
		return !Application.quit;
	}

	static void run(float seconds)
	{
		// Seconds become frames at 60 a second, rounded to the nearest count: 0.5 gives 30 frames
		// and 0.005 gives none. The quit check stops a wait part way through.
		for (int i = 0; i < Math.Round(seconds * 60) && !Application.quit; i++) Engine.Frame();
	}

	/// <summary>
	/// Widgets placed at x 8000 by the scene builder count as hidden; only that exact x is tested.
	/// </summary>
	static bool on_screen(Component c) => c.transform.localPosition.x != 8000;

	static void press(string name)
	{
		// If several on-screen buttons share the name, the first one found is the one clicked.
		var b = Object.FindObjectsOfType<Button>().FirstOrDefault(c => c.name == name && on_screen(c));
		if (b == null) say(name + " is not on screen");
		else b.onClick.Invoke();
	}

	static T find<T>() where T : Component => Object.FindObjectsOfType<T>().FirstOrDefault();

	static void show()
	{
		var top = find<UI_TOP>();
		if (top != null) say("balance " + top.coin_num);
		// Each on-screen Text is listed with its text in quotes; Buttons and Images are listed by
		// name only.
		var ui = Object.FindObjectsOfType<Component>().Where(c => (c is Text || c is Button || c is Image) && on_screen(c));
		say("on screen: " + string.Join(", ", ui.Select(c => c is Text t ? c.name + " \"" + t.text + "\"" : c.name)));
		// A destroyed banner reports as destroyed even if it was also shown.
		if (top != null) say("banner " + (top.bannerView.destroyed ? "destroyed" : top.bannerView.shown ? "shown" : "hidden"));
		var r = find<rulette_ctrl>();
		// Reels and the pocket coin are printed only while the roulette is in a nonzero state.
		if (r != null && r.rulette_state != 0)
		{
			var reels = Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("reel") && t.position.y < 400);
			say("roulette: " + string.Join(", ", reels.Select(t => t.name + " y " + t.position.y.ToString("0.00"))));
			if (r.target_coin != null) say("pocket coin colour " + r.target_coin.GetComponent<Renderer>().material.color);
		}
		// The scene builds the result text at x -100, so it is printed only after it has moved
		// from there.
		if (r != null && r.r_game_text.transform.position.x != -100) say("result \"" + r.r_game_text.GetComponent<TextMesh>().text + "\"");
		// UI_TOP exists only in the game scene, so these finds are reached only when the pusher,
		// pocket, guard and plane exist.
		if (top != null)
			say(string.Format(CultureInfo.InvariantCulture, "pusher z {0:0.00}, pocket x {1:0.00}, side guard y {2:0.00}, plane {3}",
				find<ita_push>().transform.position.z, find<pocket>().transform.position.x, find<SideGuard>().transform.position.y,
				find<Hikouki_CTRL>().transform.position));
		foreach (var m in Object.FindObjectsOfType<coin_message>())
			say("message \"" + m.GetComponent<TextMesh>().text + "\" at y " + m.transform.position.y.ToString("0.00"));
		say(string.Format("in play: {0} coins, {1} covers, {2} chests, {3} missiles, {4} bursts",
			Object.FindObjectsOfType<coin>().Length, Object.FindObjectsOfType<coin_cover>().Length,
			Object.FindObjectsOfType<takara>().Length, Object.FindObjectsOfType<missile>().Length,
			Object.FindObjectsOfType<missile_boom>().Length));
	}
}
