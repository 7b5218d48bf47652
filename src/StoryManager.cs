/*
 * Plays the illustrated story as a chain of pages that fade in and out on one canvas group.
 * initStoryA runs pages 1 to 4 and ends in loadGame, and startStoryBase6 runs pages 5 to 9 and
 * ends in storyEnd. Each page method passes startStory its sprite, its localized texts and the
 * next page method, which runs when the page finishes fading out. storyPart records which chain is
 * running so skipStory can jump to that chain's end, and hideStoryMenu resets it to 0.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public class StoryManager : MonoBehaviour
{
    public static StoryManager Ins;

    /// <summary>
    /// This is the time in seconds for each fade in and each fade out, so one page turn takes 1.8 +
    /// 1.8 = 3.6 seconds.
    /// </summary>
    private float fadeTime = 1.8f;

    public bool isStoryActive = false;
    public bool WasActive = false;

    public bool showStoryLevel6 = false;

    [Header("Elements")]
    public GameObject storyMenu;
    public CanvasGroup canvasGroup;
    public Image storyImg;
    public TextMeshProUGUI textUp;
    public TextMeshProUGUI textDown;
    public TextMeshProUGUI skipLabel;

    [Header("Story Images")]
    public Sprite storyImage1;
    public Sprite storyImage2;
    public Sprite storyImage3;
    public Sprite storyImage4;
    public Sprite storyImage5;
    public Sprite storyImage6;
    public Sprite storyImage7;
    public Sprite storyImage8;
    public Sprite storyImage9;

    private Tweener canvasGroupTweener;
    /// <summary>
    /// Runs when the current page finishes fading out; startStory replaces it for each page.
    /// </summary>
    private TweenCallback nextFunction;

    private string NO_TEXT = string.Empty;

    private int storyPart;

    public GameObject skipText;
    private bool isSkipTextOn = true;
    private float skipBlinkTime = .5f;

    /// <summary>
    /// Becomes true only once a page has fully faded in, so clicks made during a fade are ignored.
    /// </summary>
    private bool canSkip = false;
    void Start()
    {
    }

    void Awake()
    {
        Ins = this;
    }


    public void skipStory ()
    {
        SoundFX.Ins.PlayGuiSnd();
        canvasGroupTweener.Kill();
        CancelInvoke("startStoryA");
        CancelInvoke("startStory5Delay");

        // A storyPart of 0, which hideStoryMenu sets, matches neither branch, so a skip at that
        // point only plays the sound.
        if (storyPart == 1)
            loadGame();
        else if (storyPart == 2)
            storyEnd();

    }

    public void setStoryElements(Sprite _sprite, string _txtUp, string _txtDown)
    {
        storyImg.gameObject.SetActive(true);
        storyImg.sprite = _sprite;
        textUp.SetText(_txtUp);
        textDown.SetText(_txtDown);
    }
    public void showStoryMenu()
    {
        storyImg.gameObject.SetActive(false);
        // The blink repeats every 0.5 seconds until hideStoryMenu cancels it; both calls name the
        // method as a string, so renaming skipBlink breaks them.
        InvokeRepeating("skipBlink", 0f, skipBlinkTime);
        isStoryActive = true;
        storyMenu.SetActive(true);
        skipLabel.text = LocalizationManager.Ins.GetLocalizedValue(LocKeys.SKIP);

    }
    public void hideStoryMenu()
    {
        CancelInvoke("skipBlink");
        storyImg.gameObject.SetActive(false);
        storyPart = 0;
        isStoryActive = false;
        storyMenu.SetActive(false);


    }

    public void initStoryA ()
    {
        storyPart = 1;
        WasActive = true;
        About.Ins.hideAbout();
        showStoryMenu();
        // Starts page 1 by method name 0.3 seconds after the menu opens.
        Invoke("startStoryA", .3f);
        Analytics_M.Ins.reportStorySelect();
    }


    public void startStoryA ()
    {
        setStoryElements(null, string.Empty, string.Empty);
        startStory1();
    }
    public void loadGame ()
    {
        hideStoryMenu();
        MainMenuManager.Ins.loadGame();
    }

    public void storyEnd ()
    {
        GooglePlay.Ins.unlockAchievement(AchievementManager.KEY_STORY_READ);
        WasActive = false;
        showStoryLevel6 = false;
        hideStoryMenu();
        ResultScreen.Ins.showResultScreen("Defeat");
    }

    public void waitToLoadNext ()
    {
        // Advances without a click, because loadNext starts the fade out 2.5 seconds later.
        Invoke("loadNext", 2.5f);
    }

    public void canDoNext ()
    {

        canSkip = true;
    }

    public void onNextClick ()
    {
        if (!canSkip)
            return;
        SoundFX.Ins.PlayGuiSnd();

        // A zero-length fade snaps alpha to 1 before loadNext starts the 1.8 second fade out.
        canvasGroupTweener.Kill();
        canvasGroupTweener = canvasGroup.DOFade(1, 0);
        loadNext();
    }
    public void loadNext ()
    {
        // Clearing canSkip blocks further clicks until the next page has faded in again.
        canSkip = false;
        canvasGroupTweener = canvasGroup.DOFade(0, fadeTime).OnComplete(nextFunction);

    }

    public void startStory(Sprite _sprite, string _txtUp, string _txtDown, TweenCallback _nextFunc)
    {
        setStoryElements(_sprite, _txtUp, _txtDown);

        nextFunction = _nextFunc;
        // canDoNext runs only after the 1.8 second fade in finishes, which enables the next click.
        canvasGroupTweener = canvasGroup.DOFade(1, fadeTime).OnComplete(canDoNext);
    }
    public void startStory1()
    {
        startStory(storyImage1, LocalizationManager.Ins.GetLocalizedValue(LocKeys.STORY_DIALOG_1_A), LocalizationManager.Ins.GetLocalizedValue(LocKeys.STORY_DIALOG_1_B), startStory2);
    }

    public void startStory2()
    {
        // NO_TEXT leaves the lower text empty on single-text pages.
        startStory(storyImage2, LocalizationManager.Ins.GetLocalizedValue(LocKeys.STORY_DIALOG_2), NO_TEXT, startStory3);
    }

    public void startStory3()
    {
        startStory(storyImage3, LocalizationManager.Ins.GetLocalizedValue(LocKeys.STORY_DIALOG_3_A), LocalizationManager.Ins.GetLocalizedValue(LocKeys.STORY_DIALOG_3_B), startStory4);
    }

    public void startStory4()
    {
        startStory(storyImage4, LocalizationManager.Ins.GetLocalizedValue(LocKeys.STORY_DIALOG_4_A), LocalizationManager.Ins.GetLocalizedValue(LocKeys.STORY_DIALOG_4_B), loadGame);
    }

    public void startStoryBase6 ()
    {
        // Marks the second chain, so skipStory ends it with storyEnd rather than loadGame.
        storyPart = 2;

        setStoryElements(null, string.Empty, string.Empty);
        showStoryMenu();
        Invoke("startStory5Delay", .3f);
    }

    public void startStory5Delay()
    {
        startStory5();
    }

    public void startStory5()
    {
        startStory(storyImage5, LocalizationManager.Ins.GetLocalizedValue(LocKeys.STORY_DIALOG_5), NO_TEXT, startStory6);
    }

    public void startStory6()
    {
        startStory(storyImage6, LocalizationManager.Ins.GetLocalizedValue(LocKeys.STORY_DIALOG_6), NO_TEXT, startStory7);
    }

    public void startStory7()
    {
        startStory(storyImage7, LocalizationManager.Ins.GetLocalizedValue(LocKeys.STORY_DIALOG_7), NO_TEXT, startStory8);
    }

    public void startStory8()
    {
        startStory(storyImage8, LocalizationManager.Ins.GetLocalizedValue(LocKeys.STORY_DIALOG_8), NO_TEXT, startStory9);
    }

    public void startStory9()
    {
        // The last page hands off to storyEnd, which unlocks the story achievement, clears both
        // flags and opens the result screen with "Defeat".
        startStory(storyImage9, LocalizationManager.Ins.GetLocalizedValue(LocKeys.STORY_DIALOG_9), NO_TEXT, storyEnd);
    }


    public void skipBlink ()
    {
        // Each call flips the visibility, so with the 0.5 second repeat the skip text shows for
        // half a second and then hides for half a second.
        if (isSkipTextOn)
        {
            isSkipTextOn = false;
            skipText.SetActive(false);
        } else
        {
            isSkipTextOn = true;
            skipText.SetActive(true);
        }
    }

}
