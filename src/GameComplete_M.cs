/*
 * Shows the end-of-game screen for the current hero and tracks how many times that hero has
 * finished the game. showGameCompleteImage fades in the screen, sets the localized texts and hero
 * art, increments the saved count, and enables skipping after 0.8s. onSkipClick fades to black,
 * then hides the screen and hands off to the main menu retry. setStar turns the saved count into a
 * bronze, silver or gold star.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class GameComplete_M : MonoBehaviour
{
    public static GameComplete_M Ins = null;

    [Header("Stars")]
    public UnityEngine.UI.Image starImage;
    public Sprite bronceStar;
    public Sprite silverStar;
    public Sprite goldStar;

    [Header("Hero Images")]
    public GameObject gameCompleteObj;
    public CanvasGroup gameCompleteMenu;
    public Image heroImage;
    public List<Sprite> heroSprites;

    [Header("Texts")]
    public TextMeshProUGUI topText;
    public TextMeshProUGUI bottomText;

    [Header("Panels")]
    public Image blackPanel;
    bool canSkip = false;

    /// <summary>
    /// Static flags stay on the class rather than the instance; the skip sets the retry flag for
    /// other code to read.
    /// </summary>
    public static bool gameCompletedRetry = false;
    public static int gameCompletedAmount = 0;

    private void Awake()
    {
        Ins = this;
    }

    /// <summary>
    /// The key combines the hero id with a shared suffix, so each hero keeps its own completion
    /// count.
    /// </summary>
    public void increaseGameCompleteTimes()
    {
        string KEY_GAME_COMPLETED_TIMES = Game.getHeroId() + DataManager.GAME_COMPLETED_TIMES;
        int i = DataManager.Ins.getIntValue(KEY_GAME_COMPLETED_TIMES);
        i++;
        DataManager.Ins.saveIntValue(KEY_GAME_COMPLETED_TIMES, i);
    }

    /// <summary>
    /// Ignored during the first 0.8s after the screen appears. The panel is reset to transparent
    /// before fading to opaque over 0.3s, and the elements hide only once it is fully black.
    /// </summary>
    public void onSkipClick()
    {
        if (!canSkip) return;
        blackPanel.DOFade(0f, 0f);
        blackPanel.DOFade(1f, 0.3f).OnComplete(hideElements);
        gameCompletedRetry = true;
        MainMenuManager.Ins.fadeToRetry();
        
    }

    public void hideElements()
    {
        MainMenuManager.Ins.hideGold();
        gameCompleteObj.SetActive(false);
    }

    public void activateSkip()
    {
        canSkip = true;
    }

    public void showGameCompleteImage()
    {
        SoundFX.Ins.Play(SoundFX.Ins.ssSnd);
        canSkip = false;
        Invoke("activateSkip", 0.8f);
        blackPanel.DOFade(1f, 0f);
        blackPanel.DOFade(0f, 0.3f);
        topText.text = LocalizationManager.Ins.GetLocalizedValue(LocKeys.GAME_COMPLETE_TITLE);
        bottomText.text = LocalizationManager.Ins.GetLocalizedValue(LocKeys.GAME_COMPLETE_DESC);
        gameCompleteObj.SetActive(true);
        increaseGameCompleteTimes();
        gameCompletedAmount++;
        // heroSprites must be ordered witch, mage, racoon, white witch; any other hero leaves the
        // previous sprite.
        switch (Game.c_Hero)
        {
            case Game.H_WITCH: heroImage.sprite = heroSprites[0];
                break;
            case Game.H_MAGE: heroImage.sprite = heroSprites[1];
                break;
            case Game.H_RACOON: heroImage.sprite = heroSprites[2];
                break;
            case Game.H_WHITE_WITCH: heroImage.sprite = heroSprites[3];
                break;
        }
        

    }

    public void hideStar()
    {
        starImage.enabled = false;
    }


    public void showStar()
    {
        starImage.enabled = true;
    }

    /// <summary>
    /// Example: a count of 2 shows silver, 3 or more shows gold, and 0 or less hides the star.
    /// </summary>
    public void setStar()
    {
        string KEY_GAME_COMPLETED_TIMES = Game.getHeroId() + DataManager.GAME_COMPLETED_TIMES;
        int playTimes = DataManager.Ins.getIntValue(KEY_GAME_COMPLETED_TIMES);
        if(playTimes >= 3)
        {
            showStar();
            starImage.sprite = goldStar;
        }
        else if (playTimes >= 2)
        {
            showStar();
            starImage.sprite = silverStar;
        }
        else if (playTimes >= 1)
        {
            showStar();
            starImage.sprite = bronceStar;
        }
        else
        {
            hideStar();
        }
    }
}
