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
		// The service initializes itself when the app starts; tests may set it false to play a device without ads.
		public static bool isInitialized = true;

		public static bool IsReady (string placementId)
		{
			return isInitialized;
		}

		// A shown video is watched to its end.
		public static void Show (string placementId, ShowOptions options)
		{
			Host.Out.WriteLine ("Ad: " + placementId + " shown");
			if (options != null && options.resultCallback != null) options.resultCallback (ShowResult.Finished);
		}

		public static void HostReset ()
		{
			isInitialized = true;
		}
	}
}
