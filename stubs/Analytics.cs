// Stands in for Unity Analytics (UnityEngine.Analytics): keeps and prints each custom event.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static readonly List<string> Events = new List<string> ();

		public static void CustomEvent (string customEventName)
		{
			Events.Add (customEventName);
			Host.Out.WriteLine ("Analytics: event " + customEventName);
		}

		public static void HostReset ()
		{
			Events.Clear ();
		}
	}
}
