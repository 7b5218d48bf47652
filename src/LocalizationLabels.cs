using TMPro;
using UnityEngine;

public class LocalizationLabels : MonoBehaviour
{
	public static LocalizationLabels Ins;

	public TMP_FontAsset defaultFont;
	public TMP_FontAsset chineseFont;

	void Awake()
	{
		Ins = this;
	}

	// Chinese (simplified and traditional) needs the CJK font on the difficulty label
	public void checkDiffLabel()
	{
		int _iter = DataManager.Ins.getIntValue(DataManager.KEY_LANG_ITER);

		if (_iter == Game.LANG_CHINESE_S || _iter == Game.LANG_CHINESE_T)
		{
			CharacterSelection.Ins.difficultyLabel.font = chineseFont;
		}
		else
		{
			CharacterSelection.Ins.difficultyLabel.font = defaultFont;
		}
	}
}
