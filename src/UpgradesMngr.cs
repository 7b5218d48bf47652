/*
 * Runs the upgrades popup. The player picks an Upgrade and pays with gold or a rewarded video,
 * which sets the matching passive flag; other code reads it through the get*PasiveValue methods.
 * Gold payment animates the shown total down, then unlocks and closes the menu 0.5 s later. The
 * video path is called back from UnityAds_M. Flags are cleared each time the menu opens.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class UpgradesMngr : MonoBehaviour 
{
	
	public static UpgradesMngr Ins;

	[HeaderAttribute("Menu")]	
	public GameObject upgradesMenu;
	public CanvasGroup upgradesMenuCanvasGroup;
	
	[HeaderAttribute("Elements")]
	public Upgrade mUpgradeSelected;
	
	public TextMeshProUGUI mTitleLabel;
	public TextMeshProUGUI mDescLabel;
	
	public GameObject cursor;
	
	[HeaderAttribute("Buttons")]
	public CustomButton payWithCoinsBttn;
	public CustomButton payWithVideoBttn;
	
	public TextMeshProUGUI payWithCoinsTxt;	
	
	public bool PASIVE_COINS_RATE;
	public bool PASIVE_GESTURE_TIME;
	public bool PASIVE_SS_TIME;
	
	public const int K_COINS_RATE 	= 1;
	public const int K_GESTURE_TIME = 2;
	public const int K_SS_TIME 		= 3;
	
	private int upgradeSelected = K_COINS_RATE;
	
	private int mOldGold;

	void Awake ()
	{
		Ins = this;
	}

	void Start ()
	{
		selectUpgrade(mUpgradeSelected);
	}
	
	public void reset()
	{
		PASIVE_COINS_RATE 	= false;
		PASIVE_GESTURE_TIME = false;
		PASIVE_SS_TIME 		= false;
	}

	public void showUpgradesMenu()
	{
		Game.state = Game.S_MENUS;
		payWithCoinsBttn.setInteractable(true);
		mTitleLabel.SetText(LocalizationManager.Ins.GetLocalizedValue(LocKeys.UPGRADES_POPUP));
		reset();	
		MainMenuManager.Ins.showGold();
		upgradesMenu.SetActive(true);
		selectUpgrade(mUpgradeSelected);
		
		// Snaps the group to fully opaque, then fades it to 0 over 0.4 s.
		upgradesMenuCanvasGroup.DOFade(1.0f,0);
		upgradesMenuCanvasGroup.DOFade(0.0f,0.4f);

		if(UnityAds_M.Ins.isAvailable())
		{
			payWithVideoBttn.setInteractable(true);
		}
		else
		{
			payWithVideoBttn.setInteractable(false);
		}

	}
	
	public void hideUpgradesMenu()
	{
		Game.state = Game.S_INGAME;
		SoundFX.Ins.PlayGuiSnd();
		MainMenuManager.Ins.hideGold();
		upgradesMenuCanvasGroup.DOFade(1.0f,0);		
		upgradesMenu.SetActive(false);		
		BackgroundMngr.Ins.levelFadeOut();
	}
	
	public void onPayWithGoldClick()
	{
		// When gold is short the shop opens instead; otherwise the button is disabled at once,
		// before the animation starts.
		if(DataManager.Ins.getIntValue(DataManager.Ins.goldKey) < mUpgradeSelected.mCost)
		{	
			IAP_M.Ins.openMenu();
		}
		else
		{
			payWithCoinsBttn.setInteractable(false);
			SoundFX.Ins.Play(SoundFX.Ins.unlockSnd);
			addGoldAnim();	
		}		
	}
	
	public void onPayComplete()
	{		
		payWithCoinsBttn.setInteractable(false);		
		unlockUpgrade();
		Invoke ("onPayDelay",0.5f);			
	}	
	
	public void onPayDelay()
	{
		hideUpgradesMenu();
	}
	
	public void checkGold()
	{		
		if(DataManager.Ins.getIntValue(DataManager.Ins.goldKey) < mUpgradeSelected.mCost)
		{
			payWithCoinsBttn.setInteractable(false);			
		}	
		else
		{
			
		}
	}
	
	public void onPayWithVideoClick()
	{	
		UnityAds_M.Ins.ShowRewardedAd(UnityAds_M.AD_UPGRADE);
	}
	
	/// <summary>
	/// Called by UnityAds_M after a finished AD_UPGRADE video; it mirrors onPayComplete but
	/// disables the video button.
	/// </summary>
	public void payWithVideo()
	{		
		payWithVideoBttn.setInteractable(false);
		unlockUpgrade();
		Invoke ("onPayDelay",0.5f);	
		
	}
	
	public void selectUpgrade(Upgrade _upgrade)
	{		
		mUpgradeSelected = _upgrade;
		cursor.transform.localPosition = _upgrade.transform.localPosition;
		mDescLabel.SetText(LocalizationManager.Ins.GetLocalizedValue(mUpgradeSelected.mDesc));
		upgradeSelected = _upgrade.mId;
		payWithCoinsTxt.SetText (mUpgradeSelected.mCost.ToString());			
	}
	
	public void onClickSound()
	{
		SoundFX.Ins.PlayGuiSnd();
	}
	
	/// <summary>
	/// upgradeSelected holds the mId stored by selectUpgrade; any id other than 1, 2 or 3 unlocks
	/// nothing.
	/// </summary>
	public void unlockUpgrade()
	{
		switch(upgradeSelected)
		{
			case K_COINS_RATE:
				PASIVE_COINS_RATE = true;
				break;
			case K_GESTURE_TIME:
				PASIVE_GESTURE_TIME = true;
				break;
			case K_SS_TIME:
				PASIVE_SS_TIME = true;
				break;

		}
	}
	
	/// <summary>
	/// Each getter returns its GeneralData modifier only while its flag is set and 0 otherwise;
	/// SSManager.getSSTime adds the SS value.
	/// </summary>
	public int getCoinsPasiveValue()
	{
		if(PASIVE_COINS_RATE)
		{
			return GeneralData.LUCK_MODIFIER;
		}
		else
		{
			return 0;
		}
	}
	
	public int getGesturePasiveValue()
	{
		if(PASIVE_GESTURE_TIME)
		{
			return GeneralData.SPELL_TIME_MODIFIER;
		}
		else
		{
			return 0;
		}
	}
	
	public int getSsPasiveValue()
	{
		if(PASIVE_SS_TIME)
		{
			return GeneralData.SS_MODIFIER;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Saves the cost as a negative gold change first, then tweens mOldGold from the old total to
	/// the old total minus the cost over 0.5 s, pushing each step to the label. Example: 500 gold
	/// at cost 120 counts down 500 to 380. isIncrementingGold stays true until the tween completes.
	/// </summary>
	public void addGoldAnim()
	{
		LootManager.Ins.isIncrementingGold = true;
		int gold = DataManager.Ins.getIntValue(DataManager.Ins.goldKey);
		DataManager.Ins.saveGold(-(mUpgradeSelected.mCost));
		mOldGold = gold;
        MainMenuManager.Ins.setGoldLabel(mOldGold);
        DOTween.To(() => mOldGold, x => mOldGold = x, gold - mUpgradeSelected.mCost, 0.5f).OnUpdate(updateGold).OnComplete(goldAnimCompleted);
	}

	public void updateGold()
    {
        MainMenuManager.Ins.setGoldLabel(mOldGold);
    }

	public void goldAnimCompleted()
	{
		LootManager.Ins.isIncrementingGold = false;
		onPayComplete();		
	}
}
