// Stands in for Unity Ads (UnityEngine.Advertisements): rewarded videos, ready once the service is initialized.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// The service initializes itself when the app starts.
		public static bool isInitialized = true;
		static Action<ShowResult> closing;

		public static bool IsReady (string placementId)
		{
			return isInitialized;
		}

		// A shown video is watched to its end; its result comes when it closes, on the next frame.
		public static void Show (string placementId, ShowOptions options)
		{
			Host.Out.WriteLine ("Ad: " + placementId + " shown");
			closing = options?.resultCallback;
		}

		public static void HostStep ()
		{
			Action<ShowResult> callback = closing;
			closing = null;
			if (callback != null) callback (ShowResult.Finished);
		}

		public static void HostReset ()
		{
			closing = null;
		}
	}
}
