/*
 * Runs the hero selection screen. iter indexes charList, backgroundList and statsList together,
 * and Game.c_Hero is kept one higher than iter. Moving to another hero (next, previous or after an
 * unlock) changes iter and then fades a black sprite in. When that fade completes,
 * backgroundFadeOut hides everything, activates the new hero as LevelManager's CurrentHero,
 * refreshes stats, particles, lock state and the difficulty label, and fades back out. The next
 * and previous buttons stay disabled between the two fades, so a second press can't change iter
 * mid-transition. If howToPlayLaunched is set, the end of the fade loads the game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class CharacterSelection : MonoBehaviour
{
	public static CharacterSelection Ins;

	public List<GameObject> charList;
	public List<GameObject> backgroundList;
	public List<Sprite> statsList;
	public Image statsImage;
	public List<GameObject> spellAreaList;

	public GameObject unlockBttn;

	[Header("Difficulty Label")]
	public TextMeshProUGUI difficultyLabel;
	public Transform difficultyLabelPos;

	[Header("Background black fade")]
	public SpriteRenderer blackFade;

	[Header("Select Buttons")]
	public Button nextBttn;
	public Button prevBttn;
	public CustomButton playButton;
	public CustomButton storyButton;

	[Header("Label colors")]
	public Color whiteWithColor;
	public Color racoonColor;
	public Color mageColor;

	private int iter;
	private int next = 1;
	private int prev = -1;

	private void Awake()
	{
		Ins = this;
	}

	private void Start ()
	{
		difficultyLabel.gameObject.transform.position = difficultyLabelPos.position;
		hideAllElements ();
		activateListElements ();
	}

	public int getIterVal()
	{
		return iter;
	}

	public void setIterVal(int _val)
	{
		iter = _val;
	}

	public void nextChar()
	{
		SoundFX.Ins.PlayGuiSnd ();
		changeIter (next);
		backgroundFadeIn ();
	}

	public void prevChar()
	{
		SoundFX.Ins.PlayGuiSnd ();
		changeIter (prev);
		backgroundFadeIn ();
	}

	public void activateListElements()
	{
		charList [iter].SetActive (true);
		LevelManager.Ins.CurrentHero = charList [iter].GetComponent<Hero> ();

		SetManager.Ins.attachToHero ();
		LevelManager.Ins.CurrentHero.mSetAdmin.checkSet ();
		LevelManager.Ins.CurrentHero.setIdle ();

		backgroundList [iter].SetActive (true);

		statsImage.overrideSprite = statsList [iter];

		LevelManager.Ins.checkSetForParticles ();

		if (MainMenuManager.mainEntranceDone) {
			SpellBaseJump.Ins.setBannerType ();
		}

		checkLockState ();

		setDifficultyLabel ();
	}

	public void setDifficultyLabel()
	{
		string str = string.Empty;
		Color _c = whiteWithColor;
		// Heroes 2, 3 and 4 get the hard, insane and easy words with their colors. Hero 1, or any
		// other value, gets an empty label with the default color.
		switch (Game.c_Hero) 
		{
		case Game.H_MAGE:
			str = LocalizationManager.Ins.GetLocalizedValue(LocKeys.DIFFICULTY_HARD_WORD);
			_c = mageColor;
			break;
		case Game.H_RACOON:
			str = LocalizationManager.Ins.GetLocalizedValue(LocKeys.DIFFICULTY_INSANE_WORD);
			_c = racoonColor;
			break;
		case Game.H_WHITE_WITCH:
			str = LocalizationManager.Ins.GetLocalizedValue(LocKeys.DIFFICULTY_EASY_WORD);
			_c = whiteWithColor;
			break;
		}

		difficultyLabel.SetText (str);

		int _iter = DataManager.Ins.getIntValue (DataManager.KEY_LANG_ITER);

		LocalizationLabels.Ins.checkDiffLabel ();

		// For the Chinese languages the outline color is left as it was.
		if(_iter == Game.LANG_CHINESE_S || _iter == Game.LANG_CHINESE_T){
			return;
		}

		difficultyLabel.outlineColor = _c;

	}

	public void changeIter(int _dir)
	{
		// Wraps both ways: with 4 heroes, next from iter 3 gives 0 and previous from 0 gives 3,
		// setting c_Hero to 1 and 4.
		if(_dir > 0){
			iter++;
			if (iter >= charList.Count)
			{
				iter = 0;
			}
		}else{
			iter--;
			if(iter < 0){
				iter = charList.Count - 1;
			}
		}

		Game.c_Hero = iter + 1;
	}

	public void onUnlockMage(int _iter)
	{
		iter = _iter;

		Game.c_Hero = iter + 1;

		backgroundFadeIn ();
	}

	public void hideAllElements()
	{
		for (int i = 0; i < charList.Count; i++)
		{
			charList [i].SetActive (false);
			backgroundList [i].SetActive (false);
		}
	}

	public void backgroundFadeIn()
	{
		GameComplete_M.Ins.hideStar ();
		nextBttn.interactable = false;
		prevBttn.interactable = false;
		blackFade.DOFade (1.0f, 0.2f).OnComplete (() => backgroundFadeOut()).SetEase (Ease.Linear);
	}

	public void backgroundFadeOut()
	{
		GameComplete_M.Ins.setStar ();
		nextBttn.interactable = true;
		prevBttn.interactable = true;
		hideAllElements ();
		activateListElements ();
		blackFade.DOFade (0.0f, 0.2f).OnComplete (() => fadeEnd()).SetEase (Ease.Linear);
	}

	public void fadeEnd()
	{
		if (About.Ins.howToPlayLaunched == true) {
			MainMenuManager.Ins.loadGame ();
			About.Ins.howToPlayLaunched = false;
		}
	}

	public void checkLockState()
	{
		// Hero 1 is always playable. Others depend on DataManager.haveHeroe; a locked hero plays
		// its "<heroId>_Locked" state, disables play and story, and shows the unlock button.
		if (Game.c_Hero == Game.H_WITCH) {
			playButton.setInteractable (true);
			storyButton.setInteractable (true);
			unlockBttn.SetActive (false);
			return;
		}

		if (DataManager.Ins.haveHeroe ()) {
			LevelManager.Ins.CurrentHero.mAnimator.Play ("Idle");
			playButton.setInteractable (true);
			storyButton.setInteractable (true);
			unlockBttn.SetActive(false);
		} else {
			LevelManager.Ins.CurrentHero.mAnimator.Play (Game.getHeroId() + "_Locked");
			playButton.setInteractable (false);
			storyButton.setInteractable (false);
			unlockBttn.SetActive (true);
		}
	}

	public void unlockCharacter()
	{
		// Maps hero 2 to unlockable 4, hero 3 to 6 and hero 4 to 5; any other hero opens the menu
		// with id 0.
		int id = 0;
		switch (Game.c_Hero) {
		case Game.H_MAGE: id = 4;
			break;
		case Game.H_RACOON: id = 6;
			break;
		case Game.H_WHITE_WITCH: id = 5;
			break;
		}
		UnlockablesManager.Ins.callMenu (id);
	}
}
