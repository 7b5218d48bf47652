/*
 * Holds the inspector data for one shop carousel entry: price, localization keys, save key, and
 * flags with ids that mark it as an outfit part, staff, character or paid offer. The manager reads
 * these flags in a fixed order to decide how a purchase or equip is handled. It shows ItemName and
 * ItemDesc, which come from LocalizationManager rather than the stored strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class Unlockable : MonoBehaviour {
    public Image itemImage;
    public string itemName;
    public string itemDesc;
    public int itemPrice;

    [Header("Localization")]
    public string locKey;
    public string locDescKey;

    [Header("Data Key")]
    public string dataKey;

    [Header("IAP")]
    public int iapId;
    public bool isIap;
    public string iapPriceString;

    public int ItemPrice
    {
        get { return getItemPrice(); }
        set { itemPrice = value; }
    }

    int getItemPrice()
    {
        if (isPartSet)
            return itemPrice;

        return itemPrice;
    }

    public string ItemName
    {
        get { return LocalizationManager.Ins.GetLocalizedValue(locKey); }
        set { itemName = value; }
    }

    public string ItemDesc
    {
        // A null or empty locDescKey gives an empty description without a localization lookup.
        get {
            if (string.IsNullOrEmpty(locDescKey))
            {
                return string.Empty;
            }

            return LocalizationManager.Ins.GetLocalizedValue(locDescKey); }
        set { itemDesc = value; }
    }

    public string IapPriceString
    {
        get { return iapPriceString; }
        set { iapPriceString = value; }
    }

    [Header("Part set")]
    public bool isPartSet;

    /// <summary>
    /// These enum values are cast to int and passed to the Game id helpers, so the numbers
    /// themselves matter.
    /// </summary>
    public enum partIdEnum { SILVER_HAT = 1, SILVER_ROB = 2, SILVER_SHIRT = 3, SILVER_STAFF = 4, GOLD_HAT = 5, GOLD_ROBE = 6, GOLD_SHIRT = 7, GOLD_STAFF = 8 }
    public enum partTypeEnum { HAT = 1, ROBE = 2, SHIRT = 3, STAFF = 4 }
 
    [Header("Staff")]
    public bool isStaff;
    public staffTypeEnum staffSetId;
    public string staffVal;
   
    [Space(20)]
    public partTypeEnum partSetType;
    public partIdEnum partSetId;
    public string partSetVal;
    
    [Header("Mages")]
    public bool isMage;
    public int mageId;
    
    public enum staffTypeEnum { LUCK_STAFF = 1, SS_STAFF = 2, POWER_STAFF = 3 }
    public void setItemImage(Sprite _sprite)
    {
        // overrideSprite changes the shown image while leaving Image.sprite untouched.
        itemImage.overrideSprite = _sprite;
    }
}
