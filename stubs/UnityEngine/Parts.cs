// Stand-in for the Unity engine, written from this project's scripts; it is not Unity.
// Sound, animation, text and colour parts: nothing is played or drawn, each keeps its state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		// The clip of the last Play; no sound.
		public AudioClip played;

		public void Play() => played = clip;
	}

	// Play makes isPlaying true for 1 s.
	public class Animation : Component
	{
		float start = float.NegativeInfinity;

		public void Play() => start = Time.time;
		public bool isPlaying => Time.time - start < 1;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1);
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component copy()
		{
			var r = (Renderer)base.copy();
			r.material = new Material { color = material.color };
			return r;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component { }

	public class Button : Component
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action call) => listeners.Add(call);
			public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// Scenes are built in code: the example registers how each is built, by name.
	public static class SceneManager
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static event Action<string> sceneLoaded;

		public static void Register(string name, Action build) => scenes[name] = build;

		public static void LoadScene(string name)
		{
			Engine.load(scenes[name]);
			sceneLoaded?.Invoke(name);
		}
	}
}
