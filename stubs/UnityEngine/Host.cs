// Stands in for the Unity engine's player loop (stand-in only, driven by the example host and the tests):
// scenes, the life-cycle messages, frames, Invoke timers, coroutines, scene data defaults, clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		public static bool Quitted;
		public static TextWriter Out = Console.Out;
		public static readonly List<string> Errors = new List<string> ();  // exceptions and errors, as Unity's console shows them
		public static readonly List<string> GuiLog = new List<string> ();  // "[text]" per GUI.Button, the text per GUI.Label

		internal sealed class Invocation
		{
			internal readonly MonoBehaviour owner;
			internal readonly string method;
			internal readonly float rate;
			internal double due;

			internal Invocation (MonoBehaviour owner, string method, float time, float rate)
			{
				this.owner = owner;
				this.method = method;
				this.rate = rate;
				due = Time.t + time;
			}
		}

		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();
		static readonly Assembly stubs = typeof (Host).Assembly;
		static List<GameObject> built;  // objects made by the scene build running now
		static Dictionary<GameObject, int> depth;
		static int pending = -1;
		static AsyncOperation pendingOp;
		internal static bool gui;
		internal static float guiX, guiY;

		public static void RegisterScene (string name, Action build) { scenes.Add ((name, build)); }

		public static IEnumerable<GameObject> AllObjects () { return objects.ToArray (); }

		public static void RunFrames (int n)
		{
			for (int i = 0; i < n; i++)
				Frame ();
		}

		/// <summary>
		/// Unity's frames vary in length; this host counts 60 frames to a second of real time, so
		/// 0.5 s runs 30 frames, and the small subtraction stops a product a hair above a whole
		/// number from adding an extra frame.
		/// </summary>
		public static void RunSeconds (float realSeconds) { RunFrames ((int)Math.Ceiling (realSeconds * 60 - 1e-4)); }

		public static void Frame ()
		{
			Time.Advance ();
			if (pending >= 0)
				LoadNow ();
			UnityEngine.Advertisements.Advertisement.HostStep ();
			foreach (MonoBehaviour m in All<MonoBehaviour> ())
				if (m.live && !m.started)
				{
					m.started = true;
					if (Call (m, "Start") is IEnumerator e)
						StartCoroutine (m, e, null);
				}
			Send ("Update");
			StepCoroutines (false);
			foreach (Invocation i in invokes.ToArray ())
			{
				if (!i.owner)
					invokes.Remove (i);
				else if (Time.t + 1e-5 >= i.due && invokes.Contains (i))
				{
					if (i.rate > 0)
						i.due += i.rate;
					else
						invokes.Remove (i);
					Named (i.owner, i.method);
				}
			}
			DG.Tweening.DOTween.HostStep (Time.deltaTime);
			foreach (Animator a in All<Animator> ())
				if (a.live)
					a.Step (Time.deltaTime);
			Send ("LateUpdate");
			GuiLog.Clear ();
			// Unity calls OnGUI several times a frame (layout, repaint and one per input event);
			// here it runs once, and a click set by GuiClick is used in this pass or dropped by
			// the next line.
			Send ("OnGUI");
			gui = false;
			StepCoroutines (true);
			Input.EndFrame ();
		}

		public static void Reset ()
		{
			built = null;
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null)
					Destroy (go);
			objects.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			scenes.Clear ();
			pending = -1;
			pendingOp = null;
			Time.Reset ();
			Input.Reset ();
			DG.Tweening.DOTween.HostClear ();
			UnityEngine.Advertisements.Advertisement.HostReset ();
			UnityEngine.Analytics.Analytics.HostReset ();
			UM_AdManager.HostReset ();
			SA.Android.App.UM_GameServiceManager.HostReset ();
			NativeDialogs.HostReset ();
			CloudConnectorCore.HostReset ();
			EventSystem.current = null;
			Quitted = gui = false;
			Errors.Clear ();
			GuiLog.Clear ();
		}

		public static void SetPaused (bool paused)
		{
			foreach (MonoBehaviour m in All<MonoBehaviour> ())
				if (m.awoken && m && m.gameObject.activeInHierarchy)
					Call (m, "OnApplicationPause", paused);
		}

		public static bool Click (UnityEngine.UI.Button button)
		{
			EventSystem es = EventSystem.current;
			// Unlike a real pointer click, no raycast is made, so a button covered by other UI is
			// still clicked as long as it is live and interactable.
			if (es == null || !es.gameObject.activeInHierarchy || !button || !button.isActiveAndEnabled || !button.interactable)
				return false;
			try
			{
				button.onClick.Invoke ();
			}
			catch (Exception e)
			{
				Report (e);
			}
			return true;
		}

		public static void GuiClick (float x, float y)
		{
			gui = true;
			guiX = x;
			guiY = y;
		}

		// ---- errors and messages

		internal static void Error (string text)
		{
			Errors.Add (text);
			Console.Error.WriteLine (text);
		}

		internal static void Report (Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Error (e.ToString ());
		}

		internal static MethodInfo Method (Type type, string name, int argc)
		{
			if (methods.TryGetValue ((type, name, argc), out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof (MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters ().Length == argc)
						found = mi;
			return methods [(type, name, argc)] = found;
		}

		static object Run (MonoBehaviour m, MethodInfo mi, object[] args)
		{
			try
			{
				return mi.Invoke (m, args);
			}
			catch (Exception e)
			{
				Report (e);
				return null;
			}
		}

		// Calls the message method if the behaviour has one.
		internal static object Call (MonoBehaviour m, string name, params object[] args)
		{
			MethodInfo mi = Method (m.GetType (), name, args.Length);
			return mi == null ? null : Run (m, mi, args);
		}

		// Calls a method named by Invoke or StartCoroutine, which must exist.
		internal static object Named (MonoBehaviour m, string name)
		{
			MethodInfo mi = Method (m.GetType (), name, 0);
			if (mi != null)
				return Run (m, mi, null);
			Error ("Trying to Invoke method: " + m.GetType ().Name + "." + name + " couldn't be called.");
			return null;
		}

		// SendMessage to every MonoBehaviour of the object (animation events).
		internal static void SendMessage (GameObject go, string name)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour m && Method (m.GetType (), name, 0) != null)
				{
					any = true;
					Call (m, name);
				}
			if (!any)
				Error ("AnimationEvent '" + name + "' on '" + go.name + "' has no receiver!");
		}

		static List<T> All<T> ()
		{
			List<T> l = new List<T> ();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is T t)
						l.Add (t);
			return l;
		}

		static void Send (string message)
		{
			foreach (MonoBehaviour m in All<MonoBehaviour> ())
				if (m.live && m.started)
					Call (m, message);
		}

		// ---- life cycle

		internal static void Register (GameObject go)
		{
			objects.Add (go);
			built?.Add (go);
		}

		internal static void Added (Component c)
		{
			if (built == null && c.gameObject.activeInHierarchy)
				Wake (c);
		}

		static void Wake (Component c)
		{
			if (!(c is Behaviour b) || !b || !b.gameObject.activeInHierarchy)
				return;
			if (b is MonoBehaviour m && !m.awoken)
			{
				m.awoken = true;
				Call (m, "Awake");
			}
			if (b.enabled && !b.live && b && b.gameObject.activeInHierarchy)
			{
				b.live = true;
				b.Live (true);
			}
		}

		static void WakeAll (GameObject go)
		{
			if (!go || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray ())
				Wake (c);
			foreach (Transform t in go.transform.children.ToArray ())
				WakeAll (t.gameObject);
		}

		static void Sleep (GameObject go)
		{
			foreach (Component c in go.components.ToArray ())
			{
				if (c is Behaviour b && b.live)
				{
					b.live = false;
					b.Live (false);
				}
				if (c is MonoBehaviour m)
					StopCoroutines (k => ReferenceEquals (k.owner, m));
			}
			foreach (Transform t in go.transform.children.ToArray ())
				Sleep (t.gameObject);
		}

		internal static void ActiveChanged (GameObject go, bool was)
		{
			if (built != null || !go || was == go.activeInHierarchy)
				return;
			if (was)
				Sleep (go);
			else
				WakeAll (go);
		}

		internal static void EnabledChanged (Behaviour b)
		{
			if (built != null || !b || !b.gameObject.activeInHierarchy)
				return;
			if (b.enabled)
				Wake (b);
			else if (b.live)
			{
				b.live = false;
				b.Live (false);
			}
		}

		internal static void Destroy (Object o)
		{
			if (!o)
				return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy)
					Sleep (go);
				Kill (go);
				go.transform.Detach ();
				return;
			}
			if (o is Component c)
			{
				// Unity logs an error when asked to destroy a Transform; here the call simply does
				// nothing.
				if (c is Transform)
					return;
				if (c is Behaviour b && b.live)
				{
					b.live = false;
					b.Live (false);
				}
				if (c is MonoBehaviour m && m.awoken)
					Call (m, "OnDestroy");
				c.gameObject.components.Remove (c);
			}
			o.destroyed = true;
		}

		static void Kill (GameObject go)
		{
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour m && m.awoken)
					Call (m, "OnDestroy");
			foreach (Transform t in go.transform.children.ToArray ())
				Kill (t.gameObject);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			objects.Remove (go);
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Error ("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add (c);
			Resume (c);
			return c;
		}

		static void Resume (Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext ();
			}
			catch (Exception e)
			{
				Report (e);
				more = false;
			}
			if (!more)
			{
				// a routine waiting on this one goes on in the same frame, as in Unity
				c.done = true;
				foreach (Coroutine k in coroutines.ToArray ())
					if (!k.done && k.wait == c)
						Resume (k);
				return;
			}
			object w = c.routine.Current;
			if (w is IEnumerator nested)
				w = StartCoroutine (c.owner, nested, null);
			if (w is WaitForSeconds s)
				c.until = Time.t + s.seconds;
			c.wait = w;
			c.frame = Time.frame;
		}

		static bool Ready (Coroutine c, bool endOfFrame)
		{
			object w = c.wait;
			if (w is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			if (w is Coroutine k)
				return k.done;
			if (w is AsyncOperation a)
				return a.isDone;
			return Time.frame > c.frame && (!(w is WaitForSeconds) || Time.t + 1e-5 >= c.until);
		}

		static void StepCoroutines (bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray ())
				if (!c.done && Ready (c, endOfFrame))
					Resume (c);
			coroutines.RemoveAll (c => c.done);
		}

		internal static void StopCoroutines (Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines)
				if (which (c))
					c.done = true;
		}

		// ---- scenes

		internal static void RequestLoad (int index, string name, AsyncOperation op)
		{
			if (name != null)
				index = scenes.FindIndex (s => s.name == name);
			if (index < 0 || index >= scenes.Count)
			{
				Error ("Scene '" + (name ?? index.ToString ()) + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			pending = index;
			pendingOp = op;
		}

		static void LoadNow ()
		{
			int index = pending;
			AsyncOperation op = pendingOp;
			pending = -1;
			pendingOp = null;
			foreach (GameObject go in objects.ToArray ())
				if (go && go.transform.parent == null)
					Destroy (go);
			coroutines.Clear ();
			invokes.Clear ();
			built = new List<GameObject> ();
			depth = new Dictionary<GameObject, int> ();
			try
			{
				scenes [index].build ();
				for (int k = 0; k < built.Count; k++)
				{
					GameObject go = built [k];
					int d = depth.TryGetValue (go, out int x) ? x : 0;
					foreach (Component c in go.components.ToArray ())
						Fill (c, go, d);
				}
			}
			catch (Exception e)
			{
				Report (e);
			}
			List<GameObject> made = built;
			built = null;
			foreach (GameObject go in made)
				if (go && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ())
						Wake (c);
			if (op != null)
				op.isDone = true;
		}

		// Scene data defaults: serialized fields the scene build left null get what a saved scene would give.
		static void Fill (object o, GameObject owner, int d)
		{
			for (Type t = o.GetType (); t != null && t != typeof (object) && t.Assembly != stubs; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined (typeof (NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined (typeof (SerializeField), false)))
						continue;
					object v = f.GetValue (o);
					if (v == null)
					{
						v = Blank (f.FieldType, f.Name, owner, d);
						if (v != null)
							f.SetValue (o, v);
					}
					else if (Plain (f.FieldType))
						Fill (v, owner, d + 1);
					else if (v is IList list && Plain (f.FieldType.IsArray ? f.FieldType.GetElementType () : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments () [0] : null))
						foreach (object e in list)
							if (e != null)
								Fill (e, owner, d + 1);
				}
		}

		static bool Plain (Type t)
		{
			return t != null && t.IsClass && !t.IsAbstract && t.IsDefined (typeof (SerializableAttribute), false)
				&& !typeof (Object).IsAssignableFrom (t) && !typeof (Delegate).IsAssignableFrom (t)
				&& !(t.Namespace ?? "").StartsWith ("System")
				&& t.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null;
		}

		static object Blank (Type t, string name, GameObject owner, int d)
		{
			if (t == typeof (string))
				return "";
			if (t.IsArray)
				return Array.CreateInstance (t.GetElementType (), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>))  // Unity keeps no nested lists
				return typeof (IList).IsAssignableFrom (t.GetGenericArguments () [0]) ? null : Activator.CreateInstance (t);
			if (Plain (t))
			{
				object o = Activator.CreateInstance (t, true);
				Fill (o, owner, d + 1);
				return o;
			}
			if (!typeof (Object).IsAssignableFrom (t) || t.IsAbstract || d > 3)
				return null;
			// Unity leaves an unassigned reference null; here a GameObject or component field gets
			// a new child object named after the field, parented under the owner, with the
			// component added, and the scene loop then fills that child's own fields one level
			// deeper, stopping past depth 3.
			if (t == typeof (GameObject) || typeof (Component).IsAssignableFrom (t))
			{
				GameObject child = new GameObject (name);
				child.transform.SetParent (owner.transform, false);
				depth [child] = d + 1;
				return t == typeof (GameObject) ? child : (object)child.AddComponent (t);
			}
			// Other object types, such as a Sprite or an AudioClip, get a bare instance named
			// after the field where Unity would keep null.
			ConstructorInfo ctor = t.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (ctor == null)
				return null;
			Object blank = (Object)ctor.Invoke (null);
			blank.name = name;
			return blank;
		}
	}
}
