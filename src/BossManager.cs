/*
 * Calls the level's boss once the danger label is done: one boss Character per level (bossList,
 * level 1 first), its stats from its row of the Enemies table (dataId, 1-based, as for the pool).
 * The boss becomes LevelManager's currentEnemy and walks in as a pooled enemy does, and the danger
 * label's counter starts again for the next level's boss; isBossActive
 * stays set until LevelManager moves on to the next level or resets.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossManager : MonoBehaviour
{
	public static BossManager Ins;

	public bool isBossActive;

	[Header("Bosses")]
	public List<Character> bossList;

	void Awake ()
	{
		Ins = this;
	}

	public void callBoss ()
	{
		Character _boss = bossList[Game.c_Level - 1];

		List<int> _row = DataSC.enemyDataList[_boss.dataId - 1];
		_boss.setData (_row[0], _row[1], _row[2]);

		isBossActive = true;
		UxManager.Ins.dangerLabelCounter = 0;
		_boss.gameObject.SetActive (true);

		LevelManager.Ins.currentEnemy = _boss;
		_boss.moveToFight ();
		CardsManager.Ins.cCard.flipCard ();
	}
}
