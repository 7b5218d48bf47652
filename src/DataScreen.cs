/*
 * Fills a set of labels every frame while its menu object is active. The values come from
 * LevelManager and UpgradesMngr, plus the three line counts held in its own public fields. The
 * static Ins is set in Awake to the last instance woken.
 */
using UnityEngine;
using TMPro;

public class DataScreen : MonoBehaviour {

    public static DataScreen Ins;

    public bool isActive;

    public GameObject dataScreenMenu;

    [Header("Spells")]
    public TextMeshProUGUI SpellDataLabel;
    public TextMeshProUGUI SpellTimeLabel;
    public TextMeshProUGUI SpellTimeLabelFinal;
    public TextMeshProUGUI SpellTimeLabelCounter;
    public TextMeshProUGUI SpellTimeLabelUpgrade;
    public TextMeshProUGUI SpellTimeLabelGameComplete;

    public int minLines;
    public int maxLines;
    public int resLines;

    public int spellTime;


    private void Awake() {
        Ins = this;
    }

    private void Update() {
        // Returning early while the menu is hidden keeps the label formatting off frames where
        // nothing is shown.
        if (!dataScreenMenu.activeInHierarchy)
            return;

        //Spells
        SpellDataLabel.SetText("Min: " + minLines + "  |  Max: " + maxLines + "  |  Res: " + resLines);
        SpellTimeLabel.SetText(LevelManager.Ins.spellTime + " milisec");
        // Divides by 1000, so a value of 2340 shows as "2.34 sec"; the counter below keeps one
        // decimal, giving "2.3 sec".
        SpellTimeLabelFinal.SetText((LevelManager.Ins.timeResult / 1000f) + " sec");
        SpellTimeLabelCounter.SetText((LevelManager.Ins.timeToShow / 1000f).ToString("F1") + " sec");
        SpellTimeLabelGameComplete.SetText(LevelManager.Ins.decreasePercent + " milisec");
        SpellTimeLabelUpgrade.SetText(UpgradesMngr.Ins.getGesturePasiveValue() + " milisec");

    }

}
