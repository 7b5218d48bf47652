/*
 * Decides at a session break whether to show a rewarded video, an interstitial or nothing, and
 * routes finished rewarded videos to the reward for the stored ad type. Interstitial load state
 * comes from UM_AdManager events, subscribed in Awake and removed in OnDestroy. A closed
 * interstitial triggers the next load. Most paths that end without an ad call
 * checkIfGoingToMainMenu, as do the ad result handlers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class UnityAds_M : MonoBehaviour 
{
	public static UnityAds_M Ins = null;
	
	public bool isVideoAvailable;
	public CustomButton continueBttn;
	public CustomButton watchAddToCoinsBttn;
	
	/// <summary>
	/// These are the adType values for ShowRewardedAd. setRewardType maps each one to its reward;
	/// 0, used by showInterstitial, matches none and grants nothing.
	/// </summary>
	public const int AD_CONTINUE 	    = 1;
	public const int AD_UPGRADE         = 2;
	public const int AD_WATCH_TO_COINS	= 3;
	public const int AD_STAGE_JUMP 	    = 4;
	
	/// <summary>
	/// Static counters persist across scenes: iterstitialShowCount counts interstitials shown since
	/// the last video and is compared with GeneralData.TIMES_TO_SHOW_VIDEO.
	/// </summary>
	public static int iterstitialShowCount;
	public static int countToInterstitial;
	
	private bool isInterstitialLoaded;
	public bool goingToMainMenuActivated;
	public static int adType;
	
	void Awake ()
	{
		Ins = this;	

		UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
        UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;
	}

	void OnDestroy ()
	{
		UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
		UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
		UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
	}
	
	
	void Start () 
	{		
		UM_AdManager.Init();
		
		StartCoroutine(initializeUnityAds());
		checkInterstitialAvailability();
	}
	
	/// <summary>
	/// Only clears the flag; it is called wherever an ad flow ends.
	/// </summary>
	public void checkIfGoingToMainMenu()
	{
		if(goingToMainMenuActivated)
		{
			goingToMainMenuActivated = false;
		}
	}
	
    public void checkInterstitialAvailability()
    {
        UM_AdManager.LoadInterstitialAd();
    }

    /// <summary>
    /// Order matters. Purchases and lack of connection short-circuit first; a video wins once
    /// enough interstitials have shown; only then does the stored counter decide on an
    /// interstitial.
    /// </summary>
    public void showInterstitial()
    {
		if(IAP_M.Ins.haveNoAds() || IAP_M.Ins.haveDoubleCoinsAndNoAds())
		{
			checkIfGoingToMainMenu();
		}
		else if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			checkIfGoingToMainMenu();
		}
		else if(canShowVideo())
		{
			ShowRewardedAd(0);
			UnityAds_M.iterstitialShowCount = 0;

		}
		else if(canShowInterstitial())
		{
			if (!isInterstitialLoaded)
			{
				checkIfGoingToMainMenu();
				return;
			}

			UM_AdManager.ShowInterstitialAd();
			// Resets the stored counter that increaseInterstitialCounter raises, and counts this
			// show toward the next video.
			DataManager.Ins.saveIntValue(DataManager.INTERSTITIALS_TO_COUNTER, 0);
			UnityAds_M.iterstitialShowCount++;
		}
		else
		{
			checkIfGoingToMainMenu();
		}
    }

	public bool canShowInterstitial()
	{
		// The integer Random.Range excludes its max, so the threshold is 2 or 3. A counter of 2
		// passes about half the time, and 3 or more always passes.
		int interstitialRnd = Random.Range (2,4);
		if(DataManager.Ins.getIntValue(DataManager.INTERSTITIALS_TO_COUNTER) >= interstitialRnd )
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool canShowVideo()
	{
		if(UnityAds_M.iterstitialShowCount >= GeneralData.TIMES_TO_SHOW_VIDEO)
		{
			return true;
		}
		else 
		{
			return false;
		}
	}
	
	public void increaseInterstitialCounter()
	{
		int adCounter = DataManager.Ins.getIntValue(DataManager.INTERSTITIALS_TO_COUNTER);
		adCounter++;
		DataManager.Ins.saveIntValue(DataManager.INTERSTITIALS_TO_COUNTER, adCounter);
	}

    private void HandleOnInterstitialClosed ()
    {		
		Debug_M.Log("Interstitial Ad was closed");
		isInterstitialLoaded = false;
		checkInterstitialAvailability();
		checkIfGoingToMainMenu();	
	}

    private void HandleOnInterstitialLoadFail ()
    {
		Debug_M.Log("Interstitial is failed to load");
		checkIfGoingToMainMenu();	
	}
    
    private void HandleOnInterstitialLoaded ()
    {
		Debug_M.Log("Interstitial ad content ready");
		isInterstitialLoaded = true;
	}
	
	public bool isAvailable()
	{
		// Requires a connection, the flag set by initializeUnityAds, and the rewardedVideo
		// placement being ready right now.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;
		}	
			
		else
		{
			if(isVideoAvailable && Advertisement.IsReady("rewardedVideo"))
			{
				return true;
			}
			else 
			{
				return false;
			}
		}
		
	}
	
	/// <summary>
	/// Polls every 0.5 s until Unity Ads is initialized and the placement is ready, then sets
	/// isVideoAvailable; nothing here clears it again.
	/// </summary>
	public IEnumerator initializeUnityAds()
	{
		while (!Advertisement.isInitialized || !Advertisement.IsReady("rewardedVideo"))
		{
			yield return new WaitForSeconds( 0.5f );
		}
		
		isVideoAvailable = true;
		
		yield break;
	}
	
	public void ShowRewardedAd(int _type)
	{
		// If the placement is not ready, nothing is shown and no result callback fires.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			adType = _type;
			ShowOptions options = new ShowOptions ();
			options.resultCallback = HandleShowResult;
			
			Advertisement.Show("rewardedVideo",options);
		}
	}
	
	private void HandleShowResult (ShowResult result)
	{
		// Only Finished grants the reward; skipped and failed results just end the flow.
		switch (result)
		{
			case ShowResult.Finished:
			
				setRewardType();
				checkIfGoingToMainMenu();
				break;
			case ShowResult.Skipped:
				checkIfGoingToMainMenu();
				break;
			case ShowResult.Failed:
				checkIfGoingToMainMenu();
				break;
		}
	}	
	
	public void setRewardType()
	{
		switch(adType)
		{
			case AD_CONTINUE:
				Continue.Ins.onPayWithVideoCompleted();
				break;
			case AD_UPGRADE:			
				UpgradesMngr.Ins.payWithVideo();
				break;
			case AD_WATCH_TO_COINS:
				WatchAdForCoins.Ins.giveGold();
				break;
			case AD_STAGE_JUMP:
				SpellBaseJump.Ins.onClickWait();
				break;			
		}
	}
}
