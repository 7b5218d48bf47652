/*
 * Reads the hero's saved staff code from DataManager, under the hero id followed by "Current
 * Staff", and then either gives the staff part a name or deactivates it.
 */
using UnityEngine;

public class StaffsMngr : MonoBehaviour
{
    public static StaffsMngr Ins;
    public string cChar_LuckStaff;
    public string cChar_ssStaff;
    public string cChar_powerStaff;
    public SetPart staffPart;
    public void checkStaff ()
    {
        // The code "100" picks the luck part name, "010" picks ss and "001" picks power; any other
        // stored value deactivates the part.
        string staffUpgrade = DataManager.Ins.getString(Game.getHeroId() + Game.KEY_CURRENT_STAFF);
        if (staffUpgrade == Game.STAFF_LUCK_VAL) //sTAFF DE LUCK
        {
            staffPart.setPartName(cChar_LuckStaff);
        }
        else if (staffUpgrade == Game.STAFF_SS_VAL)
        {
            staffPart.setPartName(cChar_ssStaff);
        }
        else if (staffUpgrade == Game.STAFF_POWER_VAL) //sTAFF DE PODER
        {
            staffPart.setPartName(cChar_powerStaff);
        }
        else
        {
            staffPart.deactivatePart();
        }

    }

    public bool haveStaff(string _val)
    {
        string staffUpgrade = DataManager.Ins.getString(Game.getHeroId() + Game.KEY_CURRENT_STAFF);
        // This is an exact string match against the same saved key, so haveStaff("001") is true
        // only when checkStaff would set the power staff name.
        if (staffUpgrade == _val)
            return true;
        else
            return false;
    }
   
}
