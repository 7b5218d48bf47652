// Stands in for the Unity engine's immediate-mode GUI inside OnGUI: what is drawn goes to Host.GuiLog;
// a button answers true in the pass where the host's GuiClick point (GUI coordinates, y down) lies in it.
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button (Rect position, string text)
		{
			Host.GuiLog.Add ("[" + text + "]");
			if (!Host.gui || !(Host.guiX >= position.x && Host.guiX < position.x + position.width && Host.guiY >= position.y && Host.guiY < position.y + position.height))
				return false;
			Host.gui = false;
			return true;
		}

		public static void Label (Rect position, string text) { Host.GuiLog.Add (text); }
	}
}
