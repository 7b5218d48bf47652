/*
 * Runs the main menu and the transitions between menu and gameplay as chains of DOTween completion
 * callbacks. Start caches resting positions, then fadeEntrance, logoEntrance, logoFlash and
 * showEntranceElements play the intro. playGame either slides the menu away and runs centerCam,
 * setUpWizard and showIngameItems, or for a base jump fades into setUpLevelJump, which does the
 * same instantly. fadeToMainMenu and showMainMenu restore the cached layout, and retryWizard
 * restarts a run. Update keeps the gold display in step with Game.state and stored gold.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{

    public static MainMenuManager Ins = null;

    [Header("Editable elements")]
    public TextMeshProUGUI currGoldText;

    [Header("Main Menu elements")]
    public List<Image> mainEntranceElements;
    public Image logoRenderer;
    public Transform logoInitPos;
    public CanvasGroup topButtons;
    public CanvasGroup playButtons;
    public CanvasGroup goldContainer;
    public CanvasGroup baseJumpBanner;

    //Entrance elements
    [Header("Main Menu elements")]
    public RectTransform logoTitle;
    public RectTransform playBtns;
    public RectTransform tutorialImg;
    public RectTransform settingsImg;
    public RectTransform googlePlayImg;
    public RectTransform goldImage;
    public CanvasGroup chooseButtons;
    public CanvasGroup fadePanel;
    public List<GameObject> mainMenuItems;

    [Header("Ingame elements")]
    public Transform mage;
    public Transform mageFinalPos;
    public Transform gameCam;
    public Transform spellArea;
    public Transform spellAreaFinalPos;
    public List<GameObject> ingameItems;

    [Space(20)]
    public GameObject entranceDust;

    /// <summary>
    /// Kept so animateLogo and playAnim can Kill the logo's current move before starting another;
    /// two moves on logoTitle would fight.
    /// </summary>
    Tweener logoTween;
    Vector3 logoTweenPos;
    /// <summary>
    /// Read once in Start before anything moves; showMainMenu and retryWizard write them back, so
    /// Start must run before either.
    /// </summary>
    Vector3 logoIniPos;
    Vector3 playBtnsIniPos;
    Vector3 tutoIniPos;
    Vector3 settingsIniPos;
    Vector3 googlePlayIniPos;
    Vector3 goldIniPos;
    Vector3 camIniPos;
    Vector3 spellAreaIniPos;
    Vector3 mageInitpos;

    [Header("Stats elements")]
    public Transform heroVerticalPos;
    public Transform leftArrowPos;
    public Transform rightArrowPos;
    public Transform statsObj;
    public Transform leftArrowObj;
    public Transform rightArrowObj;

    /// <summary>
    /// Static, so it stays true for the rest of the session once the intro has shown its elements;
    /// nothing in this class sets it back.
    /// </summary>
    public static bool mainEntranceDone = false;

    [Header("Gold Sprite")]
    public RectTransform goldSpriteButton;
    public Transform goldCounterSprite;
    public TextMeshPro goldCounterSpriteText;

    //Unlock notificacion
    public GameObject unlockNotif;
    public TextMeshProUGUI unlockNotifText;
    public TextMeshProUGUI unlockNotifDesc;
    public TextMeshProUGUI unlockNotifAmount;

    AndroidDialog anDialog;

    void Awake()
    {
        Ins = this;
        // Caps rendering at 60 frames per second.
        Application.targetFrameRate = 60;

        googlePlayImg.gameObject.SetActive(true);
    }

    void Start()
    {
        Game.state = Game.S_MENUS;


        currGoldText.SetText(DataManager.Ins.getIntValue(DataManager.Ins.goldKey).ToString());
        logoTweenPos = logoInitPos.position;
        // logoTweenPos sits 0.2 units above the rest point; animateLogo bobs the logo toward it.
        logoTweenPos.y += 0.2f;
        logoIniPos = logoInitPos.position;

        playBtnsIniPos = playBtns.localPosition;
        tutoIniPos = tutorialImg.localPosition;
        goldIniPos = goldImage.localPosition;
        camIniPos = gameCam.position;
        spellAreaIniPos = spellArea.position;
        mageInitpos = mage.position;
        settingsIniPos = settingsImg.localPosition;
        googlePlayIniPos = googlePlayImg.localPosition;


        // Starts the intro chain only after the resting positions above are cached.
        fadeEntrance();

        // Moves the stats object to the hero marker's height while keeping its own x and z.
        Vector3 localPos = heroVerticalPos.position;
        localPos.x = statsObj.position.x;
        localPos.z = statsObj.position.z;
        statsObj.position = localPos;

        leftArrowObj.position = leftArrowPos.position;
        rightArrowObj.position = rightArrowPos.position;

        // Clears the three tutorial-viewed flags on every scene start; fadeToMainMenu clears them
        // again on each return to the menu.
        DataManager.Ins.saveIntValue(DataManager.KEY_GES_TUTO_VIEWED, 0);
        DataManager.Ins.saveIntValue(DataManager.KEY_SS_TUTO_VIEWED, 0);
        DataManager.Ins.saveIntValue(DataManager.KEY_DEFENCE_TUTO_VIEWED, 0);
    }

    void Update()
    {
        // The exit dialog opens only outside gameplay and when none of the listed overlay menus is
        // open.
        if (Input.GetKeyDown(KeyCode.Escape) &&
            !Game.isIngame() &&
            !IAP_M.Ins.iapMenu.activeInHierarchy &&
            !SettingsGame.Ins.settingsMenu.activeInHierarchy &&
            !About.Ins.aboutMenu.activeInHierarchy &&
            !UnlockablesManager.Ins.isMenuOpen &&
            !PauseManager.Ins.pauseCanvas.activeInHierarchy)
        {
            showAndroidExitDialog();

        }

        // Runs every frame. In gameplay it hides the UI gold image and snaps the sprite counter to
        // goldSpriteButton's position; in menus it does the reverse.
        if (Game.isIngame())
        {
            goldImage.gameObject.SetActive(false);

            goldCounterSprite.position = goldSpriteButton.position;
            goldCounterSprite.gameObject.SetActive(true);
            goldSpriteButton.gameObject.SetActive(true);
        }
        else
        {
            goldImage.gameObject.SetActive(true);
            goldCounterSprite.gameObject.SetActive(false);
            goldSpriteButton.gameObject.SetActive(false);
        }

        // Both labels are re-read from stored gold every frame while visible, so gold saved
        // elsewhere appears without a call here.
        if (goldImage.gameObject.activeInHierarchy)
        {
            setGoldLabel();
        }

        if (goldCounterSprite.gameObject.activeInHierarchy)
        {
            setGoldLabelSprite();
        }

    }

    public void showGold()
    {
        goldImage.gameObject.SetActive(true);
        goldImage.localPosition = goldIniPos;
    }

    /// <summary>
    /// Parks the gold image 5 units right of rest before hiding it; showGold puts it back.
    /// </summary>
    public void hideGold()
    {
        Vector3 pos = goldIniPos;
        pos.x += 5;
        goldImage.localPosition = pos;
        goldImage.gameObject.SetActive(false);
    }

    public void setGoldLabel()
    {
        string initTxt = DataManager.Ins.getIntValue(DataManager.Ins.goldKey).ToString();
        currGoldText.SetText(initTxt);
    }

    public void setGoldLabelSprite()
    {
        string initTxt = DataManager.Ins.getIntValue(DataManager.Ins.goldKey).ToString();
        goldCounterSpriteText.SetText(initTxt);
    }

    /// <summary>
    /// Shows a given amount, but Update overwrites it with stored gold on the next frame while
    /// goldImage is active.
    /// </summary>
    public void setGoldLabel(int _gold)
    {
        currGoldText.SetText(_gold.ToString());
    }

    public void fadeEntrance()
    {
        fadePanel.gameObject.SetActive(true);
        // The panel fades to transparent over 0.4s, and its completion starts logoEntrance.
        fadePanel.DOFade(0, 0.4f).OnComplete(logoEntrance);
    }

    public void logoEntrance()
    {
        logoTween = logoTitle.DOMove(logoIniPos, 0.4f).SetEase(Ease.Linear).OnComplete(logoFlash);
    }

    public void logoFlash()
    {
        SoundFX.Ins.Play(SoundFX.Ins.logoSound);
        // The flash value is set to 1 here and cleared in showEntranceElements 0.1s later, so the
        // flash lasts one tenth of a second.
        logoRenderer.material.SetFloat("_FlashAmount", 1);
        Invoke("showEntranceElements", 0.1f);
    }

    /// <summary>
    /// Besides fading the button groups in over 0.5s, this runs the rate prompt and unlock
    /// notification checks, so both are evaluated on every intro.
    /// </summary>
    public void showEntranceElements()
    {
        logoRenderer.material.SetFloat("_FlashAmount", 0);
        topButtons.DOFade(1, 0.5f);
        chooseButtons.DOFade(1, 0.5f);
        playButtons.DOFade(1, 0.5f);
        goldContainer.DOFade(1, 0.5f);
        SpellBaseJump.Ins.setBannerType();
        baseJumpBanner.DOFade(1, 0.5f);
        animateLogo();
        mainEntranceDone = true;
        GameComplete_M.Ins.setStar();
        PromoPopup.Ins.InvokeMenu();
        showRateDialog();
        showUnlockNotif();
        VertexConnector.Ins.activateGestireSim();
    }

    public void loadGame()
    {
        SoundFX.Ins.PlayGuiSnd();
        // Blocks UI input and shows loading while data is fetched; timeScale is forced to 1 so
        // tweens run at normal speed.
        UIManager.Ins.blockEventSystem();
        LevelManager.Ins.showLoading();
        DataSC.GetData(true);
        SpellBaseJump.Ins.hideBanner();
        Time.timeScale = 1;
    }

    public void playGame()
    {
        GameComplete_M.Ins.hideStar();
        LevelManager.Ins.hideLoading();
        LevelManager.Ins.initSpellData();
        // A pending base jump fades into setUpLevelJump; otherwise the menu slides away over
        // 0.75s.
        if (SpellBaseJump.Ins.baseJumpActivated)
        {
            levelJumpFadeIn();
        }
        else
        {
            playAnim(0.75f);
        }
    }

    public void animateLogo()
    {
        logoTween.Kill();
        // Loops forever (-1) in yoyo mode between the current position and logoTweenPos.
        logoTween = logoTitle.DOMove(logoTweenPos, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// Each element slides 5 units off in its own direction: logo up, play buttons down, tutorial
    /// left, and gold, settings and Google Play right. With _time 0 every move is instant and
    /// centerCam is skipped, because setUpLevelJump places the camera itself.
    /// </summary>
    public void playAnim(float _time)
    {
        logoTween.Kill();

        Vector3 pos = logoTitle.position;
        pos.y += 5;
        logoTitle.DOMove(pos, _time).SetEase(Ease.Linear);

        pos = playBtns.position;
        pos.y -= 5;
        playBtns.DOMove(pos, _time).SetEase(Ease.Linear);


        pos = goldImage.position;
        pos.x += 5;
        goldImage.DOMove(pos, _time).SetEase(Ease.Linear);


        pos = tutorialImg.position;
        pos.x -= 5;
        tutorialImg.DOMove(pos, _time).SetEase(Ease.Linear);

        pos = settingsImg.position;
        pos.x += 5;
        settingsImg.DOMove(pos, _time).SetEase(Ease.Linear);

        pos = googlePlayImg.position;
        pos.x += 5;
        googlePlayImg.DOMove(pos, _time).SetEase(Ease.Linear);

        chooseButtons.DOFade(0, _time);

        if (_time != 0)
        {
            // centerCam starts 0.55s in, before a 0.75s slide has finished.
            Invoke("centerCam", 0.55f);
        }
    }

    public void centerCam()
    {
        float moveTime = 0.35f;
        // The camera returns to the origin at z -10; its completion starts setUpWizard, whose hero
        // move in turn ends in showIngameItems.
        gameCam.DOMove(new Vector3(0, 0, -10), moveTime).SetEase(Ease.Linear).OnComplete(setUpWizard);
        spellArea.DOMove(spellAreaFinalPos.position, moveTime).SetEase(Ease.Linear);
    }

    public void setUpWizard()
    {
        RingMngr.Ins.flash();
        SoundFX.Ins.Play(SoundFX.Ins.backSlashSnd);
        LevelManager.Ins.CurrentHero.playEntrance();
        entranceDust.GetComponent<Animator>().Play("DustStop");
        LevelManager.Ins.CurrentHero.transform.DOMove(mageFinalPos.position, 0.45f).OnComplete(showIngameItems);
    }

    /// <summary>
    /// Instant counterpart of the centerCam, setUpWizard and showIngameItems path, run after
    /// levelJumpFadeIn has made the panel opaque. Unlike showIngameItems it neither calls
    /// moveToFight nor increments the unlock counter. It calls levelFadeOut and clears
    /// baseJumpActivated, so the next playGame takes the normal route.
    /// </summary>
    public void setUpLevelJump()
    {
        playAnim(0);
        float moveTime = 0;
        gameCam.DOMove(new Vector3(0, 0, -10), moveTime).SetEase(Ease.Linear);
        spellArea.DOMove(spellAreaFinalPos.position, moveTime).SetEase(Ease.Linear);
        LevelManager.Ins.CurrentHero.transform.DOMove(mageFinalPos.position, 0);
        LevelManager.Ins.checkSetForHearts();

        for (int i = 0; i < ingameItems.Count; i++)
        {
            ingameItems[i].SetActive(true);
        }

        LevelManager.Ins.CurrentHero.playAnim("Idle");
        Game.state = Game.S_INGAME;
        LevelManager.Ins.setUpLevel();
        LevelManager.Ins.currentEnemy = EnemyPool.Ins.getEnemy();

        hideMainMenuItems();
        CardsManager.Ins.cCard.flipCard();
        BackgroundMngr.Ins.levelFadeOut();
        CameraShake.Ins.setCamPos();
        SpellBaseJump.Ins.baseJumpActivated = false;
    }

    public void levelJumpFadeIn()
    {
        fadePanel.DOFade(1, 0.3f).OnComplete(setUpLevelJump);
    }

    public void fadeToRetry()
    {
        fadePanel.DOFade(1, 0.3f).OnComplete(retryWizard);
    }

    /// <summary>
    /// Runs once fadeToRetry has covered the screen. It resets the level and the hero, returns the
    /// hero to the position cached in Start, and replays setUpWizard, which ends in showIngameItems
    /// just as a fresh run does.
    /// </summary>
    public void retryWizard()
    {
        Game.state = Game.S_INGAME;
        fadePanel.DOFade(0, 0.2f);
        LevelManager.Ins.reset();
        PauseManager.Ins.continueGame();
        LevelManager.Ins.CurrentHero.reset();
        LevelManager.Ins.CurrentHero.hideGrave();
        LevelManager.Ins.CurrentHero.transform.position = mageInitpos;
        LevelManager.Ins.CurrentHero.setDeadStatus(false);
        BackgroundMngr.Ins.hideAllElements();
        BackgroundMngr.Ins.activateBackground();

        setUpWizard();
    }

    public void showIngameItems()
    {
        Game.state = Game.S_INGAME;
        LevelManager.Ins.checkSetForHearts();

        for (int i = 0; i < ingameItems.Count; i++)
        {
            ingameItems[i].SetActive(true);
        }

        LevelManager.Ins.CurrentHero.playAnim("Idle");
        entranceDust.GetComponent<Animator>().Play("DustStop");
        LevelManager.Ins.setUpLevel();
        CameraShake.Ins.setCamPos();
        LevelManager.Ins.currentEnemy = EnemyPool.Ins.getEnemy();
        LevelManager.Ins.currentEnemy.moveToFight();
        hideMainMenuItems();
        CardsManager.Ins.cCard.flipCard();

        // Counts started runs, which showUnlockNotif checks. Example: on a first session the count
        // is 0, so no panel appears; after one run, returning to the menu reads 1 and shows it.
        int unlockCount = DataManager.Ins.getIntValue(DataManager.UNLOCK_NOTIF_COUNT);
        unlockCount++;
        DataManager.Ins.saveIntValue(DataManager.UNLOCK_NOTIF_COUNT, unlockCount);

    }

    public void hideIngameItems()
    {

        for (int i = 0; i < ingameItems.Count; i++)
        {
            ingameItems[i].SetActive(false);
        }

    }

    public void hideMainMenuItems()
    {
        for (int i = 0; i < mainMenuItems.Count; i++)
        {
            mainMenuItems[i].SetActive(false);
        }

        logoTitle.gameObject.SetActive(false);
        goldImage.gameObject.SetActive(false);
    }

    public void fadeToMainMenu()
    {
        DataManager.Ins.saveIntValue(DataManager.KEY_GES_TUTO_VIEWED, 0);
        DataManager.Ins.saveIntValue(DataManager.KEY_SS_TUTO_VIEWED, 0);
        DataManager.Ins.saveIntValue(DataManager.KEY_DEFENCE_TUTO_VIEWED, 0);
        GameComplete_M.gameCompletedRetry = false;
        fadePanel.gameObject.SetActive(true);
        // Alpha is zeroed first so the 0.3s fade to opaque always starts from transparent.
        fadePanel.alpha = 0;
        if (TutorialManager.Ins.GestureTutoState || TutorialManager.Ins.SsTutoState)
        {
            TutorialManager.Ins.GestureTutoState = false;
            TutorialManager.Ins.SsTutoState = false;
            TutorialManager.Ins.killTweens();
        }
        SoundFX.Ins.PlayGuiSnd();
        // Menu state is set before the fade ends, so Update switches back to the UI gold image
        // right away.
        Game.state = Game.S_MENUS;
        PauseManager.Ins.continueGame();
        fadePanel.DOFade(1, 0.3f).OnComplete(showMainMenu);
    }

    /// <summary>
    /// Runs behind the opaque panel. It writes back every position cached in Start, restarts the
    /// logo bob, resets the level counter to 1, and re-checks the star and the unlock notification.
    /// </summary>
    public void showMainMenu()
    {
        Game.state = Game.S_MENUS;
        LootManager.Ins.isIncrementingGold = false;
        for (int i = 0; i < mainMenuItems.Count; i++)
        {
            mainMenuItems[i].SetActive(true);
        }

        currGoldText.SetText(DataManager.Ins.getIntValue(DataManager.Ins.goldKey).ToString());
        fadePanel.DOFade(0, 0.2f);
        LevelManager.Ins.reset();
        LevelManager.Ins.CurrentHero.reset();
        LevelManager.Ins.CurrentHero.hideGrave();
        LevelManager.Ins.hideHearts();
        LevelManager.Ins.checkSetForParticles();
        logoTitle.gameObject.SetActive(true);
        goldImage.gameObject.SetActive(true);
        // The logo is placed at rest before animateLogo, so the bob starts from the rest height.
        logoTitle.position = logoInitPos.position;
        playBtns.localPosition = playBtnsIniPos;
        tutorialImg.localPosition = tutoIniPos;
        settingsImg.localPosition = settingsIniPos;
        googlePlayImg.localPosition = googlePlayIniPos;
        goldImage.localPosition = goldIniPos;
        gameCam.position = camIniPos;
        spellArea.position = spellAreaIniPos;
        mage.position = mageInitpos;
        chooseButtons.alpha = 1;
        animateLogo();
        hideIngameItems();
        BaseManager.Ins.deactivateButtons();
        setGoldLabel();
        SpellBaseJump.Ins.setBannerType();
        Game.c_Level = 1;
        BackgroundMngr.Ins.hideAllElements();
        BackgroundMngr.Ins.activateBackground();
        GameComplete_M.Ins.setStar();
        showUnlockNotif();
    }

    public void showAndroidExitDialog()
    {
        string textDesc = LocalizationManager.Ins.GetLocalizedValue(LocKeys.ANDROID_DIALOG_DESC);
        // The answer is handled in OnDialogClose.
        anDialog = AndroidDialog.Create(string.Empty, textDesc, LocalizationManager.Ins.GetLocalizedValue(LocKeys.YES), LocalizationManager.Ins.GetLocalizedValue(LocKeys.NO));
        anDialog.ActionComplete += OnDialogClose;
    }

    private void OnDialogClose(AndroidDialogResult result)
    {
        switch (result)
        {
            case AndroidDialogResult.YES:
                Application.Quit();
                break;
            // NO does nothing; the dialog closes and the menu stays.
            case AndroidDialogResult.NO:

                break;

        }
    }

    public void showRateDialog()
    {

        // After a rating or a decline, RATE_BLOCK is 1 and the prompt never returns.
        if(DataManager.Ins.getIntValue(DataManager.RATE_BLOCK) == 1)
        {
            return;
        }

        // The counter rises on every call. Calls 1 to 4 return early; the 5th and later calls show
        // the prompt until RATE_BLOCK is set or REMIND resets the counter.
        int timesToShow = DataManager.Ins.getIntValue(DataManager.RATE_TIMES_TO_SHOW);
        timesToShow++;
        DataManager.Ins.saveIntValue(DataManager.RATE_TIMES_TO_SHOW, timesToShow);

        if(timesToShow < 5)
        {
            return;
        }

        string rateDescription = LocalizationManager.Ins.GetLocalizedValue(LocKeys.RATE_POPUP_TITLE);
        MobileNativeRateUs rateUs = new MobileNativeRateUs(rateDescription, string.Empty);
        rateUs.SetAppleId(string.Empty);
        rateUs.SetAndroidAppUrl(string.Empty);

        rateUs.yes = LocalizationManager.Ins.GetLocalizedValue(LocKeys.YES);
        rateUs.no = LocalizationManager.Ins.GetLocalizedValue(LocKeys.NO);
        rateUs.later = LocalizationManager.Ins.GetLocalizedValue(LocKeys.LATER);

        rateUs.OnComplete += OnRatePopUpClose;
        rateUs.Start();
    }

    public void openAppStoreLink()
    {
        Application.OpenURL("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=YOUR_APPLE_APP_ID&pageNumber=0&sortOrdering=2&type=Purple+Software&mt=8");
    }

    private void OnRatePopUpClose(MNDialogResult result)
    {
        switch (result)
        {
            case MNDialogResult.RATED:
                // Opens the store page, then blocks further prompts.
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.BribeRio.SwipeCasters");
                DataManager.Ins.saveIntValue(DataManager.RATE_BLOCK, 1);
                break;
            case MNDialogResult.REMIND:
                // Reset to 0, so five more calls pass before the prompt returns.
                DataManager.Ins.saveIntValue(DataManager.RATE_TIMES_TO_SHOW, 0);
                break;
            case MNDialogResult.DECLINED:
                DataManager.Ins.saveIntValue(DataManager.RATE_BLOCK, 1);
                break;

        }
    }

    public void showUnlockNotif()
    {
        // Accepting the reward sets this flag, which blocks the panel permanently.
        if(DataManager.Ins.getIntValue(DataManager.UNLOCK_NOTIF_BLOCK) == 1)
        {
            return;
        }

        if (DataManager.Ins.getIntValue(DataManager.UNLOCK_NOTIF_COUNT) < 1)
        {
            return;
        }
        // Opens the unlockables menu first, then fills in and shows the notification panel.
        UnlockablesManager.Ins.callMenu();
        unlockNotifText.text = LocalizationManager.Ins.GetLocalizedValue(LocKeys.UNLOCK_NOTIF_TITLE);
        unlockNotifDesc.text = LocalizationManager.Ins.GetLocalizedValue(LocKeys.UNLOCK_NOTIF_DESC);
        unlockNotifAmount.text = GeneralData.UNLOCK_NOTIF_COINS.ToString();
        unlockNotif.SetActive(true);
    }

    public void onUnlockNotifClose()
    {
        SoundFX.Ins.PlayGuiSnd();
        // Closing only hides the panel; no block is saved, so it returns whenever showUnlockNotif
        // runs again.
        unlockNotif.SetActive(false);
    }

    public void onUnlockNotifAcept()
    {
        // Grants the reward and blocks further notifications, so it can be claimed only once.
        DataManager.Ins.saveGold(GeneralData.UNLOCK_NOTIF_COINS);
        DataManager.Ins.saveIntValue(DataManager.UNLOCK_NOTIF_BLOCK, 1);
        SoundFX.Ins.Play(SoundFX.Ins.goldCoin);
        unlockNotif.SetActive(false);
    }

}
