/*
 * Offers a start at a later stage once the current hero's per-stage counter in DataManager reaches
 * GeneralData.BASE_JUMP_UNLOCK. setBannerType picks the highest unlocked stage, shows a blinking
 * banner and stores that stage in stageJumpValue. Clicking the banner opens a popup whose buttons
 * set Game.c_Level to that stage and pay with 100 gold or a rewarded ad. increaseCounter raises
 * the same per-hero counters that canJumoToBase reads.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SpellBaseJump : MonoBehaviour
{

    public static SpellBaseJump Ins;

    [Header("Elements")]
    public GameObject bannerContainer;
    public TextMeshProUGUI bannerText;
    string bannerTxt;

    [Header("Pay Popup")]
    public GameObject bannerPopupObj;
    public TextMeshProUGUI bannerPopupTxt;
    public CustomButton payWithCoinsBttn;
    public CustomButton payWithVideoBttn;

    [Header("Panel images")]
    public Sprite panelImgLvl5;
    public Sprite panelImgLvl6;
    public Sprite panelImgLvl7;
    public Sprite panelImgLvl8;

    [Header("States")]
    public bool baseJumpActivated;
    public int stageJumpValue = 2;
    int baseJumpUnlock = 1; // how many counter you need to get to get to the base jump

    bool isTextOn = true;

    private void Awake()
    {
        Ins = this;
    }

   
    private void Update()
    {
        // While the banner is visible, the video button follows ad availability every frame.
        if (!bannerContainer.activeInHierarchy) {
            return;
        }

        if (UnityAds_M.Ins.isAvailable())
        {
            payWithVideoBttn.setInteractable(true);
        }
        else
        {
            payWithVideoBttn.setInteractable(false);
        }

    }

    public void onBaseJumpClick() {
        SoundFX.Ins.PlayGuiSnd();
        showBannerPopup();
    }

    public void setBannerType() {
        // Hides first, so no banner from an earlier call stays up when no stage is unlocked.
        hideBanner();

        // Stages are checked from 4 down to 2, so only the highest unlocked one is offered.
        if (canJumoToBase(DataManager.STAGE_JUMP_4))
        {
            bannerTxt = LocalizationManager.Ins.GetLocalizedValue(LocKeys.START_ON_4);
            bannerText.SetText(bannerTxt);
            bannerContainer.GetComponent<Image>().sprite = panelImgLvl7;
            stageJumpValue = 4;
            showBanner();
        }
        else if (canJumoToBase(DataManager.STAGE_JUMP_3)) {
            bannerTxt = LocalizationManager.Ins.GetLocalizedValue(LocKeys.START_ON_3);
            bannerText.SetText(bannerTxt);
            bannerContainer.GetComponent<Image>().sprite = panelImgLvl6;
            stageJumpValue = 3;
            showBanner();
        }
        else if (canJumoToBase(DataManager.STAGE_JUMP_2))
        {
            bannerTxt = LocalizationManager.Ins.GetLocalizedValue(LocKeys.START_ON_2);
            bannerText.SetText(bannerTxt);
            bannerContainer.GetComponent<Image>().sprite = panelImgLvl5;
            stageJumpValue = 2;
            showBanner();
        }
    }

    public bool canJumoToBase(string _base) {
        // The key joins the hero id and the stage key, so each hero keeps separate counters; with
        // a threshold of 1, a single recorded count unlocks the stage.
        if (DataManager.Ins.getIntValue(Game.getHeroId() + _base) >= GeneralData.BASE_JUMP_UNLOCK) {
            return true;
        }
        return false;
    }

    public void increaseCounter(int _base)
    {
        string identifier = Game.getHeroId() + getBaseJumpIdentifier(_base);
        int counter = DataManager.Ins.getIntValue(identifier);
        DataManager.Ins.saveIntValue(identifier, counter + 1);
    }

    public string getBaseJumpIdentifier(int _base) {
        // Maps stage numbers 2 to 5 to their DataManager keys; any other value yields an empty
        // string.
        switch (_base)
        {
            case 2:
                return DataManager.STAGE_JUMP_2;
            case 3:
                return DataManager.STAGE_JUMP_3;
            case 4:
                return DataManager.STAGE_JUMP_4;
            case 5:
                return DataManager.STAGE_JUMP_5;
        }

        return string.Empty;
    }

    public void showBanner() {
        // textBlink starts at once and repeats every 0.3 s until hideBanner cancels it.
        InvokeRepeating("textBlink", 0, 0.3f);
        bannerContainer.SetActive(true);
    }

    public void hideBanner() {
        CancelInvoke("textBlink");
        bannerContainer.SetActive(false);
    }

    public void showBannerPopup() {
        // The 100-gold threshold matches the amount deducted in onPayWithCoinsClick.
        if (DataManager.Ins.getIntValue(DataManager.Ins.goldKey) < 100) {
            payWithCoinsBttn.setInteractable(false);
        } else {
            payWithCoinsBttn.setInteractable(true);
        }
        bannerPopupTxt.SetText(bannerTxt);
        bannerPopupObj.SetActive(true);
    }

    public void hideBannerPopup() {
        bannerPopupObj.SetActive(false);
    }

    public void onPayWithCoinsClick() {
        // The level is set before paying, and the button is disabled during the 0.3 s wait before
        // onClickWait loads the game.
        Game.c_Level = stageJumpValue;
        DataManager.Ins.saveGold(-100);
        MainMenuManager.Ins.setGoldLabel();
        SoundFX.Ins.Play(SoundFX.Ins.unlockSnd);
        payWithCoinsBttn.setInteractable(false);
        baseJumpActivated = true;
        Invoke("onClickWait", 0.3f);
    }

    public void onPayWithVideoClick() {
        // Unlike the coin path, this method neither charges gold nor loads the game itself.
        Game.c_Level = stageJumpValue;
        UnityAds_M.Ins.ShowRewardedAd(UnityAds_M.AD_STAGE_JUMP);
        SoundFX.Ins.Play(SoundFX.Ins.unlockSnd);
        payWithVideoBttn.setInteractable(false);
        baseJumpActivated = true;
    }

    public void onClickWait() {
        hideBannerPopup();
        hideBanner();
        MainMenuManager.Ins.loadGame();
    }


    /// <summary>
    /// Toggles the banner text on each call, giving a 0.6 s on-off cycle at the 0.3 s repeat rate.
    /// </summary>
    public void textBlink() {
        if (isTextOn)
        {
            isTextOn = false;
            bannerText.gameObject.SetActive(false);
        }
        else
        {
            isTextOn = true;
            bannerText.gameObject.SetActive(true);
        }
        
    }
}
