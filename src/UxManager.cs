/*
 * Runs timed UI sequences with DOTween: a white screen flash, an SS label that enters, shakes the
 * camera and exits, a best-score label that fades in and out, a new-base announcement, and a
 * repeating danger label that ends by calling the boss. Each stage starts the next from a tween
 * OnComplete callback or a delayed Invoke. The active tween is stored so that resetLabels can kill
 * it and cancel pending invokes before hiding every label.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UxManager : MonoBehaviour
{
    public static UxManager Ins;


    [Header("Flash")]
    public GameObject whiteFlashObj;
    public Image whiteFlash;

    [Header("Soul Strike")]
    public Transform ssLabel;
    public Transform ssInitPos;
    public Transform ssEndPos;
    public Transform ssEndPosLeft;
    private Vector3 ssLabelInitPos;

    [Header("Best Score")]
    public Image bestScoreLabel;
    public Transform bestScoreInitPos;
    public Transform bestScoreEndPos;
    private Vector3 bestScoreLabelInitPos;

    [Header("New Base")]
    public bool isNewBaseActive = false;
    public Transform newBaseSpellArea;
    public Transform newBaseSpellAreaInitPos;
    public Transform newBaseSpellAreaEndPos;
    public Transform newBaseLabel;
    public Transform newBaseInitPos;
    public Transform newBaseEndPos;
    public Transform newBaseExitPos;

    [Header("New Base - Spell Area Sprites")]
    public Sprite sprtBase4;
    public Sprite sprtBase5;
    public Sprite sprtBase6;
    public Sprite sprtBase7;
    public Sprite sprtBase8;

    [Header("Danger Label")]
    public Image dangerLabel;
    public int dangerLabelCounter = 0;

    Tween ssLabelTween;
    Tween bestLabelTween;
    Tween newBaseLabelTween;
    Tween dangerLabelTween;

    public float dangerLabelFadeTime = 0.4f;
    public int dangerLabelTimes = 4;

    void Awake()
    {
        Ins = this;

        ssLabelInitPos = ssLabel.position;
    }


    public void resetLabels() {
        ssLabelTween.Kill();
        bestLabelTween.Kill();
        newBaseLabelTween.Kill();
        dangerLabelTween.Kill();

        // Cancels pending stage starts, so a sequence stopped midway does not resume after the
        // reset.
        CancelInvoke("exitSsLabel");
        CancelInvoke("deactivateBestScoreLabel");
        CancelInvoke("enterNewSpellArea");

        bestScoreLabel.gameObject.SetActive(false);
        ssLabel.gameObject.SetActive(false);
        newBaseLabel.gameObject.SetActive(false);
        newBaseSpellArea.gameObject.SetActive(false);
        dangerLabel.gameObject.SetActive(false);
    }

	public void activateScreenFlash() {
        whiteFlashObj.SetActive(true);
        // The zero-duration fade sets alpha to 1 at once; the second tween then fades to 0 over
        // 0.55 s and hides the object.
        whiteFlash.DOFade(1, 0);
        whiteFlash.DOFade(0, 0.55f).OnComplete(deactivateScreenFlash);
    }

    public void deactivateScreenFlash() {
        whiteFlashObj.SetActive(false);
    } 

    public void activateSsLabel() {
        ssLabel.position = ssInitPos.position;
        ssLabel.gameObject.SetActive(true);
        ssLabelTween = ssLabel.DOMove(ssEndPos.position, .5f).SetEase(Ease.Linear).OnComplete(ssLabelWaitToExit);
        // The tween chain of 0.5 s in, 1 s wait and 0.5 s out takes about 2 s, so this later
        // endSsLabel call usually finds the label hidden, which its activeInHierarchy check
        // allows.
        Invoke("endSsLabel", 3.5f);
    }

    public void ssLabelWaitToExit() {
        activateScreenFlash();
        CameraShake.Ins.start2Shake(0.25f);
        SoundFX.Ins.Play(SoundFX.Ins.ssSnd);
        Invoke("exitSsLabel", 1);
    }

    public void exitSsLabel() {
        ssLabel.gameObject.SetActive(true);
        ssLabelTween = ssLabel.DOMove(ssEndPosLeft.position, .5f).SetEase(Ease.Linear).OnComplete(endSsLabel);
    }

    public void endSsLabel() {
        if (ssLabel.gameObject.activeInHierarchy)
            ssLabel.gameObject.SetActive(false);
    }

    public void activateBestScoreLabel(){
        bestScoreLabel.gameObject.SetActive(true);
        // Alpha is set to 0 at once so that the 0.3 s fade-in runs alongside the 0.3 s move; only
        // the move's completion continues the sequence.
        bestScoreLabel.DOFade(0, 0);
        bestScoreLabel.transform.position = bestScoreInitPos.position;
        bestScoreLabel.DOFade(1, 0.3f);
        bestLabelTween = bestScoreLabel.transform.DOMove(bestScoreEndPos.position, 0.3f).OnComplete(bestScoreWaitToExit);
    }

    public void bestScoreWaitToExit(){
        Invoke("deactivateBestScoreLabel", 1);
        SoundFX.Ins.Play(SoundFX.Ins.bestScoreSnd);
    }

    public void deactivateBestScoreLabel(){
        bestLabelTween = bestScoreLabel.DOFade(0, 0.2f).OnComplete(bestScoreComplete);
    }

    public void bestScoreComplete() {
        bestScoreLabel.gameObject.SetActive(false);
    }

    public void activateNewBaseLabel() {
        CameraShake.Ins.setCamPos();
        newBaseLabel.position = newBaseInitPos.position;
        newBaseLabel.gameObject.SetActive(true);
        // Only bases 5 to 8 have an animator state; for any other base no state is played.
        switch (Game.c_Base)
        {
            case Game.BASE_5:
                newBaseLabel.GetComponent<Animator>().Play("Base5");
                break;
            case Game.BASE_6:
                newBaseLabel.GetComponent<Animator>().Play("Base6");
                break;
            case Game.BASE_7:
                newBaseLabel.GetComponent<Animator>().Play("Base7");
                break;
            case Game.BASE_8:
                newBaseLabel.GetComponent<Animator>().Play("Base8");
                break;
        }
        // The sequence continues with flash and sound, then enterNewSpellArea 0.5 s later, then
        // exitNewBase, then endNewBase; newBaseLabelTween is reassigned at each tween step, so
        // resetLabels kills whichever step is running.
        newBaseLabelTween = newBaseLabel.DOMove(newBaseEndPos.position, 0.2f).SetEase(Ease.Linear).OnComplete(NewBaseWaitToExit);
    }

    public void NewBaseWaitToExit() {
        activateScreenFlash();
        SoundFX.Ins.Play(SoundFX.Ins.newBaseSnd);
        Invoke("enterNewSpellArea", 0.5f);
    }

    public void enterNewSpellArea() {
        // isNewBaseActive stays true from here until endNewBase.
        isNewBaseActive = true;
        RingMngr.Ins.setNormal();
        setNewSpellAreaSprite();
        newBaseSpellArea.position = newBaseSpellAreaInitPos.position;
        newBaseSpellArea.gameObject.SetActive(true);
        newBaseLabelTween = newBaseSpellArea.DOMove(newBaseSpellAreaEndPos.position, 0.5f).OnComplete(exitNewBase);
    }

    public void exitNewBase() {
        RingMngr.Ins.flash();
        newBaseLabel.gameObject.SetActive(true);
        newBaseLabelTween = newBaseLabel.DOMove(newBaseExitPos.position, 0.5f).SetEase(Ease.Linear).OnComplete(endNewBase);
    }

    public void endNewBase() {
        isNewBaseActive = false;
        RingMngr.Ins.setNormal();
        newBaseLabel.gameObject.SetActive(false);
        newBaseSpellArea.gameObject.SetActive(false);
        newBaseSpellArea.position = newBaseSpellAreaInitPos.position;
        // The flag is cleared and the base elements are applied before an enemy is taken from the
        // pool.
        BaseManager.Ins.baseChanged = false;
        BaseManager.Ins.setBaseElements();
        LevelManager.Ins.getPooledEnemy();
    }

    public void setNewSpellAreaSprite() {
        // The ring image list is indexed by Game.c_Base - 1, so base 6 uses index 5.
        newBaseSpellArea.GetComponent<SpriteRenderer>().sprite = LevelManager.Ins.CurrentHero.mHeroElements.ringImageList[Game.c_Base - 1];
    }

    public void showDangerLabel() {
        dangerLabel.gameObject.SetActive(true);
        CardsManager.Ins.cCard.flipCard();
        dangerLabelFadeIn();
    }

    public void dangerLabelFadeIn() {
        // Counts up on each fade-in; with dangerLabelTimes at 4, the label pulses four times, and
        // the fifth call hides it and calls the boss.
        dangerLabelCounter++;
        if (dangerLabelCounter > dangerLabelTimes)
        {
            dangerLabel.gameObject.SetActive(false);
            BossManager.Ins.callBoss();
            return;
        }
        dangerLabelTween = dangerLabel.DOFade(1, dangerLabelFadeTime).OnComplete(dangerLabelWait);
    }

    public void dangerLabelWait()
    {
        SoundFX.Ins.Play(SoundFX.Ins.dangerSnd);
        // Holds at full alpha for 0.4 s before fading out, after which dangerLabelFadeIn runs
        // again.
        Invoke("dangerLabelFadeOut", 0.4f);
    }

    public void dangerLabelFadeOut()
    {
        dangerLabelTween = dangerLabel.DOFade(0, dangerLabelFadeTime).OnComplete(dangerLabelFadeIn);
    }
}
