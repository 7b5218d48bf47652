/*
 * Runs the shop menu: opening and closing it with a fade, tracking the carousel item in focus, and
 * turning a buy-button press into a gold purchase, equip, unequip or paid offer. checkItemData
 * sets c_Unlockable from a raycast and configures BuyButton. onUnlockClick then acts on that same
 * c_Unlockable, so an item must be selected before a click. Ownership and equipped items are read
 * from and written to DataManager under keys built from the hero id, and each change refreshes the
 * hero's set and particles through LevelManager. Once the silver outfit is owned, the gold items
 * are moved into the carousel every time the menu opens.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;
using UnityEngine.UI.Extensions;
public class UnlockablesManager : MonoBehaviour
{
    public static UnlockablesManager Ins;

    public GameObject unlockablesMenu;
    public GameObject playBtns;

    public Transform buttonCheckPos;
    public Transform buttonEndPos;

    [Header("Item Data")]
    public Unlockable c_Unlockable;
    /// <summary>
    /// Last item whose images were pushed to BuyButton; checkItemData compares against it to skip
    /// updateImages when the focus is unchanged.
    /// </summary>
    Unlockable oldUnlockable;
    public TextMeshProUGUI itemNameText;
    public TextMeshProUGUI itemDescText;
    public GameObject itemPriceObj;
    public TextMeshProUGUI itemPriceText;
    public GameObject iapPriceObj;
    public TextMeshProUGUI iapPriceText;

    [Header("Gold Items List")]
    public GameObject itemContainer;
    public GameObject goldSetContainer;
    public GameObject fullGoldSetItem;
    public GameObject goldHatItem;
    public GameObject goldRobeItem;
    public GameObject goldShirtItem;
    public GameObject goldStaffItem;

    [Header("Scroll Snap")]
    public HorizontalScrollSnap horizontalScrollSnap;

    [Header("GUI Elements")]
    public Image blackFade;

    [Header("Items Container")]
    public Transform itemsContainer;

    [Header("Character Selection Arrows")]
    public GameObject arrowCharSelLeft;
    public GameObject arrowCharSelRight;

    [Space(20)]
    public bool isDraggin;
    public bool isBloquedTime;
    public bool isMenuOpen;

    /// <summary>
    /// Carousel index to jump to after opening. Zero means no jump, so index 0 can never be
    /// targeted this way.
    /// </summary>
    int moveToItemNum;
    public bool canSwipe = true;

    void Awake()
    {
        Ins = this;
    }

    void Start()
    {
        // Swipes that arrive while the menu is closed are dropped by detectSwipe.
        SwipeManager.OnSwipeDetected += detectSwipe;
    }

    void Update()
    {
        // Does nothing while the menu is closed. While it is open, the buy button is disabled
        // during a drag or a page change (checkItemData enables it again) and the dimming of items
        // is reapplied every frame.
        if (!isMenuOpen)
        {
            return;
        }

        if (isDraggin || isBloquedTime)
        {
            BuyButton.Ins.setInteractable(false);
        }

        setTransparent();
    }

    /// <summary>
    /// A left swipe moves forward and a right swipe moves back. Both invoke the scroll snap's own
    /// next and previous button handlers, so the same paging logic runs; any other direction does
    /// nothing.
    /// </summary>
    public void detectSwipe(Swipe _dir, Vector2 swipeVelocity)
    {
        if (!isMenuOpen)
        {
            return;
        }

        if (_dir == Swipe.Left)
        {
            horizontalScrollSnap.NextButton.GetComponent<Button>().onClick.Invoke();
        }
        else if(_dir == Swipe.Right)
        {
            horizontalScrollSnap.PrevButton.GetComponent<Button>().onClick.Invoke();
        }
    }

    public void toggleCharSelArrows(bool _visible)
    {
        arrowCharSelLeft.SetActive(_visible);
        arrowCharSelRight.SetActive(_visible);
    }

    public void callMenuFromGame()
    {
        // Fades to black first. On completion the result screen is hidden and the main menu is
        // shown under the shop before showMenu fades back in.
        blackFade.DOFade(1f, .2f).OnComplete(endFadeFromGame);
    }

    public void endFadeFromGame()
    {
        ResultScreen.Ins.resultMenu.SetActive(false);
        MainMenuManager.Ins.showMainMenu();
        showMenu();
    }

    public void callMenu()
    {
        // The menu is marked open and UI events are blocked at once, so no other click lands
        // during the 0.2 s fade; showMenu runs when the fade completes.
        isMenuOpen = true;
        UIManager.Ins.blockEventSystem();
        blackFade.DOFade(1f, .2f).OnComplete(showMenu);
        Analytics_M.Ins.reportUnlockablesSelect();
    }

    /// <summary>
    /// Same as callMenu, but also stores a carousel index for showMenu to scroll to.
    /// </summary>
    public void callMenu(int _item)
    {
        isMenuOpen = true;
        moveToItemNum = _item;
        UIManager.Ins.blockEventSystem();
        blackFade.DOFade(1f, .2f).OnComplete(showMenu);
        Analytics_M.Ins.reportUnlockablesSelect();
    }

    public void showMenu()
    {
        toggleCharSelArrows(false);
        blackFade.DOFade(0f, .2f);
        SoundFX.Ins.PlayGuiSnd();
        playBtns.SetActive(false);

        // The gold items are always returned to their holder first, so reopening never adds them
        // twice. The scroll snap is rebuilt on either path, by addGoldSetItems or by setUpItems.
        removeGoldSetItems();
        UnlockableSetImages.Ins.setUpSetsImages();

        if (ownsFullSilver())
        {
            addGoldSetItems();
        }
        else
        {
            horizontalScrollSnap.setUpItems();
        }

        unlockablesMenu.SetActive(true);

        isMenuOpen = true;


        if (moveToItemNum != 0)
        {
            // Invoked by name after 0.3 s, when the 0.2 s fade-in has finished; renaming
            // moveToItem breaks this call.
            Invoke("moveToItem", 0.3f);
        }
    }

    public void moveToItem()
    {
        horizontalScrollSnap.NextScreenCommand(moveToItemNum);
        // Reset so that a later plain open does not jump.
        moveToItemNum = 0;
    }

    public void hideMenu()
    {
        toggleCharSelArrows(true);
        SoundFX.Ins.PlayGuiSnd();
        playBtns.SetActive(true);
        unlockablesMenu.SetActive(false);
        isMenuOpen = false;

        // Per-hero flag. The gold set notice shows once per hero, the first time the menu closes
        // with the silver set owned, and the flag is then saved as 1.
        string key = Game.getHeroId() + DataManager.GOLD_SET_NOTIFICATED;

        if (DataManager.Ins.getIntValue(key) == 0 && ownsFullSilver())
        {
            GoldSetNotif.Ins.showMenu();
            DataManager.Ins.saveIntValue(key, 1);
        }
    }
    
    /// <summary>
    /// Acts on c_Unlockable as last set by checkItemData. Flags are checked in the order part,
    /// character, staff, paid offer, so an item with several flags takes the first matching branch.
    /// A gold purchase needs stored gold of at least the price: with 150 gold, an item priced 150
    /// is bought, while one priced 151 opens the IAP menu instead.
    /// </summary>
    public void onUnlockClick()
    {
        SoundFX.Ins.PlayGuiSnd();

        if (c_Unlockable.isPartSet)                                                                           // SET DE PIEZAS                                                                       // BUY
        {
            if (!haveSetPart())
            {
                if (DataManager.Ins.getIntValue(DataManager.Ins.goldKey) >= c_Unlockable.itemPrice)
                {
                    buyPart();
                    SoundFX.Ins.Play(SoundFX.Ins.unlockSnd);
                }
                else
                {
                    IAP_M.Ins.openMenu();
                }
            }
            else                                        // EQUIP / DESEQUIP
            {
                SoundFX.Ins.Play(SoundFX.Ins.guiSnd);

                if (isSetPartEquiped())
                {
                    unequipPart();
                }
                else
                {
                    equipPart();
                }
            }
        }
        else if (c_Unlockable.isMage)                                                                                   // MAGE                                           // BUY
        {
            if (DataManager.Ins.getIntValue(DataManager.Ins.goldKey) >= c_Unlockable.itemPrice)
            {
                // Pays, refreshes the gold label and saves the unlock, then tells character
                // selection and achievements. showMenu then rebuilds the carousel.
                DataManager.Ins.saveGold(-c_Unlockable.itemPrice);
                MainMenuManager.Ins.setGoldLabel();
                DataManager.Ins.unlockHeroe(c_Unlockable.dataKey);
                CharacterSelection.Ins.onUnlockMage(c_Unlockable.mageId);
                GooglePlay.Ins.unlockMageUnlockAchievement(c_Unlockable.mageId);
                SoundFX.Ins.Play(SoundFX.Ins.unlockSnd);
                showMenu();
            }
            else
            {
                IAP_M.Ins.openMenu();
            }
        }
        else if (c_Unlockable.isStaff)                                                   // STAFF                                 // BUY
        {
            if (!haveStaff())
            {
            if (DataManager.Ins.getIntValue(DataManager.Ins.goldKey) >= c_Unlockable.itemPrice)
            {
                buyStaff();
                SoundFX.Ins.Play(SoundFX.Ins.unlockSnd);
            }
            else
            {
                IAP_M.Ins.openMenu();
            }
            }
            else                           // EQUIP / UNEQUIP
            {
                SoundFX.Ins.Play(SoundFX.Ins.guiSnd);

                if (isStaffEquiped())
                {
                    unequipStaff();
                }
                else
                {
                    equipStaff();
                }
            }
        }
        else if(c_Unlockable.isIap)
        {
            // Paid offers skip the gold check and go straight to IAP_M with the item's iapId.
            IAP_M.Ins.BuyIAP(c_Unlockable.iapId);
        }

        // Runs after every branch so the button art matches the new state.
        BuyButton.Ins.updateImages();
    }

    public void nextUnlock()
    {
        SoundFX.Ins.PlayGuiSnd();
    }

    public void prevUnlock()
    {
        SoundFX.Ins.PlayGuiSnd();
    }

    /// <summary>
    /// Takes the carousel hit under the focus point; a hit with no collider converts to false and
    /// is ignored. The hit object must carry an Unlockable, because its flags are read without a
    /// null check.
    /// </summary>
    public void checkItemData(RaycastHit2D _itemInfo)   // condiciones para pasarle los datos correctos al boton de compra
    {
        if (!_itemInfo)
            return;

        c_Unlockable = _itemInfo.transform.gameObject.GetComponent<Unlockable>();

        // Characters are handled before the tag check and return early. The button keeps its
        // locked look and is disabled once dataKey reads 1.
        if (c_Unlockable.isMage)                                                            // PERSONAJE NO DESBLOQUEADO SELECCIONADO
        {
            setItemData(c_Unlockable.ItemName, c_Unlockable.itemPrice.ToString());

            itemDescText.SetText(c_Unlockable.ItemDesc);

            BuyButton.Ins.setLocked();

            if (DataManager.Ins.getIntValue(c_Unlockable.dataKey) == 1)
            {
                BuyButton.Ins.setInteractable(false);
            }
            else
            {
                BuyButton.Ins.setInteractable(true);
            }
            oldUnlockable = c_Unlockable;
            BuyButton.Ins.updateImages();
            return;
        }

        // Other entries need the UnlockeableButton tag. An untagged hit still changes c_Unlockable
        // but leaves the panel untouched.
        if (_itemInfo.transform.gameObject.tag != "UnlockeableButton")
        {
            return;
        }

        itemDescText.SetText(c_Unlockable.ItemDesc);

        if (c_Unlockable.dataKey != string.Empty)
        {
            if (DataManager.Ins.getIntValue(c_Unlockable.dataKey) == 1)
            {
                BuyButton.Ins.setInteractable(false);
            }
        }
        else
        {
            BuyButton.Ins.setInteractable(true);
        }

        // Paid offers show the store's localized price and are disabled once their product id
        // reads 1 in DataManager.
        if (c_Unlockable.isIap) // PRODUCTO DE IAP
        {
            setIapData(c_Unlockable.ItemName, c_Unlockable.iapPriceString, c_Unlockable.iapId);

            BuyButton.Ins.setLocked();

            if (DataManager.Ins.getIntValue(IAP_M.Ins.getIdByNum(c_Unlockable.iapId)) == 1)
            {
                BuyButton.Ins.setInteractable(false);
            }
            else
            {

                BuyButton.Ins.setInteractable(true);

            }
        }
        else                                                                                                // PIEZA DE SET GOLD  o  STAFF
        {                                                                                                            

            // Parts and staffs set the button to locked, equip or unequip, and then show the gold
            // price.
            if (c_Unlockable.isPartSet)                                                                     // PIEZA DE SET GOLD (CAMISA, SHOMBRERO, ROPA, BASTON)
            {
                checkPartStatus();                                                                          // SI LA TIENE O NO
            }
            else if (c_Unlockable.isStaff)                                                                  // ES UN BASTON 
            {
                checkStaffStatus();
            }

            setItemData(c_Unlockable.ItemName, c_Unlockable.itemPrice.ToString());                          // PONERLE A BUYBUTTON LOS VALORES CORRECTOS   
            
        }

        // Button images refresh only when the focused item changes, so repeated calls for the same
        // item do not redo them.
        if (oldUnlockable != c_Unlockable)
        {
            oldUnlockable = c_Unlockable;
            BuyButton.Ins.updateImages();
        }
    }

    public void setItemData(string _name, string _price)
    {
        itemNameText.SetText(_name);
        iapPriceObj.SetActive(false);
        itemPriceObj.SetActive(true);
        itemPriceText.SetText(_price);
    }

    /// <summary>
    /// _price is not displayed; the text comes from IAP_M's localized price for the product id
    /// mapped from _iapId.
    /// </summary>
    public void setIapData(string _name, string _price, int _iapId)
    {
        itemNameText.SetText(_name);
        iapPriceObj.SetActive(true);
        itemPriceObj.SetActive(false);
        iapPriceText.SetText(IAP_M.Ins.getLocalizedPrice(IAP_M.Ins.getIdByNum(_iapId)));
    }

    /// <summary>
    /// Three states: not owned shows locked, owned and equipped shows unequip, and owned but not
    /// equipped shows equip.
    /// </summary>
    public void checkPartStatus()
    {
        if(haveSetPart())
        {
            if(isSetPartEquiped())
            {
                BuyButton.Ins.setToUnequip();
            }
            else
            {
                BuyButton.Ins.setToEquip();
            }
        }
        else
        {
            BuyButton.Ins.setLocked();
        }
    }

    public bool haveSetPart()
    {
        // The part id comes from Game.getSetPartId, called with the enum number (1 to 8).
        return DataManager.Ins.havePart(Game.getSetPartId((int)c_Unlockable.partSetId));
    }

    /// <summary>
    /// A piece is equipped when the string saved for this hero's slot of its type equals
    /// partSetVal. Each type slot holds one value, so equipping another piece of the same type
    /// replaces it.
    /// </summary>
    public bool isSetPartEquiped()
    {
        string _curPart = DataManager.Ins.getString( Game.getHeroId() + Game.getSetElementId( (int)c_Unlockable.partSetType ) );

        if (_curPart == c_Unlockable.partSetVal)
            return true;

        return false;
    }

    /// <summary>
    /// Unlocks, pays, then equips at once, so a purchase always ends with the piece worn.
    /// Achievements are checked last, after ownership is saved.
    /// </summary>
    public void buyPart()
    {
        DataManager.Ins.unlockPart(Game.getHeroId() + Game.getSetPartId((int)c_Unlockable.partSetId));
        DataManager.Ins.saveGold(-c_Unlockable.itemPrice);
        MainMenuManager.Ins.setGoldLabel();

        BuyButton.Ins.setToUnequip();

        equipPart();

        checkSetAchievement();
    }

    /// <summary>
    /// Both achievements can be reported in one call, and the check runs on every part purchase or
    /// grant.
    /// </summary>
    public void checkSetAchievement()
    {
        if(ownsFullSilver())
        {
            GooglePlay.Ins.unlockAchievement(AchievementManager.KEY_FULL_SILVER);
        }

        if(ownsFullGold())
        {
            GooglePlay.Ins.unlockAchievement(AchievementManager.KEY_FULL_GOLD);
        }
    }

    /// <summary>
    /// Grants a part without charging gold and saves _val into the slot chosen by passing _id to
    /// Game.getSetElementId. It then refreshes the hero's set, particles and achievements.
    /// </summary>
    public void unlockSetPart(int _id, string _val)
    {
        DataManager.Ins.unlockPart(Game.getHeroId() + Game.getSetPartId(_id));
        DataManager.Ins.saveStringValue(Game.getHeroId() + Game.getSetElementId(_id), _val);
        LevelManager.Ins.CurrentHero.mSetAdmin.checkSet();
        LevelManager.Ins.checkSetForParticles();
        checkSetAchievement();
    }

    /// <summary>
    /// Same grant, but for the given hero id instead of the current one; the refresh still targets
    /// LevelManager's current hero.
    /// </summary>
    public void unlockSetPart(int _id, string _val, string _heroId)
    {
        DataManager.Ins.unlockPart(_heroId + Game.getSetPartId(_id));
        DataManager.Ins.saveStringValue(_heroId + Game.getSetElementId(_id), _val);
        LevelManager.Ins.CurrentHero.mSetAdmin.checkSet();
        LevelManager.Ins.checkSetForParticles();
        checkSetAchievement();
    }

    /// <summary>
    /// Writes partSetVal into this hero's slot for the part's type. The current hero then
    /// re-evaluates its set and particles before the button is updated.
    /// </summary>
    public void equipPart()
    {
        DataManager.Ins.saveStringValue( Game.getHeroId() + Game.getSetElementId( (int)c_Unlockable.partSetType ) , c_Unlockable.partSetVal );
        LevelManager.Ins.CurrentHero.mSetAdmin.checkSet();
        LevelManager.Ins.checkSetForParticles();
        BuyButton.Ins.setToUnequip();
        BuyButton.Ins.updateImages();
    }

    public void unequipPart()
    {
        // Writing "000" empties the slot, so isSetPartEquiped returns false for every piece whose
        // partSetVal is not "000".
        DataManager.Ins.saveStringValue(Game.getHeroId() + Game.getSetElementId((int)c_Unlockable.partSetType), "000");
        LevelManager.Ins.CurrentHero.mSetAdmin.checkSet();
        LevelManager.Ins.checkSetForParticles();
        BuyButton.Ins.setToEquip();
        BuyButton.Ins.updateImages();
    }

    /// <summary>
    /// Dims every carousel entry except the focused one. Every child of itemsContainer needs an
    /// UnlockableConnector; otherwise GetComponent returns null and the loop throws.
    /// </summary>
    public void setTransparent()
    {
        foreach (Transform child in itemsContainer)
        {
            UnlockableConnector _conn = child.GetComponent<UnlockableConnector>();

            if (_conn.unlockable != c_Unlockable)
            {
                _conn.setTransparent();
            }
            else
            {
                _conn.setNormal();
            }
        }
    }

    /// <summary>
    /// Blocks the buy button for 0.2 s after a change. itemChangeEnd is invoked by name, so
    /// renaming it breaks the unblock. Rapid changes queue several invokes, and the earliest one to
    /// fire clears the flag.
    /// </summary>
    public void itemChange()
    {
        isBloquedTime = true;
        Invoke("itemChangeEnd", 0.2f);
    }

    public void itemChangeEnd()
    {
        isBloquedTime = false;
    }

    public void checkStaffStatus()
    {
        if (haveStaff())
        {
            if (isStaffEquiped())
            {
                BuyButton.Ins.setToUnequip();
            }
            else
            {
                BuyButton.Ins.setToEquip();
            }
        }
        else
        {
            BuyButton.Ins.setLocked();
        }
    }

    public bool haveStaff()
    {
        // Ownership is looked up by the staff name from Game.getStaffString, while the equipped
        // staff is a per-hero string under the "Current Staff" key.
        string _staffName = Game.getStaffString( (int)c_Unlockable.staffSetId );
        return DataManager.Ins.haveStaff(_staffName);
    }

    public bool isStaffEquiped()
    {
        string _curStaff = DataManager.Ins.getString(Game.getHeroId() + Game.KEY_CURRENT_STAFF);

        if (_curStaff == c_Unlockable.staffVal)
            return true;

        return false;
    }

    /// <summary>
    /// Same order as buyPart: unlock under the hero id plus the staff name, pay, then equip.
    /// </summary>
    public void buyStaff()
    {
        string _staffName = Game.getStaffString((int)c_Unlockable.staffSetId);
        _staffName = Game.getHeroId() + _staffName;
        DataManager.Ins.unlockPart(_staffName);
        DataManager.Ins.saveGold(-c_Unlockable.itemPrice);
        MainMenuManager.Ins.setGoldLabel();
        BuyButton.Ins.setToUnequip();
        equipStaff();
    }

    /// <summary>
    /// The equipped staff is stored under the hero id plus "Current Staff"; unlike parts, no
    /// particle check follows.
    /// </summary>
    public void equipStaff()
    {
        DataManager.Ins.saveStringValue( Game.getHeroId() + Game.KEY_CURRENT_STAFF , c_Unlockable.staffVal );
        LevelManager.Ins.CurrentHero.mSetAdmin.checkSet();
        BuyButton.Ins.setToUnequip();
        BuyButton.Ins.updateImages();
    }

    public void unequipStaff()
    {
        DataManager.Ins.saveStringValue( Game.getHeroId() + Game.KEY_CURRENT_STAFF , "000" );
        LevelManager.Ins.CurrentHero.mSetAdmin.checkSet();
        BuyButton.Ins.setToEquip();
        BuyButton.Ins.updateImages();
    }

    /// <summary>
    /// Counts the hat, robe and shirt pieces (ids 1 to 3); the staff (id 4) is not required. All
    /// three must be owned: owning only the hat and shirt gives a count of 2 and returns false.
    /// </summary>
    public bool ownsFullSilver()
    {
        int _count = 0;

        if (DataManager.Ins.havePart(Game.getSetPartId(Game.SET_SILVER_HAT)))
        {
            _count++;
        }

        if (DataManager.Ins.havePart(Game.getSetPartId(Game.SET_SILVER_ROBE)))
        {
            _count++;
        }

        if (DataManager.Ins.havePart(Game.getSetPartId(Game.SET_SILVER_SHIRT)))
        {
            _count++;
        }

        if (_count >= 3)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same test over gold ids 5 to 7.
    /// </summary>
    public bool ownsFullGold()
    {
        int _count = 0;

        if (DataManager.Ins.havePart(Game.getSetPartId(Game.SET_GOLD_HAT)))
        {
            _count++;
        }

        if (DataManager.Ins.havePart(Game.getSetPartId(Game.SET_GOLD_ROBE)))
        {
            _count++;
        }

        if (DataManager.Ins.havePart(Game.getSetPartId(Game.SET_GOLD_SHIRT)))
        {
            _count++;
        }

        if (_count >= 3)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Moves the gold items into the carousel. The full gold set entry goes to index 4, then hat,
    /// shirt and robe are appended in that order. The scroll snap is rebuilt so it sees the new
    /// children.
    /// </summary>
    public void addGoldSetItems()
    {
        fullGoldSetItem.transform.SetParent(itemContainer.transform);
        fullGoldSetItem.transform.SetSiblingIndex(4);                                                         
        fullGoldSetItem.SetActive(true);                                                       

        goldHatItem.transform.SetParent(itemContainer.transform);
        goldHatItem.transform.SetAsLastSibling();

        goldShirtItem.transform.SetParent(itemContainer.transform);
        goldShirtItem.transform.SetAsLastSibling();

        goldRobeItem.transform.SetParent(itemContainer.transform);
        goldRobeItem.transform.SetAsLastSibling();

        goldHatItem.gameObject.SetActive(true);
        goldRobeItem.gameObject.SetActive(true);
        goldShirtItem.gameObject.SetActive(true);

        horizontalScrollSnap.setUpItems();

    }

    /// <summary>
    /// Parks the gold items back under goldSetContainer and hides them, returning the carousel to
    /// its state before addGoldSetItems. Calling it when they are already parked just reparents
    /// them in place.
    /// </summary>
    public void removeGoldSetItems()
    {
        fullGoldSetItem.transform.SetParent(goldSetContainer.transform);
        goldHatItem.transform.SetParent(goldSetContainer.transform);
        goldRobeItem.transform.SetParent(goldSetContainer.transform);
        goldShirtItem.transform.SetParent(goldSetContainer.transform);

        fullGoldSetItem.SetActive(false);
        goldHatItem.gameObject.SetActive(false);
        goldRobeItem.gameObject.SetActive(false);
        goldShirtItem.gameObject.SetActive(false);

        horizontalScrollSnap.setUpItems();
    }
}
