/*
 * Wraps PlayerPrefs for the game's saved ints and strings, and names the keys they are saved
 * under. Gold is a running total, and unlocks save 1 under a key. The have checks put
 * Game.getHeroId() in front of the key, so each hero's parts and staffs are kept apart.
 * PlayerPrefs gives 0 for an int never saved, so anything never unlocked reads as not owned.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
	public static DataManager Ins;

	public string goldKey	= "Gold";
	public string playedOnce	= "PlayedOnce";
	public string dataMode	= "DataMode";

	// Settings toggles store 0 for on
	public const string KEY_MUSIC			= "Music";
	public const string KEY_SFX			= "Sfx";
	public const string KEY_NOTIF			= "Notifications";
	public const string KEY_GOOGLE_PLAY		= "GooglePlay";
	public const string KEY_GOOGLE_PLAY_ASK	= "GooglePlayAsked";
	public const string KEY_TUTO_ACTIVE		= "TutorialActive";
	public const string KEY_HAPTIC_ACTIVE	= "HapticActive";

	public const string KEY_GES_TUTO_VIEWED		= "GestureTutoViewed";
	public const string KEY_SS_TUTO_VIEWED		= "SSTutoViewed";
	public const string KEY_DEFENCE_TUTO_VIEWED	= "DefenceTutoViewed";

	public const string KEY_LANG_ITER	= "LangIter";
	public const string KEY_LANG_SETTED	= "LangSetted";

	// Stage keys follow the hero id
	public const string STAGE_JUMP_2 = "StageJump2";
	public const string STAGE_JUMP_3 = "StageJump3";
	public const string STAGE_JUMP_4 = "StageJump4";
	public const string STAGE_JUMP_5 = "StageJump5";

	public const string RATE_BLOCK			= "RateBlock";
	public const string RATE_TIMES_TO_SHOW	= "RateTimesToShow";

	public const string UNLOCK_NOTIF_BLOCK	= "UnlockNotifBlock";
	public const string UNLOCK_NOTIF_COUNT	= "UnlockNotifCount";

	public const string PROMO_TIMES_SHOWN			= "PromoTimesShown";
	public const string IAP_PROMO_POPUP			= "PromoPopupBought";
	public const string INTERSTITIALS_TO_COUNTER	= "InterstitialsCounter";
	public const string GOLD_SET_NOTIFICATED		= "GoldSetNotificated";
	public const string GAME_COMPLETED_TIMES		= "GameCompletedTimes";

	void Awake()
	{
		Ins = this;
	}

	public int getIntValue(string _key)
	{
		return PlayerPrefs.GetInt(_key);
	}

	public void saveIntValue(string _key, int _value)
	{
		PlayerPrefs.SetInt(_key, _value);
	}

	public string getString(string _key)
	{
		return PlayerPrefs.GetString(_key);
	}

	public void saveStringValue(string _key, string _value)
	{
		PlayerPrefs.SetString(_key, _value);
	}

	public void saveGold(int _amount)
	{
		// Adds to the stored total instead of setting it: with 50 saved, saveGold(20) leaves 70,
		// and a negative amount lowers it.
		saveIntValue(goldKey, getIntValue(goldKey) + _amount);
	}

	public void unlockPart(string _key)
	{
		saveIntValue(_key, 1);
	}

	public void unlockHeroe(string _key)
	{
		saveIntValue(_key, 1);
	}

	public bool havePart(string _partId)
	{
		// Reads the key heroId + partId, so unlockPart must have been given that whole string for
		// this hero; unlockPart adds no prefix itself.
		return getIntValue(Game.getHeroId() + _partId) == 1;
	}

	public bool haveStaff(string _staffName)
	{
		return getIntValue(Game.getHeroId() + _staffName) == 1;
	}

	public bool haveHeroe()
	{
		return getIntValue(Game.getHeroId()) == 1;
	}

	public bool isTutoActive()
	{
		// 0 means active here, so with no key saved the tutorial counts as on.
		return getIntValue(KEY_TUTO_ACTIVE) == 0;
	}
}
