/*
 * One background object per level (backgroundList, level 1 first), each holding its decorations.
 * nextLevel moves the game on after a boss: out of play (and soul strike) to the game complete screen
 * past the last level, else to the next level's base, pool and upgrades menu. levelFadeOut fades
 * through black to the current level's background and then calls the next enemy (a new base label
 * after a level change, the first enemy after a base jump).
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BackgroundMngr : MonoBehaviour
{
	public static BackgroundMngr Ins;

	[Header("Backgrounds")]
	public List<GameObject> backgroundList;

	public float fadeTime = 0.3f;

	void Awake ()
	{
		Ins = this;
	}

	void Start ()
	{
		hideAllElements ();
		activateBackground ();
	}

	public void nextLevel ()
	{
		if (Game.c_Level > Game.MAX_LEVEL) {
			Game.state = Game.S_MENUS;
			LevelManager.Ins.cancelSS ();
			GameComplete_M.Ins.showGameCompleteImage ();
			return;
		}

		Game.c_Level++;
		SpellBaseJump.Ins.increaseCounter (Game.c_Level);
		LevelManager.Ins.enemyCount = 0;
		BaseManager.Ins.baseChanged = true;
		LevelManager.Ins.setUpSpellData ();
		EnemyPool.Ins.setPoolByLevel ();
		UpgradesMngr.Ins.showUpgradesMenu ();
	}

	// The main menu's black panel covers the change of background.
	public void levelFadeOut ()
	{
		MainMenuManager.Ins.fadePanel.gameObject.SetActive (true);
		MainMenuManager.Ins.fadePanel.DOFade (1, fadeTime).OnComplete (showLevel);
	}

	public void showLevel ()
	{
		hideAllElements ();
		activateBackground ();
		MainMenuManager.Ins.fadePanel.DOFade (0, fadeTime).OnComplete (LevelManager.Ins.callNextEnemy);
	}

	public void hideAllElements ()
	{
		for (int i = 0; i < backgroundList.Count; i++)
			backgroundList[i].SetActive (false);
	}

	public void activateBackground ()
	{
		backgroundList[Game.c_Level - 1].SetActive (true);
	}
}
