/*
 * Shows and hides a notification panel; tapping its mark closes the panel and opens the
 * unlockables menu through UnlockablesManager.
 */
using UnityEngine;
using TMPro;


public class GoldSetNotif : MonoBehaviour {

	public	static GoldSetNotif Ins;

	public GameObject goldSetNotifMenu;

	void Awake () {
		Ins = this;
	}

	public void onMarkClick(){
		hideMenu();
		UnlockablesManager.Ins.callMenu();
	}

	public void showMenu(){
		goldSetNotifMenu.SetActive(true);
	}

	public void hideMenu(){
		goldSetNotifMenu.SetActive(false);
	}

}
