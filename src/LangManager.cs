/*
 * Chooses the UI language and keeps the flag button in step with it. On the first launch it maps
 * the device language to a language index and saves both the index and a "set" flag. Later
 * launches load the saved index instead. Each click advances the index, wrapping around, saves it,
 * and reapplies the flag icon and the localized text.
 */
using System.Collections.Generic;
using UnityEngine;

public class LangManager : MonoBehaviour
{
    public static LangManager Ins;

    public CustomButton langButton;

    public List<Sprite> flagNormalList;
    public List<Sprite> flagPressedList;
    /// <summary>
    /// Used both as a position in the flag lists and as a Game.LANG_* value, so the list order must
    /// match those constants.
    /// </summary>
    private int iter;

    // Start is called before the first frame update
    void Start()
    {
        int firstTimeSetted = DataManager.Ins.getIntValue(DataManager.KEY_LANG_SETTED);
        if(firstTimeSetted == 0)
        {
            DataManager.Ins.saveIntValue(DataManager.KEY_LANG_SETTED, 1);
            // For device languages not listed here, iter keeps its default of 0, which is still
            // saved.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.English:
                    iter = Game.LANG_ENGLISH;
                    break;
                case SystemLanguage.Spanish:
                    iter = Game.LANG_SPANISH;
                    break;
                case SystemLanguage.Portuguese:
                    iter = Game.LANG_PORTUGUES;
                    break;
                case SystemLanguage.French:
                    iter = Game.LANG_FRANCAIS;
                    break;
                case SystemLanguage.German:
                    iter = Game.LANG_DEUTSCH;
                    break;
                case SystemLanguage.ChineseSimplified:
                    iter = Game.LANG_CHINESE_S;
                    break;
                case SystemLanguage.ChineseTraditional:
                    iter = Game.LANG_CHINESE_T;
                    break;
            }
            DataManager.Ins.saveIntValue(DataManager.KEY_LANG_ITER, iter);
        }
        else
        {
            iter = DataManager.Ins.getIntValue(DataManager.KEY_LANG_ITER);
        }
        changeFlag();
        changeLang();
    }

    private void Awake()
    {
        Ins = this;
    }

    public void onLangClick()
    {
        SoundFX.Ins.PlayGuiSnd();
        iter++;
        // Wraps on the flag list length, so adding a language needs entries in both flag lists and
        // a case in changeLang.
        if(iter >= flagNormalList.Count)
        {
            iter = 0;
        }
        DataManager.Ins.saveIntValue(DataManager.KEY_LANG_ITER, iter);
        changeFlag();
        changeLang();
    }

    public void changeFlag()
    {
        // Both lists are indexed by iter, so the pressed list must be at least as long as the
        // normal list.
        langButton.changeIcon(flagNormalList[iter], flagPressedList[iter]);
        langButton.updateImages();
    }

    public void changeLang()
    {
        // An index that matches no case loads no text, leaving the current strings as they are.
        switch (iter)
        {
            case Game.LANG_ENGLISH: LocalizationManager.Ins.LoadLocalizedText(LocKeys.SC_LOC_EN);
                break;
            case Game.LANG_SPANISH: LocalizationManager.Ins.LoadLocalizedText(LocKeys.SC_LOC_ES);
                break;
            case Game.LANG_PORTUGUES: LocalizationManager.Ins.LoadLocalizedText(LocKeys.SC_LOC_PO);
                break;
            case Game.LANG_FRANCAIS: LocalizationManager.Ins.LoadLocalizedText(LocKeys.SC_LOC_FR);
                break;
            case Game.LANG_DEUTSCH: LocalizationManager.Ins.LoadLocalizedText(LocKeys.SC_LOC_DE);
                break;
            case Game.LANG_CHINESE_S: LocalizationManager.Ins.LoadLocalizedText(LocKeys.SC_LOC_CS);
                break;
            case Game.LANG_CHINESE_T: LocalizationManager.Ins.LoadLocalizedText(LocKeys.SC_LOC_CT);
                break;

        }
    }
}
