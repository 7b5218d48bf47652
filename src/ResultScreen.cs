/*
 * Runs the end-of-round screen. showResultScreen leaves the in-game state, resets the share flags
 * and buttons, writes the score and best score, and slides the panel into place. When the slide
 * ends, tryToShowChest shows an interstitial, animates the gold counter and may reveal a chest.
 * The share methods hide the menu, show a watermark and capture the screen; doShare then restores
 * the menu and hands the image with localized text to the share utility. Share coins are granted
 * once, when the app resumes after a share was started.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;

public class ResultScreen : MonoBehaviour {

	public	static ResultScreen Ins;

    [Header("Menu")]
    public GameObject resultMenu;
    public GameObject blackPanel; 
    public Image fadePanel;
    public CanvasGroup menuCanvasGroup;

    [Header("Back Button")]
    public GameObject backButton;

    [Header("Elements")]
	public TextMeshProUGUI scoreNum;
	public TextMeshProUGUI bestNum;
    public Transform mTrans;
    public Transform endPos;

    [Header("Chest Elements")]
    public GameObject chestMenu;
    public GameObject chestObj;
    [HideInInspector]
    public bool isOnChestMenu = false;

    /// <summary>
    /// Taken in Awake, so each showing starts the slide from the same place.
    /// </summary>
    private Vector3 initPos;
    private Texture2D screenTexture;
    private int mOldGold;

    /// <summary>
    /// shareStarted marks a share waiting for the next resume; shareCoinsGiven limits the reward to
    /// once per result screen.
    /// </summary>
    public bool shareStarted, shareCoinsGiven;

    [Header("Share Buttons")]
    public CustomButton facebookBttn;
    public CustomButton twitterBttn, shareBttn;
    public Image shareBttnImg;
    public Sprite iosShareImgA;
    public Sprite iosShareImgB;
    public RectTransform shareArea;

    [Header("Share types")]
    private int c_shareType;
    private const int facebookType = 1, twitterType = 2, shareType = 3;

    [Header("Water Mark")]
    public GameObject waterMark;

    private Texture2D ScreenshootTexture;
    public CustomButton leaderBttn;

    void Awake () {
		Ins = this;
        initPos = mTrans.position;
    }

    private void Start() {
        LocKeys.SHARE_LINK = "https://play.google.com/store/apps/details?id=com.example.app";
    }

    /// <summary>
    /// A pauseStatus of false means the app has returned to the foreground, which is when a started
    /// share is rewarded.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus) {
        if (!pauseStatus) {
            if (shareStarted) {
                shareStarted = false;
                giveShareCoins();
            }
        }
    }

    public void showResultScreen(string _text){
        // Acts only in game; it then sets the state to menus, so a second call for the same round
        // returns here.
        if (!Game.isIngame())
            return;

        Game.state = Game.S_MENUS;

        if (GooglePlay.Ins.isConnected)
            leaderBttn.setInteractable(true);
        else
            leaderBttn.setInteractable(false);

        UnityAds_M.Ins.increaseInterstitialCounter();

        // A zero-length fade clears the panel that retry fades in, so the screen starts
        // unobscured.
        fadePanel.DOFade(0, 0);

        shareStarted        = false;
        shareCoinsGiven     = false;

        facebookBttn.setInteractable(true);
		twitterBttn.setInteractable(true);
		shareBttn.setInteractable(true);

        // Stays hidden until the slide finishes and tryToShowChest shows it.
        backButton.SetActive(false);

        mTrans.position = initPos;
		resultMenu.SetActive(true);

        BestScore.Ins.checkBestScore();
        
		int _thisScore = LevelManager.Ins.mScore;
		scoreNum.SetText(_thisScore.ToString());

		bestNum.SetText(PlayerPrefs.GetInt(BestScore.KEY_BEST).ToString());


        DataManager.Ins.saveIntValue(DataManager.Ins.playedOnce, 1);

        mTrans.DOMove(endPos.position, .6f).OnComplete(tryToShowChest);

        // The chest is hidden here and comes back only if the roll in tryToShowChest succeeds.
        chestObj.GetComponent<ChestButton>().hideShine();
        chestObj.SetActive(false);
        waterMark.SetActive(false);
    }

	public void rerty(){
        // Fades the panel to opaque over 0.4 s and only then restarts, so the reset happens behind
        // the fade.
        fadePanel.DOFade(1f, 0.4f).OnComplete(retryDelay);
	}

	public void retryDelay(){
		Game.state = Game.S_INGAME;
		MainMenuManager.Ins.retryWizard();
		resultMenu.SetActive(false);
        waterMark.SetActive(false);

        MainMenuManager.Ins.hideGold();

    }

    public void goToMainMenu(){
        Game.state = Game.S_MENUS;
        MainMenuManager.Ins.fadeToMainMenu();
        resultMenu.SetActive(false);
        waterMark.SetActive(false);

        MainMenuManager.Ins.hideGold();

    }

    public void tryToShowChest(){
        UnityAds_M.Ins.showInterstitial();

        backButton.SetActive(true);

        MainMenuManager.Ins.showGold();
        addGoldAnim();

        // Random.Range with ints excludes the upper bound, so this rolls 1 to 99. A
        // chestAppearRate of 30 shows the chest on 30 of the 99 values, and any rate of 99 or more
        // always shows it.
        int _goldChance = Random.Range(1, 100);

        if (_goldChance <= GeneralData.chestAppearRate){
            // Clearing rewardGiven lets WatchAdForCoins grant the reward again for this new chest.
            WatchAdForCoins.Ins.rewardGiven = false;

			chestObj.SetActive(true);
            ChestButton.Ins.resetChest();
		}

	}

    public void checkAds(){
        
    }

	public void onChestClick(){
		chestObj.GetComponent<Animator>().Play("Open");
	}

    public void shareToFacebook(){
        c_shareType = facebookType;
        shareStarted        = true;
        SoundFX.Ins.PlayGuiSnd();
        waterMark.SetActive(true);
        // Alpha 0 keeps the menu out of the capture while the watermark appears in it; doShare
        // reverses both.
        menuCanvasGroup.alpha = 0;
        ScreenTaker.instance.CaptureScreen(doShare, TextureFormat.RGB24);
    }

	public void shareToTwitter(){
        c_shareType = twitterType;
        shareStarted        = true;
        SoundFX.Ins.PlayGuiSnd();
        waterMark.SetActive(true);
        menuCanvasGroup.alpha = 0;
        ScreenTaker.instance.CaptureScreen(doShare, TextureFormat.RGB24);
	}

    public void openShareDialog(){
        c_shareType = shareType;
        shareStarted        = true;
        SoundFX.Ins.PlayGuiSnd();
        waterMark.SetActive(true);
        menuCanvasGroup.alpha = 0;

        ScreenTaker.instance.CaptureScreen(doShare, TextureFormat.RGB24);
    }
  
    public void doShare(Texture2D _text){
        blackPanel.SetActive(true);
        menuCanvasGroup.alpha = 1;
        waterMark.SetActive(false);

        string _shareText = LocalizationManager.Ins.GetLocalizedValue(LocKeys.SHARE_TEXT);
        string _finalShareText = string.Format(_shareText, LevelManager.Ins.mScore);
        _finalShareText = _finalShareText + " " + LocKeys.SHARE_LINK;

        Debug_M.Log("SHARE > " + _finalShareText);

        // c_shareType, set by the button that started the capture, picks the share route; any
        // other value shares nothing.
        switch (c_shareType)
        {
            case facebookType:
                shareStarted = true;
                UM_ShareUtility.FacebookShare(_finalShareText, _text);
                break;
            case twitterType:
                shareStarted = true;
                UM_ShareUtility.TwitterShare(_finalShareText, _text);
                break;
            case shareType:
                shareStarted = true;
                UM_ShareUtility.ShareMedia("Hi", _finalShareText, _text);
                break;
        }
    }

    public void giveShareCoins(){
        if (shareCoinsGiven)
            return;

        shareCoinsGiven = true;
        SoundFX.Ins.Play(SoundFX.Ins.giveCoinsAfterAd);
        DataManager.Ins.saveGold(GeneralData.SHARE_COINS_TO_GIVE);
        MainMenuManager.Ins.setGoldLabel();
    }

    public void addGoldAnim(){
        // Stays true until goldAnimCompleted clears it at the end of the tween.
        LootManager.Ins.isIncrementingGold = true;
        int _target = DataManager.Ins.getIntValue(DataManager.Ins.goldKey);
        // Starts the label at the total before this level's gold and tweens it up over 0.5 s,
        // refreshing the label on each update. For example, 150 saved with 30 earned shows 120 and
        // counts up to 150.
        mOldGold = _target - LootManager.Ins.levelGold;
        MainMenuManager.Ins.setGoldLabel(mOldGold);

        DOTween.To(() => mOldGold, x => mOldGold = x, _target, .5f).OnUpdate(updateGold).OnComplete(goldAnimCompleted);
    }

    public void updateGold(){
        MainMenuManager.Ins.setGoldLabel(mOldGold);
    }

    public void goldAnimCompleted(){
        LootManager.Ins.isIncrementingGold = false;
    }
}
