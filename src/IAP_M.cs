/*
 * The coin store and the paid offers, over the app store's billing (Store). openMenu shows the coin
 * packs, closeMenu hides them. Offer numbers map to product ids (9 is the promo pack). A purchase
 * grants only when the store answers paid: coins through DataManager.saveGold, an owned offer saved
 * as 1 under its product id, and for the promo pack the silver set, the Mage and its coins.
 */
using System.Collections.Generic;
using UnityEngine;

public class IAP_M : MonoBehaviour
{
	public static IAP_M Ins;

	[Header("Menu")]
	public GameObject iapMenu;
	public List<IAP_Bttn> coinPacks;

	public const string ID_COINS_SMALL = "coins_small";
	public const string ID_COINS_MEDIUM = "coins_medium";
	public const string ID_COINS_BIG = "coins_big";
	public const string ID_NO_ADS = "no_ads";
	public const string ID_DOUBLE_COINS = "double_coins";
	public const string ID_DOUBLE_COINS_NO_ADS = "double_coins_no_ads";
	public const string ID_PROMO = "promo_pack";

	bool isStoreReady;

	void Awake ()
	{
		Ins = this;
	}

	void Start ()
	{
		Store.Initialize (new string[] { ID_COINS_SMALL, ID_COINS_MEDIUM, ID_COINS_BIG, ID_NO_ADS, ID_DOUBLE_COINS, ID_DOUBLE_COINS_NO_ADS, ID_PROMO }, onStoreReady);
	}

	void onStoreReady ()
	{
		isStoreReady = true;

		if (PromoPopup.Ins.showMenuInvoked)
			PromoPopup.Ins.showMenu ();
	}

	public bool IsInitialized ()
	{
		return isStoreReady;
	}

	public void openMenu ()
	{
		for (int i = 0; i < coinPacks.Count; i++)
			coinPacks[i].setText ();

		iapMenu.SetActive (true);
	}

	public void closeMenu ()
	{
		SoundFX.Ins.PlayGuiSnd ();
		iapMenu.SetActive (false);
	}

	public string getIdByNum (int _num)
	{
		switch (_num) {
		case 1: return ID_COINS_SMALL;
		case 2: return ID_COINS_MEDIUM;
		case 3: return ID_COINS_BIG;
		case 4: return ID_NO_ADS;
		case 5: return ID_DOUBLE_COINS;
		case 6: return ID_DOUBLE_COINS_NO_ADS;
		case 9: return ID_PROMO;
		}
		return string.Empty;
	}

	public string getLocalizedPrice (string _id)
	{
		if (!isStoreReady)
			return string.Empty;

		return Store.GetLocalizedPrice (_id);
	}

	public void BuyIAP (int _num)
	{
		string _id = getIdByNum (_num);
		Store.Purchase (_id, paid => {
			if (paid)
				grant (_id);
		});
	}

	// The coin button asks for the pack of that many coins.
	public void giveCoins (int _amount)
	{
		if (_amount == GeneralData.IAP_SMALL_BAG)
			BuyIAP (1);
		else if (_amount == GeneralData.IAP_MEDIUM_BAG)
			BuyIAP (2);
		else if (_amount == GeneralData.IAP_BIG_BAG)
			BuyIAP (3);
	}

	void grant (string _id)
	{
		switch (_id) {
		case ID_COINS_SMALL:
			DataManager.Ins.saveGold (GeneralData.IAP_SMALL_BAG);
			break;
		case ID_COINS_MEDIUM:
			DataManager.Ins.saveGold (GeneralData.IAP_MEDIUM_BAG);
			break;
		case ID_COINS_BIG:
			DataManager.Ins.saveGold (GeneralData.IAP_BIG_BAG);
			break;
		case ID_PROMO:
			DataManager.Ins.saveIntValue (_id, 1);
			DataManager.Ins.saveIntValue (DataManager.IAP_PROMO_POPUP, 1);
			for (int i = Game.SET_SILVER_HAT; i <= Game.SET_SILVER_SHIRT; i++)
				UnlockablesManager.Ins.unlockSetPart (i, Game.SILVER_PART_VAL);
			DataManager.Ins.unlockHeroe (Game.KEY_MAGE);
			CharacterSelection.Ins.checkLockState ();
			DataManager.Ins.saveGold (GeneralData.PROMO_COINS_TO_GIVE);
			PromoPopup.Ins.promoMenu.SetActive (false);
			break;
		default:
			DataManager.Ins.saveIntValue (_id, 1);
			break;
		}
	}

	public bool haveNoAds ()
	{
		return DataManager.Ins.getIntValue (ID_NO_ADS) == 1;
	}

	public bool haveDoubleCoins ()
	{
		return DataManager.Ins.getIntValue (ID_DOUBLE_COINS) == 1;
	}

	public bool haveDoubleCoinsAndNoAds ()
	{
		return DataManager.Ins.getIntValue (ID_DOUBLE_COINS_NO_ADS) == 1;
	}
}
