/*
 * Reflects the Google Play Games connection in a toggle and two leaderboard buttons by listening
 * to UM_GameServiceManager's static connect and disconnect events. It subscribes in Awake and
 * unsubscribes in OnDestroy. Start auto-connects when the saved preference is 0.
 * showAndroidConnectionAsk offers a yes/no dialog at most once and saves the answer. Achievement
 * unlocks and score submits go to the service; the two UI screens only open while connected.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Models;
using SA.Android.App;
using SA.Common.Pattern;
using SA.Android.GMS.Games;

public class GooglePlay : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one other code reaches.
    /// </summary>
    public static GooglePlay Ins;
	
	public CustomToggle googlePlayBtn;
	
	public CustomButton leadersBtn;
	public CustomButton leadersBtnRes;

    public static GPConnectionState googlePlayState;

    private AndroidDialog anDialog;
    public bool isConnected;
    
    void Awake()
	{	
        Ins=this;

        UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
        UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;

        // Events raised before the subscription are missed, so an existing connection is applied
        // to the UI right away.
        if (Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            OnPlayerConnected();
        }
    }

	void Start () {
        // A stored 0 means the player agreed to connect, as OnDialogClose writes 0 for YES and 1
        // for NO.
        if (DataManager.Ins.getIntValue(DataManager.KEY_GOOGLE_PLAY) == 0) {
            Singleton<UM_GameServiceManager>.Instance.Connect ();
        }

        // If Awake already saw a connection, the buttons stay enabled. Otherwise they start off.
        if (isConnected) {
            return;
        }

        googlePlayBtn.setOff();
        
        leadersBtn.setInteractable(false);
        leadersBtnRes.setInteractable(false);

    }

    void OnDestroy() {
        UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
        UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
    }
    
    public void showAndroidConnectionAsk() {
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            // The ask flag is saved before the dialog appears, so the question is shown at most
            // once, even if the dialog is never answered.
            if (DataManager.Ins.getIntValue(DataManager.KEY_GOOGLE_PLAY_ASK) != 1) {
                DataManager.Ins.saveIntValue (DataManager.KEY_GOOGLE_PLAY_ASK, 1);
                
                string title = LocalizationManager.Ins.GetLocalizedValue(LocKeys.GOOGLE_CONNECTION_TITLE);

                // The dialog has a title and buttons but an empty message.
                anDialog = AndroidDialog.Create(title, string.Empty, LocalizationManager.Ins.GetLocalizedValue(LocKeys.YES), LocalizationManager.Ins.GetLocalizedValue(LocKeys.NO));
                anDialog.ActionComplete += OnDialogClose;
            }
        }
    }

    private void OnDialogClose (AndroidDialogResult result) {
        switch (result) {
            case AndroidDialogResult.YES:
                DataManager.Ins.saveIntValue (DataManager.KEY_GOOGLE_PLAY, 0);
                Singleton<UM_GameServiceManager>.Instance.Connect ();
                break;

            case AndroidDialogResult.NO:
                DataManager.Ins.saveIntValue (DataManager.KEY_GOOGLE_PLAY, 1);
                break;
        }

        // Written for every result, including ones other than YES or NO.
        DataManager.Ins.saveIntValue (DataManager.KEY_GOOGLE_PLAY_ASK, 1);
    }
    
    public void OnPlayerConnected() {
        isConnected = true;

        googlePlayBtn.setOn();

        leadersBtn.setInteractable(true);
        leadersBtnRes.setInteractable(true);
    }
    
    public void OnPlayerDisconnected() {
        isConnected = false;
        googlePlayBtn.setOff();
        
        leadersBtn.setInteractable(false);
        leadersBtnRes.setInteractable(false);
    }

    public void toggleConnection () {
        SoundFX.Ins.PlayGuiSnd ();
        
        // The state is read again for the second check. A connected session is disconnected. Other
        // states, such as one still connecting, are left alone.
        if (Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.DISCONNECTED || Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.UNDEFINED) {
            Singleton<UM_GameServiceManager>.Instance.Connect ();
        }
        
        if (Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            Singleton<UM_GameServiceManager>.Instance.Disconnect ();
        }
    }

    public void showAchievements () {
        // When not connected, nothing happens, not even the GUI sound.
        if (Singleton<UM_GameServiceManager>.Instance.ConnectionSate != UM_ConnectionState.CONNECTED) {
            return;
        }

        SoundFX.Ins.PlayGuiSnd ();
        
        Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
    }

    public void unlockAchievement (string _id) {
        Singleton<UM_GameServiceManager>.Instance.UnlockAchievement (_id);
    }

    public void unlockLevelClearAchievement () {
        // Only levels 1 to 4 have a clear achievement. Any other level unlocks nothing.
        switch (Game.c_Level) {
            case 1:
                unlockAchievement (AchievementManager.KEY_LEVEL_CLEAR_1);
                break;

            case 2:
                unlockAchievement (AchievementManager.KEY_LEVEL_CLEAR_2);
                break;

            case 3:
                unlockAchievement (AchievementManager.KEY_LEVEL_CLEAR_3);
                break;

            case 4:
                unlockAchievement (AchievementManager.KEY_LEVEL_CLEAR_4);
                break;
        }
    }

    public void unlockMageUnlockAchievement (int _id) {
        // _id is offset by one against the Game hero constants. An _id equal to Game.H_MAGE - 1
        // unlocks the mage achievement. Ids matching none of the three unlock nothing.
        switch (_id + 1) {
            case Game.H_MAGE:
                unlockAchievement (AchievementManager.KEY_UNLOCK_MAGE);
                break;

            case Game.H_RACOON:
                unlockAchievement (AchievementManager.KEY_UNLOCK_RACOON);
                break;

            case Game.H_WHITE_WITCH:
                unlockAchievement (AchievementManager.KEY_UNLOCK_WITCH);
                break;
        }
    }

    public void showLeaders () {
        if (Singleton<UM_GameServiceManager>.Instance.ConnectionSate != UM_ConnectionState.CONNECTED) {
            return;
        }
        
        SoundFX.Ins.PlayGuiSnd ();
		
        Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
    }

    public void reportBestScore (int _best) {
        // Every score goes to the single leaderboard under KEY_LEADERBOARDS.
        Singleton<UM_GameServiceManager>.Instance.SubmitScore (AchievementManager.KEY_LEADERBOARDS, _best);
    }
}
