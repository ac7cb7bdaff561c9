// Stand-in for the Unity engine, written from this project's scripts; it is not Unity.
// The scene, the frame loop and the engine's services: time goes 1/60 s a frame, not by the
// clock; input is set by the example; the camera looks straight down.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static bool loading;
		internal static float now;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// One frame: Start for scripts that have not started, physics, Update, then the destroys.
		public static void Frame()
		{
			now += Time.deltaTime;
			var objects = scene.ToArray();
			foreach (var go in objects)
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour m && !m.started && !go.destroyed) { m.started = true; call(m, "Start"); }
			Physics.step();
			foreach (var go in objects)
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour m && m.started && !go.destroyed) call(m, "Update");
			foreach (var go in doomed.ToArray()) kill(go);
			doomed.Clear();
			scene.RemoveAll(g => g.destroyed);
		}

		// Takes an object and its children out of the scene to serve as a prefab.
		public static GameObject Prefab(GameObject go)
		{
			scene.Remove(go);
			foreach (Transform child in go.transform) Prefab(child.gameObject);
			return go;
		}

		static void kill(GameObject go)
		{
			go.destroyed = true;
			go.transform.up?.children.Remove(go.transform);
			foreach (var child in go.transform.children.ToArray()) kill(child.gameObject);
		}

		internal static void load(Action build)
		{
			foreach (var go in scene) go.destroyed = true;
			scene.Clear();
			doomed.Clear();
			Physics.touching.Clear();
			loading = true;
			build();
			loading = false;
			foreach (var go in scene.ToArray())
				foreach (var c in go.components.ToArray()) call(c, "Awake");
		}

		internal static GameObject copy(GameObject original)
		{
			var made = new List<Component>();
			var go = clone(original, null, made);
			if (!loading) foreach (var c in made) call(c, "Awake");
			return go;
		}

		static GameObject clone(GameObject o, Transform parent, List<Component> made)
		{
			var go = new GameObject(o.name) { tag = o.tag, layer = o.layer };
			go.transform.localPosition = o.transform.localPosition;
			go.transform.localScale = o.transform.localScale;
			go.transform.rotation = o.transform.rotation;
			if (!(parent is null)) { go.transform.up = parent; parent.children.Add(go.transform); }
			foreach (var c in o.components)
			{
				if (c is Transform) continue;
				var k = c.copy();
				k.gameObject = go;
				if (k is MonoBehaviour m) m.started = false;
				go.components.Add(k);
				made.Add(k);
			}
			foreach (var child in o.transform.children) clone(child.gameObject, go.transform, made);
			return go;
		}

		internal static void message(GameObject go, string name, object arg)
		{
			foreach (var c in go.components.ToArray()) if (c is MonoBehaviour) call(c, name, arg);
		}

		// A script's exception is printed and the frame goes on, as Unity logs it.
		internal static void call(Component c, string name, object arg = null)
		{
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var mi))
				methods[key] = mi = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (mi == null) return;
			try { mi.Invoke(c, mi.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		}
	}

	public static class Time
	{
		public static float deltaTime => 1f / 60;
		public static float time => Engine.now;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		// Set by the example while a typed hold lasts.
		public static bool held;

		public static bool GetMouseButton(int button) => button == 0 && held;
	}

	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		public static int targetFrameRate;
		// Set by Quit; the example ends the run on it.
		public static bool quit;

		// From the environment: LANG=ja_JP.UTF-8 gives Japanese, anything else English.
		public static SystemLanguage systemLanguage =>
			(Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;

		public static void Quit() => quit = true;

		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	// Kept as key=value lines in PlayerPrefs.txt in the working folder; a missing key reads 0 or "".
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, string> read()
		{
			var d = new Dictionary<string, string>();
			if (File.Exists(file))
				foreach (var line in File.ReadAllLines(file))
					if (line.IndexOf('=') > 0) d[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
			return d;
		}

		static void write(string key, string value)
		{
			var d = read();
			d[key] = value;
			File.WriteAllLines(file, d.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key) => int.TryParse(GetString(key), out int n) ? n : 0;
		public static string GetString(string key) => read().TryGetValue(key, out string v) ? v : "";
		public static void SetInt(string key, int value) => write(key, value.ToString());
		public static void SetString(string key, string value) => write(key, value);
		public static void DeleteAll() => File.Delete(file);
	}

	// Looks straight down from its position: a 640 x 960 screen, 20 points a unit, its centre
	// (320, 480) under the camera; screen x runs along world x and screen y along world z.
	public class Camera : Component
	{
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

		public Ray ScreenPointToRay(Vector3 p) =>
			new Ray(transform.position + new Vector3((p.x - 320) / 20, 0, (p.y - 480) / 20), new Vector3(0, -1, 0));
	}
}
