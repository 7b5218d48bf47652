/*
 * Opens and closes the settings panel and keeps audio in step with the saved settings.
 * refreshToggles unmutes music and unblocks sounds when their stored value is 0, and mutes or
 * blocks them otherwise. It then redraws every toggle in toggeList, and CustomToggle calls it
 * after each click.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingsGame : MonoBehaviour {

	public static SettingsGame Ins;

    public GameObject restoreBttn;
    public GameObject hapticBttn;
	public GameObject settingsMenu;

	public List<CustomToggle> toggeList;

	void Awake () {
		Ins = this;
	}

	void Start () {
		refreshToggles();
	}

	public void showSettings(){
        
        refreshToggles();

		SoundFX.Ins.PlayGuiSnd();
		settingsMenu.SetActive(true);

        // The restore and haptic buttons are hidden each time the panel opens.
        restoreBttn.SetActive(false);
        hapticBttn.SetActive(false);
	}

	public void hideSettings(){
		SoundFX.Ins.PlayGuiSnd();
		settingsMenu.SetActive(false);
	}

	public void refreshToggles(){
        if(DataManager.Ins.getIntValue(DataManager.KEY_MUSIC) == 0)
		    MusicManager.Ins.setMute(false);
		else
			MusicManager.Ins.setMute(true);

        if(DataManager.Ins.getIntValue(DataManager.KEY_SFX) == 0)
			SoundFX.Ins.blockSounds = false;
		else
			SoundFX.Ins.blockSounds = true;

        for (int i = 0; i < toggeList.Count; i++) {
            toggeList[i].checkImage();
        }
    }
}
