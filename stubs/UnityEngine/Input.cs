// Stands in for the Unity engine's Input: mouse button 0, its position and key presses, set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static bool down, wasDown;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButton (int button) { return button == 0 && down; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && down && !wasDown; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && !down && wasDown; }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }

		// Host side: the pointer as it is for the next frame; Down and Up come from the change since the last frame.
		public static void SetMouse (Vector3 position, bool buttonDown)
		{
			mousePosition = position;
			down = buttonDown;
		}

		// Host side: the key counts as pressed during the next frame.
		public static void PressKey (KeyCode k) { keys.Add (k); }

		internal static void EndFrame ()
		{
			wasDown = down;
			keys.Clear ();
		}

		internal static void Reset ()
		{
			down = wasDown = false;
			mousePosition = new Vector3 ();
			keys.Clear ();
		}
	}
}
