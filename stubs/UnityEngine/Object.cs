// Stand-in for the Unity engine, written from this project's scripts; it is not Unity.
// Objects, components and the transform hierarchy. A destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		internal virtual bool gone => destroyed;

		public static GameObject Instantiate(GameObject original) => Engine.copy(original);

		public static void Destroy(Object obj)
		{
			// Only a GameObject is queued; a component passed here is left in place, unlike Unity,
			// which removes just that component at the end of the frame.
			if (obj is GameObject go && !go.destroyed) Engine.doomed.Add(go);
		}

		// Live components of a type in the scene; prefabs are not in it.
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			var found = new List<T>();
			foreach (var go in Engine.scene)
				if (!go.destroyed) foreach (var c in go.components) if (c is T t) found.Add(t);
			return found.ToArray();
		}

		static bool alive(Object o) => !(o is null) && !o.gone;

		public static bool operator ==(Object a, Object b) => alive(a) ? ReferenceEquals(a, b) : !alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (var c in components) if (c is T t) return t;
			return null;
		}

		public static GameObject Find(string name) => Engine.scene.Find(g => !g.destroyed && g.name == name);

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.scene.FindAll(g => !g.destroyed && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool gone => gameObject.destroyed;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		internal virtual Component copy() => (Component)MemberwiseClone();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	// Position follows the parent by offset; rotation is kept as Euler angles and not applied.
	public sealed class Transform : Component, IEnumerable
	{
		internal Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		public Vector3 position
		{
			// The parent's scale is not applied either, unlike Unity, where a child's offset is
			// scaled by it.
			get => up is null ? localPosition : up.position + localPosition;
			set => localPosition = up is null ? value : value - up.position;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;

		public Transform parent
		{
			get => up;
			set
			{
				Vector3 p = position;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = p;
			}
		}

		public void Rotate(Vector3 euler)
		{
			Vector3 e = rotation.eulerAngles + euler;
			rotation = Quaternion.Euler(e.x, e.y, e.z);
		}

		// By index over the live list, as Unity's does: a child detached here shifts the rest.
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++) yield return children[i];
		}
	}
}
