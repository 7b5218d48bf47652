/*
 * Holds game-wide tuning numbers as static fields. Some get values from their initializers and
 * others from setGeneralDataLocal. A field that neither sets stays 0 until assigned.
 */
using UnityEngine;

public class GeneralData : MonoBehaviour
{
    public static GeneralData Ins;

    public static int chestAppearRate;
    public static int chestCoinstoGive;
    public static int COIN_DROP_RATE;
    public static int COINS_TO_REVIVE;
    public static int INITIAL_GOLD;
    public static int FIRST_LEVEL_BASE = 4; //Spell base of level 1
    public static int BASE_JUMP_UNLOCK = 5;
    public static int MONSTERS_TO_KILL;
    public static int LUCK_MODIFIER;
    public static int SPELL_TIME_MODIFIER;
    public static int SS_MODIFIER;
    public static int SHARE_COINS_TO_GIVE = 10;
    public static int TIMES_TO_SHOW_INTER = 3; //How many games must be played before IS shows
    public static int TIMES_TO_SHOW_VIDEO = 3; //How many games must be played before Rewarded VIDEO shows
    public static int IAP_BIG_BAG = 5000;
    public static int IAP_MEDIUM_BAG = 2000;
    public static int IAP_SMALL_BAG = 500;
    public static int STAFF_POWER_RANDOM;
    public static int STAFF_POWER_DMG;
    public static int STAFF_SS_AMOUNT;
    public static int STAFF_LUCK_MODIFIER;
    public static int HARD_INSANE_LINE_MOD = 1;
    public static int EASY_LINE_MOD = -1;
    public static int DECREASE_TIME_MODIFIER;
    public static int PROMO_COINS_TO_GIVE = 1200;
    public static int PROMO_TIMES_TO_SHOW = 10;
    public static int UNLOCK_NOTIF_COINS = 300;

    private void Awake()
    {
        Ins = this;
    }
    
    /// <summary>
    /// Overwrites the initializer values too: TIMES_TO_SHOW_VIDEO goes from 3 to 5, and
    /// BASE_JUMP_UNLOCK is set again to 5.
    /// </summary>
    public static void setGeneralDataLocal()
    {
        chestAppearRate = 33;
        chestCoinstoGive = 100;
        COIN_DROP_RATE = 75;
        COINS_TO_REVIVE = 30;
        INITIAL_GOLD = 0;
        BASE_JUMP_UNLOCK = 5;
        MONSTERS_TO_KILL = 5;
        LUCK_MODIFIER = 20;
        SS_MODIFIER = 1000;
        SPELL_TIME_MODIFIER = 1000;
        STAFF_SS_AMOUNT = 1;
        STAFF_POWER_RANDOM = 30;
        STAFF_LUCK_MODIFIER = 20;
        DECREASE_TIME_MODIFIER = 20;
        TIMES_TO_SHOW_INTER = 3;
        TIMES_TO_SHOW_VIDEO = 5;
    }
}
