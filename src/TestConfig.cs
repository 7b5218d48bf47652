/*
 * A hidden developer menu, plus inspector flags that other game code reads through the static Ins.
 * Tapping the cheat button four times quickly, while not in a game, opens the menu and refreshes
 * its labels from current state. The menu's buttons switch the stored data mode between cloud and
 * local, grant gold, wipe saved preferences, and toggle the line renderer and data screen flags.
 */
using TMPro;
using UnityEngine;

public class TestConfig : MonoBehaviour
{
    public static TestConfig Ins;
    public int clicksOnCheatButton;

    /// <summary>
    /// The stored mode is 0 for cloud and 1 for local. setDataModeText treats any value other than
    /// 0 as local.
    /// </summary>
    private int cloudMode = 0;
    private int localMode = 1;
    [Header("Cheats Menu")]
    public GameObject cheatsMenu;
    public TextMeshProUGUI dataModeText;
    public TextMeshProUGUI lineRenBttnText;
    public TextMeshProUGUI dataScreenModeText;

    [Header("Cheats for tests, must be all off for real test")]
    [Space(5)]
    public bool readLocalData;

    [Space(5)]
    public bool blockRoundStart;

    [Space(5)]
    public bool oneShootSpell;

    [Space(5)]
    public bool callBossAfterOneEnemy;

    [Space(5)]
    public bool alwaysDefend;

    [Space(5)]
    public bool oneEnemyToSS;

    [Space(5)]
    public bool activateLineRenderer;

    [Space(5)]
    public bool activateDataScreen;

    [Space(5)]
    public bool dontLose;


    string dataScreenkey = "DataScreenMode";

    private void Awake()
    {
        Ins = this;
    }

    public void onCheatButtonClick()
    {
        if (Game.isIngame()) return;
        clicksOnCheatButton++;
        // Each click schedules a reset three seconds later, so the first click's reset bounds the
        // window. For example, taps at 0, 1, 2 and 2.5 seconds open the menu.
        if (clicksOnCheatButton >= 4)
        {
            showCheatsMenu();
        }
        Invoke("resetCounter", 3f);
    }

    public void resetCounter()
    {
        clicksOnCheatButton = 0;
    }

    public void showCheatsMenu()
    {
        cheatsMenu.SetActive(true);
        setDataModeText();
        setDataScreenButton();
        setLineRendererButton();
    }

    public void hideCheatsMenu()
    {
        resetCounter();
        cheatsMenu.SetActive(false);
    }

    public void togleDataMode()
    {
        int previousMode = DataManager.Ins.getIntValue(DataManager.Ins.dataMode);

        // The flag set in either branch is replaced by setDataModeText below, which reads back the
        // mode just saved. Switching from cloud therefore ends with readLocalData true.
        if (previousMode == cloudMode)
        {
            readLocalData = false;
            DataManager.Ins.saveIntValue(DataManager.Ins.dataMode, localMode);
        }
        else
        {
            readLocalData = true;
            DataManager.Ins.saveIntValue(DataManager.Ins.dataMode, cloudMode);
        }

        setDataModeText();
    }

    public void setDataModeText()
    {
        int currentMode = DataManager.Ins.getIntValue(DataManager.Ins.dataMode);

        if (currentMode == cloudMode)
        {
            readLocalData = false;
            dataModeText.SetText("Cloud");
        }
        else
        {
            readLocalData = true;
            dataModeText.SetText("Local");
        }
    }

    public void giveCoins()
    {
        DataManager.Ins.saveGold(1000);
        MainMenuManager.Ins.setGoldLabel();
    }

    public void resetSavedData()
    {
        // Clears every PlayerPrefs key, not only the ones this menu touches.
        PlayerPrefs.DeleteAll();
    }

    public void onActivateLineRenderer_Click()
    {
        activateLineRenderer = !activateLineRenderer;
        setLineRendererButton();
    }

    public void setLineRendererButton()
    {
        if (activateLineRenderer)
        {
            lineRenBttnText.text = "On";
        }
        else
        {
            lineRenBttnText.text = "Off";
        }
    }

    public void onActivateDataScreen_Click()
    {
        activateDataScreen = !activateDataScreen;
        DataScreen.Ins.dataScreenMenu.SetActive(activateDataScreen);
        setDataScreenButton();
    }

    public void setDataScreenButton()
    {
        if (activateDataScreen)
        {
            dataScreenModeText.text = "On";
        }
        else
        {
            dataScreenModeText.text = "Off";
        }
    }
}
