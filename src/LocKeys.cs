/// <summary>
/// String constants: the Resources names of the language files, of which LocalizationManager loads
/// SC_LOC_EN at start, and text keys, each spelled the same as its own name. When such a key is
/// looked up with GetLocalizedValue and is missing from the loaded file, it comes back unchanged.
/// </summary>
public class LocKeys
{
	// Language files in Resources, in the order of LangManager.changeLang
	public const string SC_LOC_EN = "lang_en";
	/// <summary>
	/// Each value is a Resources path without extension, as Resources.Load&lt;TextAsset&gt; takes
	/// it, so it must match the text asset's file name.
	/// </summary>
	public const string SC_LOC_ES = "lang_es";
	/// <summary>
	/// The constant ends in PO, but the file it names ends in pt.
	/// </summary>
	public const string SC_LOC_PO = "lang_pt";
	public const string SC_LOC_FR = "lang_fr";
	public const string SC_LOC_DE = "lang_de";
	public const string SC_LOC_CS = "lang_zh_hans";
	public const string SC_LOC_CT = "lang_zh_hant";

	/// <summary>
	/// Unlike the other members it is static and not const, so code can assign it while the game
	/// runs.
	/// </summary>
	public static string SHARE_LINK = "";

	/// <summary>
	/// Renaming one of these constants keeps its key, while changing a value means changing that
	/// key in each language file too.
	/// </summary>
	public const string YES		= "YES";
	public const string NO		= "NO";
	public const string LATER	= "LATER";
	public const string SKIP	= "SKIP";

	public const string DIFFICULTY_EASY_WORD	= "DIFFICULTY_EASY_WORD";
	public const string DIFFICULTY_HARD_WORD	= "DIFFICULTY_HARD_WORD";
	public const string DIFFICULTY_INSANE_WORD	= "DIFFICULTY_INSANE_WORD";

	public const string GAME_COMPLETE_TITLE	= "GAME_COMPLETE_TITLE";
	public const string GAME_COMPLETE_DESC	= "GAME_COMPLETE_DESC";

	public const string GOOGLE_CONNECTION_TITLE	= "GOOGLE_CONNECTION_TITLE";
	public const string ANDROID_DIALOG_DESC		= "ANDROID_DIALOG_DESC";
	public const string RATE_POPUP_TITLE		= "RATE_POPUP_TITLE";

	public const string COINS_IAP_POPUP	= "COINS_IAP_POPUP";
	public const string PROMO_TITLE		= "PROMO_TITLE";
	public const string U_FULL_SILVER	= "U_FULL_SILVER";
	public const string UNLOCK_MAGE		= "UNLOCK_MAGE";

	public const string UNLOCK_NOTIF_TITLE	= "UNLOCK_NOTIF_TITLE";
	public const string UNLOCK_NOTIF_DESC	= "UNLOCK_NOTIF_DESC";

	public const string SHARE_TEXT		= "SHARE_TEXT";
	public const string UPGRADES_POPUP	= "UPGRADES_POPUP";

	public const string START_ON_2 = "START_ON_2";
	public const string START_ON_3 = "START_ON_3";
	public const string START_ON_4 = "START_ON_4";

	public const string STORY_DIALOG_1_A	= "STORY_DIALOG_1_A";
	public const string STORY_DIALOG_1_B	= "STORY_DIALOG_1_B";
	public const string STORY_DIALOG_2		= "STORY_DIALOG_2";
	public const string STORY_DIALOG_3_A	= "STORY_DIALOG_3_A";
	public const string STORY_DIALOG_3_B	= "STORY_DIALOG_3_B";
	public const string STORY_DIALOG_4_A	= "STORY_DIALOG_4_A";
	public const string STORY_DIALOG_4_B	= "STORY_DIALOG_4_B";
	public const string STORY_DIALOG_5		= "STORY_DIALOG_5";
	public const string STORY_DIALOG_6		= "STORY_DIALOG_6";
	public const string STORY_DIALOG_7		= "STORY_DIALOG_7";
	public const string STORY_DIALOG_8		= "STORY_DIALOG_8";
	public const string STORY_DIALOG_9		= "STORY_DIALOG_9";
}
