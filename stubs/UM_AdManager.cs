// Stands in for the Ultimate Mobile ad manager (UM_AdManager): interstitial ads that load, show and close.
using System;
using UnityEngine;

public static class UM_AdManager
{
	public static event Action OnInterstitialLoaded;
	public static event Action OnInterstitialLoadFail;
	public static event Action OnInterstitialClosed;

	static bool initialized, loaded;

	public static void Init ()
	{
		initialized = true;
	}

	public static void LoadInterstitialAd ()
	{
		loaded = initialized;
		Action handler = loaded ? OnInterstitialLoaded : OnInterstitialLoadFail;
		if (handler != null) handler ();
	}

	// The ad is shown and closed by the player at once.
	public static void ShowInterstitialAd ()
	{
		if (!loaded) return;
		loaded = false;
		Host.Out.WriteLine ("Ad: interstitial shown");
		if (OnInterstitialClosed != null) OnInterstitialClosed ();
	}

	public static void HostReset ()
	{
		initialized = loaded = false;
		OnInterstitialLoaded = OnInterstitialLoadFail = OnInterstitialClosed = null;
	}
}
