/*
 * Freezes and resumes play through one instance reached as PauseManager.Ins, which Awake assigns.
 * pauseGame sets Game.state to S_MENUS, stops time with Time.timeScale 0, opens the pause canvas and
 * drops music to 0.2. continueGame reverses each of those steps and sets Game.state to S_INGAME. Retry
 * and reset resume play first and then reload scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;




public class PauseManager : MonoBehaviour {
    public static PauseManager Ins;

    public GameObject pauseCanvas;
    public GameObject gameOverCanvas;
    public Text timeLabel;
    private float time;
    public bool isGamePaused;

    void Awake() {
        Ins = this;
    }


	void Update () {
        if (isGamePaused)
            return;
    }
    public void gotoMainMenuFromPause ()
    {
        Game.state = Game.S_MENUS;
        UnityAds_M.Ins.goingToMainMenuActivated = true;
        UnityAds_M.Ins.increaseInterstitialCounter();
        UnityAds_M.Ins.showInterstitial();
        MainMenuManager.Ins.fadeToMainMenu();
    }

    

    public void pauseGame()
    {
        Game.state = Game.S_MENUS;
        MainMenuManager.Ins.setGoldLabel();
        MainMenuManager.Ins.showGold();
        CardsManager.Ins.cleanCardSpeel();

        SettingsGame.Ins.refreshToggles();
        SoundFX.Ins.PlayGuiSnd();
        isGamePaused = true;
        // A timeScale of zero also halts scaled-time tweens and Invoke timers until continueGame
        // sets it back to 1.
        Time.timeScale = 0;
        pauseCanvas.SetActive(true);
        MusicManager.Ins.setVolume(0.2f);
    }

    public void continueGame()
    {
        Game.state = Game.S_INGAME;
        CardsManager.Ins.setCardSpeel(LevelManager.Ins.mValidNodes);
        SoundFX.Ins.PlayGuiSnd();
        isGamePaused = false;
        Time.timeScale = 1;
        pauseCanvas.SetActive(false);
        MusicManager.Ins.setVolume(1f);
    }

    public void resetGame ()
    {
        // Time.timeScale is global and survives a scene load, so resuming before LoadScene keeps
        // the reloaded scene from starting frozen.
        continueGame();

        SceneManager.LoadScene(0);

    }

    public void retryGame()
    {
        SoundFX.Ins.PlayGuiSnd();
        continueGame();
        SceneManager.LoadScene(0);
    }

    public void gameOver()
    {
        Game.state = Game.S_MENUS;
        isGamePaused = true;

        Time.timeScale = 0;
        gameOverCanvas.SetActive(true);
        
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // This pauses only when the app goes to the background during play while time is still
        // running and neither the result menu nor the continue menu is showing, so a state that is
        // already frozen is left alone.
        if (pauseStatus == true && Game.isIngame() == true && Time.timeScale != 0 && ResultScreen.Ins.resultMenu.activeInHierarchy == false && Continue.Ins.continueMenu.activeInHierarchy == false)
            pauseGame();
    }
}
