/*
 * Each frame, a press of Escape (which Unity also reports for the Android back button) calls the
 * close or resume method of the menu chosen in the menus field. MainMenu has no action. Pause
 * resumes play through PauseManager.continueGame.
 */
using UnityEngine;

public class BackKey : MonoBehaviour
{
	public menusEnum menus;

	public enum menusEnum
	{
		MainMenu,
		AboutMenu,
		SettingsMenu,
		Unlockables,
		Pause,
		Continue,
		WatchAd,
		IapPopup
	}

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			switch(menus)
			{
			case menusEnum.MainMenu:
				break;

			case menusEnum.Unlockables:
				UnlockablesManager.Ins.hideMenu ();
				break;

			case menusEnum.AboutMenu:
				About.Ins.hideAbout ();
				break;

			case menusEnum.SettingsMenu:
				SettingsGame.Ins.hideSettings ();
				break;

			case menusEnum.Pause:
				PauseManager.Ins.continueGame ();
				break;

			case menusEnum.Continue:
				Continue.Ins.close();
				break;

			case menusEnum.WatchAd:
				WatchAdForCoins.Ins.hideChestMenu ();
				break;

			case menusEnum.IapPopup:
				IAP_M.Ins.closeMenu ();
				break;
			}
		}
	}

}
