/*
 * Holds the game's shared constants and static state. These cover hero, set-part and staff ids
 * with their string keys, game-state and language ids, and the current hero, level, base value and
 * game state. The static helpers turn an int id into its string key, test the current state, and
 * map a level to its base value; that last helper also writes the value into c_Base_value. Every
 * field is static or const, so all scripts read and change the same values without an instance.
 */
using UnityEngine;


public class Game : MonoBehaviour {
	public const		int H_WITCH = 1;
	public const		int H_MAGE = 2;
	public const		int H_RACOON = 3;
	public const		int H_WHITE_WITCH = 4;

	public const 		string KEY_WITCH 	= "Witch";
	public const 		string KEY_MAGE 	= "Mage";
	public const 		string KEY_RACOON	= "Racoon";
	public const 		string KEY_WHITE_WITCH	= "WhiteWitch";

	public const		int S_MENUS 	= 1;
	public const 		int S_INGAME 	= 2;
	public const 		int S_PAUSE 	= 3;

	public  static 		int c_Base;
	public 	const 		int BASE_4 = 1;
	public 	const 		int BASE_5 = 2;
	public const 		int BASE_6 = 3;
	public const 		int BASE_7 = 4;
	public const 		int BASE_8 = 5;

	public const 		int LEVEL_BASE_4 = 1;
	public const 		int LEVEL_BASE_5 = 2;
	public const 		int LEVEL_BASE_6 = 3;
	public const 		int LEVEL_BASE_7 = 4;
	public const 		int LEVEL_BASE_8 = 5;

	public static 		bool AD_LEVEL_BASE_4 	= false;
	public static 		bool AD_LEVEL_BASE_5 	= false;
	public static 		bool AD_LEVEL_BASE_6 	= false;
	public static 		bool AD_LEVEL_BASE_7 	= false;
	public static 		bool AD_LEVEL_BASE_8 	= false;

	public static 		bool TABLE_CREATED	= false;

	public static int gameMode = 2;

	public static int c_Hero = H_WITCH;

	public const  string SILVER_PART_VAL = "010";
	public const  string GOLD_PART_VAL = "001";

	public const int HAT = 1;
	public const int ROBE = 2;
	public const int SHIRT = 3;
	public const int STAFF = 4;

	public const int SET_SILVER_HAT = 1;
	public const int SET_SILVER_ROBE = 2;
	public const int SET_SILVER_SHIRT = 3;
	public const int SET_SILVER_STAFF = 4;
	 
	public const int SET_GOLD_HAT = 5;
	public const int SET_GOLD_ROBE = 6;
	public const int SET_GOLD_SHIRT = 7;
	public const int SET_GOLD_STAFF = 8;

	public const string KEY_HAT = "Hat";
	public const string KEY_ROBE = "Robe";
	public const string KEY_SHIRT = "Shirt";
	public const string KEY_STAFF = "Staff";

	public const string KEY_SILVER_HAT = "SilverHat";
	public const string KEY_SILVER_ROBE = "SilverRobe";
	public const string KEY_SILVER_SHIRT = "SilverShirt";
	public const string KEY_SILVER_STAFF = "SirlverStaff";

	public const string KEY_GOLD_HAT = "GoldHat";
	public const string KEY_GOLD_ROBE = "GoldRobe";
	public const string KEY_GOLD_SHIRT = "GoldShirt";
	public const string KEY_GOLD_STAFF = "GoldStaff";

	/********************STAFF************************/ 
    public const   int STAFF_LUCK 		= 1;
    public const   int STAFF_SS 		= 2;
    public const   int STAFF_POWER 		= 3;

    public static string STAFF_LUCK_VAL = "100";
	public static string STAFF_SS_VAL = "010";
	public static string STAFF_POWER_VAL = "001";


	public const string KEY_CURRENT_STAFF = "Current Staff";

	public const string KEY_STAFF_LUCK = "Staff Luck";
	public const string KEY_STAFF_SS = "Staff SS";
	public const string KEY_STAFF_POWER = "Staff Power";


	public static string S_MAIN = "MainMenu";
	public static string S_GAME = "Game"; 

	/// <summary>
	/// Starts in menus; isInMenus, isIngame and isPaused compare it against S_MENUS, S_INGAME and
	/// S_PAUSE.
	/// </summary>
	public static int state = S_MENUS;

	public static int c_Base_value = 4;

    public static int c_Level = 1;

	public static    int MIN_LEVEL = 1;
	public static    int MAX_LEVEL = 4;

    public static string TABLE_BASE_4 = "BASE_4";
    public static string TABLE_BASE_5 = "BASE_5";
    public static string TABLE_BASE_6 = "BASE_6";

    public static int cLang = 0;

	public const int LANG_ENGLISH   = 0;
	public const int LANG_SPANISH   = 1;
	public const int LANG_PORTUGUES = 2;
	public const int LANG_FRANCAIS  = 3;
	public const int LANG_DEUTSCH   = 4;
    public const int LANG_CHINESE_S = 5;
    public const int LANG_CHINESE_T = 6;

    /// <summary>
    /// Maps c_Hero to its key; any id outside 1 to 4 falls back to the witch key.
    /// </summary>
    public static string getHeroId(){
		switch(c_Hero){
            case H_WITCH:
                    return KEY_WITCH;
            case H_MAGE:
                    return KEY_MAGE;
            case H_RACOON:
                    return KEY_RACOON;
            case H_WHITE_WITCH:
                    return KEY_WHITE_WITCH;

		}
        return KEY_WITCH;
	}

	/// <summary>
	/// Only the silver set ids 1 to 4 have a case, so gold ids 5 to 8 and any other id return an
	/// empty string.
	/// </summary>
	public static string getSetElementId(int _setId){
		switch(_setId){
		case SET_SILVER_HAT:
			return KEY_HAT;
		case SET_SILVER_ROBE:
			return KEY_ROBE;
		case SET_SILVER_SHIRT:
			return KEY_SHIRT;
		case SET_SILVER_STAFF:
			return KEY_STAFF;
		}
		return "";
	}

	/// <summary>
	/// Covers all eight set ids; any other id returns an empty string.
	/// </summary>
	public static string getSetPartId(int _setId){
		switch(_setId){
		case SET_SILVER_HAT:
			return KEY_SILVER_HAT;
		case SET_SILVER_ROBE:
			return KEY_SILVER_ROBE;
		case SET_SILVER_SHIRT:
			return KEY_SILVER_SHIRT;
		case SET_SILVER_STAFF:
			return KEY_SILVER_STAFF;
		case SET_GOLD_HAT:
			return KEY_GOLD_HAT;
		case SET_GOLD_ROBE:
			return KEY_GOLD_ROBE;
		case SET_GOLD_SHIRT:
			return KEY_GOLD_SHIRT;
		case SET_GOLD_STAFF:
			return KEY_GOLD_STAFF;
		}
		return "";
	}

	/// <summary>
	/// Ids other than the three staff constants return an empty string.
	/// </summary>
	public static string getStaffString(int _staffId){
		switch(_staffId){
		case STAFF_LUCK:
			return KEY_STAFF_LUCK;
		case STAFF_SS:
			return KEY_STAFF_SS;
		case STAFF_POWER:
			return KEY_STAFF_POWER;
		}
		return "";
	}

    public static bool isInMenus(){
		return state == S_MENUS;
	}

	public static bool isIngame(){
		return state == S_INGAME;
	}

	public static bool isPaused(){
		return state == S_PAUSE;
	}

    /// <summary>
    /// Levels 1 to 5 map to a base value of level plus 3; for example, level 2 gives 5. The result
    /// is also stored in c_Base_value. An unknown level leaves that field unchanged and returns
    /// whatever it held, which is 4 if nothing has changed it.
    /// </summary>
    public static int getBaseValue(int _level){
        switch(_level){
            case LEVEL_BASE_4:
                    c_Base_value = 4;
                    break;
            case LEVEL_BASE_5:
                    c_Base_value = 5;
                    break;
            case LEVEL_BASE_6:
                    c_Base_value = 6;
                    break;
            case LEVEL_BASE_7:
                    c_Base_value = 7;
                    break;
            case LEVEL_BASE_8:
                    c_Base_value = 8;
                    break;
        }

        return c_Base_value;
    }
}
