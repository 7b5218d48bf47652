// Stands in for the Unity engine's Animator: the controller's states (length, events, the state that follows)
// are given by the scene through AddState and AddBranch; time runs on scaled time times speed.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int fullPathHash { get; internal set; }
		public float normalizedTime { get; internal set; }
	}

	public class Animator : Behaviour
	{
		sealed class State
		{
			internal string name, next, boolParam, ifTrue;
			internal float length;
			internal (float time, string method)[] events;
		}

		readonly Dictionary<string, State> states = new Dictionary<string, State> ();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		State cur;
		float t;
		int fired, version;

		public string defaultState;  // the first state added when unset
		public float speed { get; set; } = 1;

		// Scene side: a state of the controller; next = null holds on the last frame, next = name loops.
		public void AddState (string name, float length, string next = null, params (float time, string method)[] events)
		{
			(float, string)[] sorted = ((float, string)[])events.Clone ();
			System.Array.Sort (sorted, (a, b) => a.Item1.CompareTo (b.Item1));
			states [name] = new State { name = name, length = length, next = next, events = sorted };
			defaultState ??= name;
		}

		// Scene side: when fromState ends, go to stateIfTrue if the bool is set, else to its next state.
		public void AddBranch (string fromState, string boolParam, string stateIfTrue)
		{
			states [fromState].boolParam = boolParam;
			states [fromState].ifTrue = stateIfTrue;
		}

		public static int StringToHash (string name)
		{
			uint h = 2166136261;
			foreach (char c in name)
				h = (h ^ c) * 16777619;
			return (int)h;
		}

		public void Play (string stateName)
		{
			if (live && states.TryGetValue (stateName, out State s) && s != cur)
				Enter (s);
		}

		public void SetBool (string name, bool value) { bools [name] = value; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			if (cur == null)
				return new AnimatorStateInfo ();
			return new AnimatorStateInfo { fullPathHash = StringToHash ("Base Layer." + cur.name), normalizedTime = cur.length > 0 ? t / cur.length : 1 };
		}

		// Enabling (or the object becoming active) restarts the default state with the parameters reset.
		internal override void Live (bool on)
		{
			if (!on)
				return;
			bools.Clear ();
			cur = null;
			if (defaultState != null && states.TryGetValue (defaultState, out State s))
				Enter (s);
		}

		void Enter (State s)
		{
			cur = s;
			t = 0;
			fired = 0;
			version++;
		}

		internal void Step (float dt)
		{
			if (cur == null)
				return;
			State s = cur;
			int v = version;
			t += dt * speed;
			while (fired < s.events.Length && s.events [fired].time <= t)
			{
				Host.SendMessage (gameObject, s.events [fired++].method);
				if (v != version || !live)
					return;
			}
			if (t < s.length)
				return;
			string to = s.boolParam != null && bools.TryGetValue (s.boolParam, out bool b) && b ? s.ifTrue : s.next;
			if (to != null && states.TryGetValue (to, out State n))
				Enter (n);
		}
	}
}
