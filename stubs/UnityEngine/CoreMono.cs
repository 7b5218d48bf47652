// Stands in for the Unity engine's MonoBehaviour with its Invoke timers and coroutines, and the yield instructions.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override void Live (bool on) { Host.Call (this, on ? "OnEnable" : "OnDisable"); }

		public void Invoke (string methodName, float time) { Host.invokes.Add (new Host.Invocation (this, methodName, time, -1)); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.invokes.Add (new Host.Invocation (this, methodName, time, repeatRate));
		}

		/// <summary>
		/// Unity also has a parameterless CancelInvoke that clears every timer of the behaviour;
		/// this stub cancels by name only.
		/// </summary>
		public void CancelInvoke (string methodName)
		{
			Host.invokes.RemoveAll (i => ReferenceEquals (i.owner, this) && i.method == methodName);
		}

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartCoroutine (this, routine, null); }

		public Coroutine StartCoroutine (string methodName)
		{
			return Host.StartCoroutine (this, Host.Named (this, methodName) as IEnumerator, methodName);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal object wait;   // what the routine last yielded
		internal int frame;     // the frame it yielded in
		internal double until;  // end of a WaitForSeconds

		internal Coroutine () { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
