/*
 * Singleton behind the result-screen chest. A click is ignored once WatchAdForCoins has given its
 * reward; otherwise it goes to ResultScreen and plays the open sound. openComplete shows the coin
 * menu, and reset and dismiss replay Animator states.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestButton : MonoBehaviour
{
	public static ChestButton Ins;

	public GameObject chestShine;

	private void Awake()
	{
		Ins = this;
	}

	public void onChestClick()
	{
		if (WatchAdForCoins.Ins.rewardGiven) {
			return;
		}
		ResultScreen.Ins.onChestClick ();
		SoundFX.Ins.Play (SoundFX.Ins.chestOpenSnd);
	}

	public void openComplete()
	{
		WatchAdForCoins.Ins.showChestMenu ();
	}

	public void resetChest()
	{
		hideShine ();
		GetComponent<Animator>().Play("ChestEntrance");
	}

	public void dismissChest()
	{
		GetComponent<Animator>().Play("Exit");
	}

	public void showShine()
	{
		chestShine.SetActive (true);
	}

	public void hideShine()
	{
		chestShine.SetActive (false);
	}


}
