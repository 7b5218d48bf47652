/*
 * Handles the revive offer. showContinue freezes time and opens the menu, where the player pays
 * coins or watches a rewarded video. Either path ends in continueGame, which restores time and
 * state, clears the defence and attack flags, revives the hero and resumes through
 * LevelManager.spellSucces. close dismisses the menu without reviving. Each coin revive raises
 * continuesCount, and each level allows one video revive, tracked by flags on Game.
 */
using UnityEngine;
using TMPro;

public class Continue : MonoBehaviour
{
	public static Continue Ins;

	public GameObject continueMenu;
	public TextMeshProUGUI coinsText;
	public CustomButton payWithCoinsBttn;
	public CustomButton payWithVideoBttn;
	public GameObject usedVideoReviveImg;

	private int reviveCost;
	private int mOldGold;

	public int continuesCount = 1;

	private void Awake()
	{
		Ins = this;
	}

	public void showContinue()
	{
		Time.timeScale = 0f;

		Game.state = Game.S_MENUS;
		// Cost grows with each paid revive: if COINS_TO_REVIVE is 100, the first revive costs 100
		// and the second 200.
		reviveCost = (GeneralData.COINS_TO_REVIVE * continuesCount);

		coinsText.SetText (reviveCost.ToString ());
		continueMenu.SetActive (true);
		MainMenuManager.Ins.setGoldLabel ();
		MainMenuManager.Ins.showGold ();
		payWithCoinsBttn.setInteractable (true);
		payWithVideoBttn.setInteractable (true);

		// The video button ends up enabled only when an ad is available and this level's video
		// revive is still unused.
		if (UnityAds_M.Ins.isAvailable ()) {
			payWithVideoBttn.setInteractable (true);
		} else {
			payWithVideoBttn.setInteractable (false);
		}

		if (levelAdUsed ()) {
			payWithVideoBttn.setInteractable (false);
			usedVideoReviveImg.SetActive (true);
		} else {
			usedVideoReviveImg.SetActive (false);
		}


	}

	public void close()
	{
		Game.state = Game.S_INGAME;
		SoundFX.Ins.PlayGuiSnd ();
		Time.timeScale = 1f;
		continueMenu.SetActive (false);
		LevelManager.Ins.CurrentHero.mAnimator.speed = 1f;
		LevelManager.Ins.CurrentHero.mSetAdmin.checkSet();
		LevelManager.Ins.CurrentHero.mSetAdmin.showSet();
		MainMenuManager.Ins.hideGold ();
	}

	public void onPayWithGoldClick()
	{
		if(DataManager.Ins.getIntValue(DataManager.Ins.goldKey) < reviveCost){
			IAP_M.Ins.openMenu ();
			return;
		}

		DataManager.Ins.saveGold (-reviveCost);
		MainMenuManager.Ins.setGoldLabel ();
		SoundFX.Ins.Play (SoundFX.Ins.unlockSnd);

		payWithCoinsBttn.setInteractable (false);

		continuesCount++;

		// Invoke runs on scaled time, so at a scale of 0.05 the 0.035-second delay lasts about 0.7
		// real seconds before the revive.
		Time.timeScale = 0.05f;

		Invoke( "onPayCompleted", 0.035f);
	}

	public void onPayWithVideo(){
		UnityAds_M.Ins.ShowRewardedAd (UnityAds_M.AD_CONTINUE);
	}

	public void onPayCompleted()
	{
		continueGame ();
	}
	public void onPayWithVideoCompleted()
	{
		useLevelAd ();
		continueGame ();
	}

	public void continueGame()
	{
		Time.timeScale = 1f;
		Game.state = Game.S_INGAME;
		Defence_M.Ins.isDefending = false;
		Defence_M.Ins.blockDefenceCardFlip = false;
		Defence_M.Ins.reset ();

		MainMenuManager.Ins.hideGold ();
		SoundFX.Ins.PlayGuiSnd ();
		continueMenu.SetActive (false);
		LevelManager.Ins.isEnemyAttacking = false;
		LevelManager.Ins.CurrentHero.mAnimator.speed = 1f;
		LevelManager.Ins.CurrentHero.setIdle();
		LevelManager.Ins.CurrentHero.setDeadStatus (false);
		LevelManager.Ins.isHeroAttacking = false;
		LevelManager.Ins.spellSucces ();
	}

	public void useLevelAd()
	{
		// Levels 1 to 5 map to the base 4 to 8 flags. Other levels record nothing, and levelAdUsed
		// reports false for them.
		switch (Game.c_Level) 
		{
		case Game.LEVEL_BASE_4: Game.AD_LEVEL_BASE_4 = true; break;
		case Game.LEVEL_BASE_5: Game.AD_LEVEL_BASE_5 = true; break;
		case Game.LEVEL_BASE_6: Game.AD_LEVEL_BASE_6 = true; break;
		case Game.LEVEL_BASE_7: Game.AD_LEVEL_BASE_7 = true; break;
		case Game.LEVEL_BASE_8: Game.AD_LEVEL_BASE_8 = true; break;
		}
	}

	public bool levelAdUsed()
	{
		switch(Game.c_Level)
		{
		case Game.LEVEL_BASE_4: return Game.AD_LEVEL_BASE_4;
		case Game.LEVEL_BASE_5: return Game.AD_LEVEL_BASE_5;
		case Game.LEVEL_BASE_6: return Game.AD_LEVEL_BASE_6;
		case Game.LEVEL_BASE_7: return Game.AD_LEVEL_BASE_7;
		case Game.LEVEL_BASE_8: return Game.AD_LEVEL_BASE_8;
		default: return false;
		}
	}
}
