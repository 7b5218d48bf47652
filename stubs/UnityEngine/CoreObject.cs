// Stands in for the Unity engine's object model: Object, GameObject, Component, Behaviour.
using System;
using System.Collections.Generic;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object counts as null, as in Unity.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Unity delays destruction until after the current Update loop; this stub destroys at
		/// once, so the object already tests as null on the next line after the call.
		/// </summary>
		public static void Destroy (Object obj) { Host.Destroy (obj); }
	}

	public sealed class GameObject : Object
	{
		internal static GameObject making;
		internal readonly List<Component> components = new List<Component> ();

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public GameObject gameObject { get { return this; } }

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name)
		{
			this.name = name;
			making = this;
			transform = new RectTransform ();
			components.Add (transform);
			Host.Register (this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (activeSelf == value)
				return;
			bool was = activeInHierarchy;
			activeSelf = value;
			Host.ActiveChanged (this, was);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			if (typeof (Transform).IsAssignableFrom (type))
				return transform;
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (t != null && GetComponent (t) == null)
						AddComponent (t);
			making = this;
			Component c = (Component)Activator.CreateInstance (type, true);
			components.Add (c);
			Host.Added (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default (T);
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c))
					return c;
			return null;
		}

		public T[] GetComponents<T> ()
		{
			List<T> l = new List<T> ();
			foreach (Component c in components)
				if (c is T t)
					l.Add (t);
			return l.ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; }

		public Component () { gameObject = GameObject.making; }

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T> (); }
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool live;  // between OnEnable and OnDisable

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				Host.EnabledChanged (this);
			}
		}

		public bool isActiveAndEnabled { get { return live; } }

		internal virtual void Live (bool on) { }
	}
}
