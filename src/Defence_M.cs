/*
 * Runs the defence event: a label slides in and out, then the player taps a button to fill a bar
 * before the spell timer runs out. checkForDefenceEvent decides whether a defence happens, and
 * startDefenceEvent starts the label animation. The label's exit callback leads to initTapDefence,
 * and onTapButtonClick then counts taps until the bar is full. A separate self-rescheduling loop,
 * startPointAnim, replays the spell's valid nodes as dots until cancelAnim or onDefenceFail stops
 * it. The class shares counters and flags with LevelManager and TutorialManager through their
 * singletons, and reset must run before each new event to clear that state.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;

public class Defence_M : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts reach the latest instance through it.
    /// </summary>
    public static Defence_M Ins = null;

    [Header("Tap mechanic elements")]
    public Transform tapButtonPos;
    public Image tapHand;
    public bool tapHandOn = false;
    public GameObject tapButton;
    public GameObject fillSprite;
    /// <summary>
    /// Taps counted so far in the current event; cleared when the bar completes, on reset and on
    /// fail.
    /// </summary>
    public int tapsIter;
    public int tapsToFill = 1;
    public Transform tapFillInitPos;
    public Transform tapFillFinalPos;
    /// <summary>
    /// Vertical distance the fill sprite moves per tap, recomputed by initTapDefence.
    /// </summary>
    public float tapFillIncrements;

    [Header("Num labels")]
    public List<TextMeshPro> numLabelList;

    [Header("Defence Dot")]
    public GameObject defenceDotGlow;
    public GameObject defenceDot;

    [Header("Label Anim Pos")]
    public Transform defLabelInit;
    public Transform defLabelEndFirst;
    public Transform defLabelEnd;

    [Space(20f)]
    public UnityEngine.UI.Image defenceLabel;
    public bool isDefending;
    public Animator shieldAnim;
    private float fadeTime = 0.8f;
    public float invokeWait = 0.5f;
    public float invokeLongWait = 1f;
    public Tweener labelTween;
    public int defenceCount = 0;
    List<GameObject> spellDotList;
    /// <summary>
    /// Index into LevelManager.Ins.mValidNodes of the next node for startPointAnim to show; wraps
    /// to 0 after the last node.
    /// </summary>
    public int dotsIter = 0;
    /// <summary>
    /// Total nodes animated since reset, never wrapped, so it can exceed the node count after a
    /// full cycle.
    /// </summary>
    public int dotsAnimCount = 0;
    bool countStarted = false;
    bool canDecreaseTime = false;
    public bool blockDefenceCardFlip = false;

    int currentVertex;

    public static bool tutoViewed = false;
    public bool isTutoActive = false;
    public bool canShowTuto = false;

    public float defenceTime = 0f;

    public float defenceTime_Base4;
    public float defenceTime_Base5;
    public float defenceTime_Base6;
    public float defenceTime_Base7;
    public float defenceTime_Base8;
    public int defenceMaxLines = 0;


    private void Awake()
    {
        Ins = this;
        spellDotList = new List<GameObject>();
    }

    /// <summary>
    /// Called every 0.2s by InvokeRepeating while the tutorial hand is shown, so toggling the alpha
    /// between transparent and opaque makes it blink.
    /// </summary>
    public void handBlink()
    {
        if (tapHandOn)
        {
            tapHand.color = new Color(255f, 255f, 255f, 0f);
        }
        else if (!tapHandOn)
        {
            tapHand.color = new Color(255f, 255f, 255f, 255f);
        }
        tapHandOn = !tapHandOn;
    }

    /// <summary>
    /// Level 0 shares the base-4 time; any level outside these cases leaves defenceTime at its
    /// previous value.
    /// </summary>
    public void setDefenceTime()
    {
        switch (Game.c_Level)
        {
            case 0:
            case Game.LEVEL_BASE_4: defenceTime = defenceTime_Base4;
                break;
            case Game.LEVEL_BASE_5: defenceTime = defenceTime_Base5;
                break;
            case Game.LEVEL_BASE_6: defenceTime = defenceTime_Base6;
                break;
            case Game.LEVEL_BASE_7: defenceTime = defenceTime_Base7;
                break;
            case Game.LEVEL_BASE_8: defenceTime = defenceTime_Base8;
                break;
        }
    }

    /// <summary>
    /// In the tutorial the spell timer is not started here, and the hand blinks instead.
    /// </summary>
    public void initTapDefence()
    {
        if (TutorialManager.Ins.canShowDefenceTuto())
        {
            tapHand.gameObject.SetActive(true);
            InvokeRepeating("handBlink", 0f, .2f);
        }

        canDecreaseTime = false;
        countStarted = true;
        if (!TutorialManager.Ins.canShowDefenceTuto())
        {
            setDefenceTime();
            LevelManager.Ins.startSpellTime(defenceTime);
        }

        tapButton.transform.position = tapButtonPos.position;
        tapButton.SetActive(true);

        fillSprite.transform.position = tapFillInitPos.transform.position;
        fillSprite.SetActive(true);

        // Example: the fill points at y 0 and 3 with tapsToFill 3 give a step of 1.
        tapFillIncrements = (tapFillFinalPos.transform.position.y - tapFillInitPos.transform.position.y) / tapsToFill;
    }

    /// <summary>
    /// With tapsToFill 3, the first two taps raise the bar two steps, and the third clears the UI
    /// and reports success 0.3s later (0.75 × 0.4), after the ring flash.
    /// </summary>
    public void onTapButtonClick()
    {
        tapsIter++;
        if (tapsIter >= tapsToFill)
        {
            tapButton.SetActive(false);
            fillSprite.SetActive(false);
            tapHand.gameObject.SetActive(false);
            CancelInvoke("handBlink");
            tapsIter = 0;
            RingMngr.Ins.flash();
            Invoke("defenceSuccesDelay", .75f * .4f);
        }
        else
        {
            SoundFX.Ins.PlayGuiSnd();
            increaseTapBar();
        }
    }

    public void defenceSuccesDelay()
    {
        LevelManager.Ins.defenceSucces();
    }

    public void increaseTapBar()
    {
        Vector3 dest = fillSprite.transform.position; 
        dest.y += tapFillIncrements; 
        fillSprite.transform.position = dest;
    }

    public void reset()
    {
        defenceCount = 0;
        dotsIter = 0;
        dotsAnimCount = 0;
        countStarted = false;
        canDecreaseTime = false;
        defenceDotGlow.SetActive(false);
        defenceDot.SetActive(false);

        tapButton.SetActive(false);
        fillSprite.SetActive(false);
        tapHand.gameObject.SetActive(false);
        CancelInvoke("handBlink");
        tapsIter = 0;
    }

    /// <summary>
    /// While SSManager is active the counter is not advanced. The first counted call never defends,
    /// and later calls defend when Random.Range(0,100) falls in 0–33, which is 34 of 100 outcomes,
    /// or whenever the test flag is on.
    /// </summary>
    public bool checkForDefenceEvent()
    {
        if (SSManager.Ins.isActive()) return false;
        defenceCount++;
        if (defenceCount <= 1) return false;
        if (Random.Range(0,100) < 34 || TestConfig.Ins.alwaysDefend)
        {
            isDefending = true;
            blockDefenceCardFlip = true;
            return true;
        }
        return false;
    }

    public void startDefenceEvent()
    {
        reset();
        labelGoToInitPos();
    }

    /// <summary>
    /// Sequence: the label moves to its first stop in 0.3s, which fires the announce sound and
    /// flash. At 0.8s it moves to the end while fading over 0.4s, and its completion starts the tap
    /// phase.
    /// </summary>
    public void labelGoToInitPos()
    {
        BaseManager.Ins.hideSpellDots();
        defenceLabel.gameObject.transform.position = defLabelInit.position;
        // A zero-duration fade restores full alpha, since the previous exit faded the label to 0.
        defenceLabel.DOFade(1f, 0f);
        defenceLabel.gameObject.SetActive(true);
        labelTween = defenceLabel.transform.DOMove(defLabelEndFirst.position, 0.3f).OnComplete(labelMovementWait);
        Invoke("labelGoToExitPos", 0.8f);
    }

    public void labelMovementWait()
    {
        SoundFX.Ins.Play(SoundFX.Ins.defenseAnnounce);
        UxManager.Ins.activateScreenFlash();
    }

    public void labelGoToExitPos()
    {
        labelTween = defenceLabel.transform.DOMove(defLabelEnd.position, 0.4f).OnComplete(onLabelComplete);
        defenceLabel.DOFade(0, 0.4f);
    }

    public void onLabelComplete()
    {
        defenceLabel.gameObject.SetActive(false);
        initTapDefence();
        RingMngr.Ins.setNormal();
    }

    /// <summary>
    /// Persists that the defence tutorial was seen and stops the dot replay loop.
    /// </summary>
    public void onDefenceSuccess()
    {
        DataManager.Ins.saveIntValue(DataManager.KEY_DEFENCE_TUTO_VIEWED, 1);
        defenceLabel.gameObject.SetActive(false);
        CancelInvoke("startPointAnim");
    }

    public void onDefenceFail()
    {
        CancelInvoke("startPointAnim");
        defenceLabel.gameObject.SetActive(false);
        tapButton.SetActive(false);
        fillSprite.SetActive(false);
        tapHand.gameObject.SetActive(false);
        CancelInvoke("handBlink");
        tapsIter = 0;
        isDefending = false;
    }

    /// <summary>
    /// Each call shows one node and schedules itself again, so the loop runs until cancelAnim,
    /// onDefenceSuccess or onDefenceFail cancels it, or until the tutorial branch returns early.
    /// </summary>
    public void startPointAnim()
    {
        // The timer restarts only once more than one full pass of nodes has been animated while no
        // count is running; countStarted is cleared by reset and set by initTapDefence.
        if(dotsAnimCount > LevelManager.Ins.mValidNodes.Length && !countStarted)
        {
            canDecreaseTime = true;
        }
        if (canDecreaseTime && !TutorialManager.Ins.canShowDefenceTuto()) { // condicion para que arranque otra vez el timer
            canDecreaseTime = false;
            countStarted = true;
            setDefenceTime();
            LevelManager.Ins.startSpellTime(defenceTime);
        }

        BaseManager.Ins.hideSpellDots();
        defenceDotGlow.SetActive(false);
        defenceDot.SetActive(false);

        // The first node is marked with the separate dot and its glow animation, and later nodes
        // re-enable their own spell dot. Node values are treated as 1-based, hence the minus one.
        if (dotsIter == 0)
        {
            // canShowTuto becomes true only after a full pass, so the tutorial hand appears at the
            // start of the second pass. Returning skips the reschedule, which stops the loop.
            if (TutorialManager.Ins.canShowDefenceTuto() && canShowTuto) //If is tutorial defend, show hand entrance and stop animation
            {
                TutorialManager.Ins.fadeHandEntrance();
                canShowTuto = false;
                return;
            }
            else
            {
                defenceDot.transform.position = spellDotList[LevelManager.Ins.mValidNodes[dotsIter] - 1].transform.position;
                defenceDotGlow.transform.position = spellDotList[LevelManager.Ins.mValidNodes[dotsIter] - 1].transform.position;
                defenceDot.SetActive(true);
                defenceDotGlow.SetActive(true);
                defenceDotGlow.GetComponent<Animator>().Play("Dot");
                SoundFX.Ins.Play(SoundFX.Ins.newSpell);
            }

        }
        else
        {
            spellDotList[LevelManager.Ins.mValidNodes[dotsIter] - 1].SetActive(true);
            spellDotList[LevelManager.Ins.mValidNodes[dotsIter] - 1].GetComponent<SpriteRenderer>().color = BaseManager.Ins.colorAlphaFull;
            SoundFX.Ins.Play(SoundFX.Ins.newSpell);
        }

        if(TutorialManager.Ins.canShowDefenceTuto())
        {
            // Needs at least as many labels as valid nodes.
            numLabelList[dotsIter].DOFade(1f, 0.2f);
        }
        dotsIter++;
        dotsAnimCount++;

        float executeWait = invokeWait;
        // After the last node, the dots are cleared after invokeWait, and the next pass starts
        // after the longer wait. In the tutorial, drawing is unblocked only once gesAnimCounter
        // exceeds 2.
        if(dotsIter >= LevelManager.Ins.mValidNodes.Length)
        {
            Invoke("cleanAfterShowAll", invokeWait);
            executeWait = invokeLongWait;
            dotsIter = 0;
            if (TutorialManager.Ins.canShowDefenceTuto())
            {
                if(TutorialManager.Ins.gesAnimCounter > 2)
                {
                    LevelManager.Ins.blockDrawArea = false;
                }
            }
            else
            {
                LevelManager.Ins.blockDrawArea = false;
            }
            canShowTuto = true;
        }
        
        Invoke("startPointAnim", executeWait);
    }

    public void cleanAfterShowAll()
    {
        BaseManager.Ins.hideSpellDots();
        defenceDotGlow.SetActive(false);
        defenceDot.SetActive(false);
    }

    public void cancelAnim()
    {
        BaseManager.Ins.hideSpellDots();
        defenceDotGlow.SetActive(false);
        defenceDot.SetActive(false);
        CancelInvoke("startPointAnim");
    }
}
