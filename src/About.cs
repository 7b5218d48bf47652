/*
 * Singleton that shows or hides the about menu with a click sound, opens a Google Play developer
 * page, and holds the howToPlayLaunched flag that CharacterSelection reads.
 */
using UnityEngine;

public class About : MonoBehaviour
{
	public static About Ins;

	public GameObject aboutMenu;

	public bool howToPlayLaunched;

	private void Awake()
	{
		Ins = this;
	}

	public void showAbout()
	{
		SoundFX.Ins.PlayGuiSnd ();
		aboutMenu.SetActive (true);
	}

	public void hideAbout()
	{
		SoundFX.Ins.PlayGuiSnd ();
		aboutMenu.SetActive (false);
	}

	public void openMoreGames()
	{
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}
}
