/*
 * Grants its inspector-set coinsAmount through IAP_M on click, and labels itself with that amount
 * plus localized text.
 */
using UnityEngine;
using TMPro;

public class IAP_Bttn : MonoBehaviour {
    [Header("Elements")]
    public int                      coinsAmount;
    public TextMeshProUGUI          textLabel;
    
	public void onIapClick () {
        IAP_M.Ins.giveCoins (coinsAmount);

        SoundFX.Ins.PlayGuiSnd ();
	}

    public void setText () {
        textLabel.text = coinsAmount + " " + LocalizationManager.Ins.GetLocalizedValue (LocKeys.COINS_IAP_POPUP);
    }
}
