/*
 * Shows and flips one saved on/off setting, chosen by toggleType, as a sprite on a toggle image.
 * Start maps the enum to a DataManager key and draws the current state. A click flips the stored
 * int, redraws, and asks SettingsGame to re-apply music and sound settings and redraw every
 * toggle. A stored 0 is drawn with the "on" sprites and any other value with the "off" ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomToggle : MonoBehaviour {

	[Header("Images")]
	public Image        toggleImage;

    public Sprite       onSprt_normal;
    public Sprite       onSprt_pressed;
    public Sprite       offSprt_normal;
    public Sprite       offSprt_pressed;

    [Header("Type")]
    public toggleTypeEnum toggleType;

    // private variables
    private string dataKey;
    private int currentData;

    public enum toggleTypeEnum{
        Music = 1,
        SFX = 2,
        Notifications = 3,
        GooglePlay = 4,
        Tuto = 5,
        Haptic = 6
    }

    void Start () {
        switch (toggleType){
            case toggleTypeEnum.Music:
                dataKey = DataManager.KEY_MUSIC;
                break;
            case toggleTypeEnum.SFX:
                dataKey = DataManager.KEY_SFX;
                break;
            case toggleTypeEnum.Notifications:
                dataKey = DataManager.KEY_NOTIF;
                break;
            case toggleTypeEnum.GooglePlay:
                dataKey = DataManager.KEY_GOOGLE_PLAY;
                break;
            case toggleTypeEnum.Tuto:
                dataKey = DataManager.KEY_TUTO_ACTIVE;
                break;
            case toggleTypeEnum.Haptic:
                dataKey = DataManager.KEY_HAPTIC_ACTIVE;
                break;
            // An unlisted enum value leaves dataKey null, and every later read and save uses that
            // null key.
            default:
                break;
        }
        checkImage();
	}

    public void onToggleClick(){
        currentData = DataManager.Ins.getIntValue(dataKey);
        // Only a stored 1 becomes 0; a 0 or any other value is saved as 1.
        if(currentData == 1){
            DataManager.Ins.saveIntValue(dataKey, 0);
        }
        else{
            DataManager.Ins.saveIntValue(dataKey, 1);
        }
        checkImage();

        SettingsGame.Ins.refreshToggles();

        SoundFX.Ins.PlayGuiSnd();
    }

    public void checkImage(){
        currentData = DataManager.Ins.getIntValue(dataKey);
        if(currentData == 0){
            //on
            toggleImage.sprite = onSprt_normal;
            // Needs a CustomButton on the same object; its pressed sprite is switched so that a
            // press shows the pressed variant of the current state.
            GetComponent<CustomButton>().pressedIcon = onSprt_pressed;
        }
        else{
            toggleImage.sprite = offSprt_normal;
            GetComponent<CustomButton>().pressedIcon = offSprt_pressed;
        }
    }

    /// <summary>
    /// setOn saves 0 and setOff saves 1, matching the reading in checkImage where 0 means on.
    /// </summary>
    public void setOn(){
        DataManager.Ins.saveIntValue(dataKey, 0);
        checkImage();
    }

    public void setOff(){
        DataManager.Ins.saveIntValue(dataKey, 1);
        checkImage();
    }

}
