/*
 * Swaps the sprites of the shop's outfit and staff icons to match the currently selected hero. The
 * class is a singleton set in Awake, and the manager calls it each time the menu is shown.
 * setUpSetsImages picks the hero's three sprite lists, and changeImages copies chosen entries into
 * the silver, gold and staff Image slots.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UnlockableSetImages : MonoBehaviour {
    public static UnlockableSetImages Ins;

    [Header("Staffs Images")]
    public Image luckStaff;
    public Image ssStaff;
    public Image powerStaff;

    [Header("Silver Set")]
    public List<Image> silverSet;
    [Header("Gold Set")]
    public List<Image> goldSet;

    [Header("Witch Images")]
    public List<Sprite> witchSprites_S;
    public List<Sprite> witchSprites_G;
    public List<Sprite> witchSprites_Staffs;

    [Header("Mage Images")]
    public List<Sprite> mageSprites_S;
    public List<Sprite> mageSprites_G;
    public List<Sprite> mageSprites_Staffs;

    [Header("racoon Images")]
    public List<Sprite> racoonSprites_S;
    public List<Sprite> racoonSprites_G;
    public List<Sprite> racoonSprites_Staffs;

    [Header("White Witch Images")]
    public List<Sprite> wwSprites_S;
    public List<Sprite> wwSprites_G;
    public List<Sprite> wwSprites_Staffs;

    void Awake()
    {
        Ins = this;
    }

    public void setUpSetsImages()
    {
        // A hero value with no case leaves the previous sprites in place.
        switch (Game.c_Hero)
        {
            case Game.H_WITCH:
                changeImages(witchSprites_S, witchSprites_G, witchSprites_Staffs);
                break;
            case Game.H_MAGE:
                changeImages(mageSprites_S, mageSprites_G, mageSprites_Staffs);
                break;
            case Game.H_RACOON:
                changeImages(racoonSprites_S, racoonSprites_G, racoonSprites_Staffs);
                break;
            case Game.H_WHITE_WITCH:
                changeImages(wwSprites_S, wwSprites_G, wwSprites_Staffs);
                break;
        }
    }

    public void changeImages(List<Sprite> _silverList, List<Sprite> _goldList, List<Sprite> _staffList)
    {
        // Slots 0, 1 and 2 take list entries 0, 2 and 3, so entry 1 is never shown. The silver and
        // gold lists need at least four sprites and the staff list at least three, or indexing
        // throws.
        silverSet[0].sprite = _silverList[0];
        goldSet[0].sprite   = _goldList[0];

        silverSet[1].sprite = _silverList[2];
        goldSet[1].sprite   = _goldList[2];

        silverSet[2].sprite = _silverList[3];
        goldSet[2].sprite   = _goldList[3];

        // Staff list order is luck, ss, then power.
        luckStaff.sprite    = _staffList[0];
        ssStaff.sprite      = _staffList[1];
        powerStaff.sprite   = _staffList[2];
    }
}
