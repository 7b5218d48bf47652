using System.Collections.Generic;
using UnityEngine;

public class LangManager : MonoBehaviour
{
    public static LangManager Ins;

    public CustomButton langButton;

    public List<Sprite> flagNormalList;
    public List<Sprite> flagPressedList;
    private int iter;

    // Start is called before the first frame update
    void Start()
    {
        int firstTimeSetted = DataManager.Ins.getIntValue(DataManager.KEY_LANG_SETTED);
        if(firstTimeSetted == 0)
        {
            DataManager.Ins.saveIntValue(DataManager.KEY_LANG_SETTED, 1);
            switch (Application.systemLanguage)
            {
                case SystemLanguage.English:
                    iter = 0;
                    break;
                case SystemLanguage.Spanish:
                    iter = 1;
                    break;
                case SystemLanguage.Portuguese:
                    iter = 2;
                    break;
                case SystemLanguage.French:
                    iter = 3;
                    break;
                case SystemLanguage.German:
                    iter = 4;
                    break;
                case SystemLanguage.ChineseSimplified:
                    iter = 5;
                    break;
                case SystemLanguage.ChineseTraditional:
                    iter = 6;
                    break;
            }
            DataManager.Ins.saveIntValue(DataManager.KEY_LANG_ITER, iter);
        }
        else
        {
            int langIter = DataManager.Ins.getIntValue(DataManager.KEY_LANG_ITER);
            iter = langIter;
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
        langButton.changeIcon(flagNormalList[iter], flagPressedList[iter]);
        langButton.updateImages();
    }

    public void changeLang()
    {
        switch (iter)
        {
            case 0: LocalizationManager.Ins.LoadLocalizedText(LocKeys.SC_LOC_EN);
                break;
            case 1: LocalizationManager.Ins.LoadLocalizedText(LocKeys.SC_LOC_ES);
                break;
            case 2: LocalizationManager.Ins.LoadLocalizedText(LocKeys.SC_LOC_PO);
                break;
            case 3: LocalizationManager.Ins.LoadLocalizedText(LocKeys.SC_LOC_FR);
                break;
            case 4: LocalizationManager.Ins.LoadLocalizedText(LocKeys.SC_LOC_DE);
                break;
            case 5: LocalizationManager.Ins.LoadLocalizedText(LocKeys.SC_LOC_CS);
                break;
            case 6: LocalizationManager.Ins.LoadLocalizedText(LocKeys.SC_LOC_CT);
                break;

        }
    }
}
