/*
 * Shows a purchase popup a limited number of times. InvokeMenu shows it at once when the purchase
 * manager is ready; otherwise it sets showMenuInvoked so the request can be acted on later.
 * showMenu counts each attempt, fills the labels from localized text and the store price of
 * product 9, and opens the panel.
 */
using UnityEngine;
using TMPro;

public class PromoPopup : MonoBehaviour {

    public static PromoPopup Ins;

    public GameObject promoMenu;

    public TextMeshProUGUI titleLabel;
    public TextMeshProUGUI descLabel;
    public TextMeshProUGUI priceLabel;

    public bool showMenuInvoked;

	void Awake () {
        Ins = this;
	}

    public void InvokeMenu(){
        if(IAP_M.Ins.IsInitialized()){
            showMenuInvoked = false;
            showMenu();
        }
        else{
            showMenuInvoked = true;
        }
    }

    public void showMenu(){
        showMenuInvoked = false;

        // A stored 1 under IAP_PROMO_POPUP stops the popup before the counter is touched.
        if(DataManager.Ins.getIntValue(DataManager.IAP_PROMO_POPUP) == 1)
            return;

        int _timesShown = DataManager.Ins.getIntValue(DataManager.PROMO_TIMES_SHOWN);
        _timesShown++;
        DataManager.Ins.saveIntValue(DataManager.PROMO_TIMES_SHOWN, _timesShown);

        // The counter is saved before this test, so the first attempt never shows the popup, and
        // it appears on attempts 2 through PROMO_TIMES_TO_SHOW + 1. With that constant at 3,
        // attempts 2, 3 and 4 open it.
        if (_timesShown < 2 || _timesShown > (GeneralData.PROMO_TIMES_TO_SHOW + 1))
            return;

        setUpPopup();

        promoMenu.SetActive(true);
    }

    public void setUpPopup(){
        titleLabel.text = LocalizationManager.Ins.GetLocalizedValue(LocKeys.PROMO_TITLE);
        descLabel.text  = "- " + LocalizationManager.Ins.GetLocalizedValue(LocKeys.U_FULL_SILVER)
                                + "\n- " + LocalizationManager.Ins.GetLocalizedValue(LocKeys.UNLOCK_MAGE)
                                + "\n- " + GeneralData.PROMO_COINS_TO_GIVE + " " + LocalizationManager.Ins.GetLocalizedValue(LocKeys.COINS_IAP_POPUP);
        priceLabel.text = IAP_M.Ins.getLocalizedPrice(IAP_M.Ins.getIdByNum(9));
    }

    public void onCloseClick(){
        SoundFX.Ins.PlayGuiSnd();
        promoMenu.SetActive(false);
    }

    public void onBuyClick(){
        IAP_M.Ins.BuyIAP(9);
    }

}
