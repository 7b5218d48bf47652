/*
 * Runs the chest reward panel. Opening it enables the ad button and dims the video button when no
 * ad is available, and watching asks UnityAds_M for a rewarded ad. giveGold saves the chest coins
 * and closes the panel shortly after.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class WatchAdForCoins : MonoBehaviour {
    
	public	static WatchAdForCoins Ins;

    public TextMeshProUGUI title;

    public GameObject chestMenu;

    public GameObject chestObj;

	public Button adButton;
    public CustomButton payWithVideoBttn;

    public bool rewardGiven;

	void Awake (){
		Ins = this;
	}

	public void onWatchAdClick(){
        //unity ad
        UnityAds_M.Ins.ShowRewardedAd(UnityAds_M.AD_WATCH_TO_COINS);
     }

    public void giveGold(){
        SoundFX.Ins.Play(SoundFX.Ins.giveCoinsAfterAd);
        rewardGiven = true;
        // Disabling the button blocks a second reward from the same panel; showChestMenu turns it
        // back on.
        adButton.interactable = false;
        DataManager.Ins.saveGold(GeneralData.chestCoinstoGive);
        // Invoke finds the method by its name string, so renaming hideChestMenu breaks this call.
        Invoke("hideChestMenu", .2f);
        MainMenuManager.Ins.setGoldLabel();
    }

    public void showChestMenu(){
        chestMenu.SetActive(true);

        adButton.interactable       = true;

        if(UnityAds_M.Ins.isAvailable())
            payWithVideoBttn.setInteractable(true);
        else
            payWithVideoBttn.setInteractable(false);
    }

    public void hideChestMenu(){
        SoundFX.Ins.PlayGuiSnd();
        ChestButton.Ins.resetChest();
        chestMenu.SetActive(false);

        // After a reward the chest is dismissed; without one it is only reset.
        if(rewardGiven)
            ChestButton.Ins.dismissChest();
    }
}
