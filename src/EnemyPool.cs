/*
 * Singleton that picks which enemy appears next. setPoolByBase or setPoolByLevel points enList at
 * one of five pools; values 0 and 1 both select the base-4 pool. getEnemy then draws a random
 * member, steps past a repeat of the last pick and leaves only that enemy active. Stats come from
 * a table passed to setEnemiesData. The table is kept so that setPoolByLevel can reapply it to the
 * newly chosen pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyPool : MonoBehaviour
{
	public static EnemyPool Ins;

	public Character orc;
	public Character mino;

	public List<Character> enPool_Base4;
	public List<Character> enPool_Base5;
	public List<Character> enPool_Base6;
	public List<Character> enPool_Base7;
	public List<Character> enPool_Base8;

	public List<Character> enList;

	private int pos;
	private bool returnOrc = true;

	public List<List<int>> enemyDataList;

	private void Awake ()
	{
		Ins = this;
	}

	public Character getEnemy ()
	{
		pos = Random.Range (0, enList.Count);

		// Example: with 3 enemies, a last pick of 2 and a roll of 2, pos becomes 3 and wraps to 0
		// below. enemyPosUsed keeps the wrapped 0.
		checkRepeatedEnemy ();

		if (pos >= enList.Count) {
			pos = 0;
		}

		if (pos < 0) {
			pos = (enList.Count - 1);
		}

		for (int i = 0; i < enList.Count; i++) {
			enList [i].gameObject.SetActive (false);
		}

		enList [pos].gameObject.SetActive (true);

		return enList [pos];
	}

	private void Start ()
	{
	}

	private int enemyPosUsed;

	public void checkRepeatedEnemy ()
	{
		if (enemyPosUsed == pos) {
			pos++;
		}

		enemyPosUsed = pos % enList.Count;
	}

	public void setPoolByBase ()
	{
		pos = 0;

		switch (Game.c_Base) {
		case 0:
		case Game.BASE_4:
			enList = enPool_Base4;
			break;
		case Game.BASE_5:
			enList = enPool_Base5;
			break;
		case Game.BASE_6:
			enList = enPool_Base6;
			break;
		case Game.BASE_7:
			enList = enPool_Base7;
			break;
		case Game.BASE_8:
			enList = enPool_Base8;
			break;
		}
	}

	public void setPoolByLevel ()
	{
		pos = 0;

		switch (Game.c_Level) {
		case 0:
		case Game.LEVEL_BASE_4:
			enList = enPool_Base4;
			break;
		case Game.LEVEL_BASE_5:
			enList = enPool_Base5;
			break;
		case Game.LEVEL_BASE_6:
			enList = enPool_Base6;
			break;
		case Game.LEVEL_BASE_7:
			enList = enPool_Base7;
			break;
		case Game.LEVEL_BASE_8:
			enList = enPool_Base8;
			break;
		}

		if (enemyDataList != null) {
			setEnemiesData (enemyDataList);
		}
	}

	public void setEnemiesData (List<List<int>> _enemyDataList)
	{
		enemyDataList = _enemyDataList;

		for (var i = 0; i < enList.Count; i++) {
			// dataId is 1-based: an enemy with dataId 2 reads row 1, and a dataId of 0 or less is
			// clamped to row 0. Each row needs at least three values.
			int _row = enList [i].dataId - 1;
			if(_row < 0){
				_row = 0;
			}
			enList [i].setData (_enemyDataList[_row][0], _enemyDataList[_row][1], _enemyDataList[_row][2]);
		}
	}
}
