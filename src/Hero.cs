/*
 * Drives the player hero and mirrors every body animation onto the SetAdmin outfit layers so the
 * equipment moves with the body. Update clears the hit flash after hitTime, shows or hides set
 * particles by death state, and sets a common speed on the body and layer animators. playHitSnd
 * spends life through LevelManager, or pauses and offers Continue once life is 0. showGrave uses a
 * stored extra life to restart the round, or buries the hero. Defence blocks are consumed in
 * playAttkSnd.
 */
using UnityEngine;
using DG.Tweening;

public class Hero : MonoBehaviour {
    //--ANIMATOR
    [HideInInspector]
    public Animator     mAnimator;
    private SpriteRenderer mSpriteR;
    
    public  SetAdmin        mSetAdmin;
    public  StaffsMngr      mStaffMngr;
    public  HeroElements    mHeroElements;
    
    //--CHARACTER_SOUNDS
    [Header("Sounds")]
    public AudioClip    attkSnd;
    public AudioClip    hitSnd;
    
    //--ATTACK_EFFECT
    [Header("Attack Effect")]
    public Animator     attackVfxAnim;
    
    private bool        isDead;
    
    [Header("Grave")]
    public GameObject   grave;
    
    [Header("Life")]
    public int life;
    /// <summary>
    /// Set once showGrave has spent an extra life.
    /// </summary>
    public bool usedLife;
    
    private bool        isHitted;
    private float       hitTime = 0.15f;
    private float       immuneTime = 0.5f;
    private float       lastHitTime;
    
    private Renderer    mRender;

    private Tweener     movementTween;
    private Vector2     initPos;

    private bool        wasDisable;
    
    /// <summary>
    /// State names passed both to this animator and to SetAdmin, so every set animator needs states
    /// with the same names.
    /// </summary>
    private string      idleAnim        = "Idle";
    private string      attkAnim        = "Attack";
    private string      hitAnim         = "Hit";
    private string      entranceAnim    = "Entrance";
    private string      ssAnim          = "SS";
    
    private int idleStateValue;
	private int attackStateValue;
	private int ssStateValue;

    void Awake () {
        mAnimator       = GetComponent<Animator>();
        mSpriteR        = GetComponent<SpriteRenderer>();
        mRender         = GetComponent<Renderer>();
        mSetAdmin       = GetComponent<SetAdmin>();
        mStaffMngr      = GetComponent<StaffsMngr>();
        mHeroElements   = GetComponent<HeroElements>();
        
        initPos = transform.position;
		
		idleStateValue		= Animator.StringToHash("Base Layer.Idle");
		attackStateValue	= Animator.StringToHash("Base Layer.Attack");
		ssStateValue		= Animator.StringToHash("Base Layer.SS");
    }
	
	void Update () {
        if (isHitted) {
            if (Time.time > lastHitTime + hitTime) {
                stopHit ();
            }
        }

        // Runs every frame, so LevelManager receives a show or hide call each frame.
        if (isDead) {
            LevelManager.Ins.hideSetParticles();
        } else {
            LevelManager.Ins.showSetParticles();
        }

        // The tutorial freeze stops both the body and the outfit layers, then skips the speed
        // logic.
        if (TutorialManager.Ins.tutoBlockAnims) {
            mAnimator.speed = 0f;
            mSetAdmin.setAnimSpeed (0f);
            return;
        }
        
        // The SS state runs at 2x and Attack at 1.5x. Body and layers always get the same value.
        if (mAnimator.GetCurrentAnimatorStateInfo (0).fullPathHash == ssStateValue) {
            mAnimator.speed = 2f;
            mSetAdmin.setAnimSpeed (2f);
        } else if (mAnimator.GetCurrentAnimatorStateInfo (0).fullPathHash == attackStateValue || mAnimator.GetCurrentAnimatorStateInfo (0).fullPathHash == ssStateValue) {
            mAnimator.speed = 1.5f;
            mSetAdmin.setAnimSpeed (1.5f);
        } else {
            mAnimator.speed = 1f;
            mSetAdmin.setAnimSpeed (1f);
        }
    }

    public void setIdle () {
        mAnimator.Play (idleAnim);
        mSetAdmin.playAnim (idleAnim);

        mRender.material.SetFloat ("_FlashAmount", 0f);
    }

    public void startAttkAnim () {
        if (!Game.isIngame ()) {
            return;
        }

        if (isDead) {
            return;
        }

        mAnimator.Play (attkAnim);
        mSetAdmin.playAnim (attkAnim);
    }
    
    public void startHitAnim (int _dmgReceived) {
        if (!Game.isIngame ()) {
            return;
        }
        
        if (isDead) {
            return;
        }

        mAnimator.Play (hitAnim);
        mSetAdmin.playAnim (hitAnim);
    }

    public void playAttkSnd () {
        if (isDead) {
            return;
        }

        // A pending defence plays the shield and the current enemy's attack sound instead of this
        // attack. Clearing isDefending makes one defence block only one attack.
        if (Defence_M.Ins.isDefending) {
            SoundFX.Ins.Play (SoundFX.Ins.defenceSpell);
            SoundFX.Ins.Play (LevelManager.Ins.currentEnemy.attkSnd);
            
            Defence_M.Ins.shieldAnim.Play ("ShieldSpell");
            Defence_M.Ins.isDefending = false;
        } else {
            SoundFX.Ins.Play (attkSnd);
            // The effect state is selected by Game.getHeroId(), so each hero id needs a matching
            // state in attackVfxAnim.
            attackVfxAnim.Play (Game.getHeroId ());
        }
    }
    
    public void playHitSnd () {
        if (!Game.isIngame ()) {
            return;
        }
        
        if (isDead) {
            return;
        }
        
        // With life left, the loss is handled by LevelManager. At 0, the animation freezes and the
        // continue offer appears.
        if (life > 0) {
            LevelManager.Ins.decreaseLife ();
        } else {
            pauseAnimation ();
            callContinue ();
        }
        
        SoundFX.Ins.Play (hitSnd);
        
        lastHitTime = Time.time;
        isHitted    = true;

        // The outfit layers flash and are hidden during the hit. stopHit reverses both.
        mSetAdmin.setHit ();
        mSetAdmin.hideSet ();

        mRender.material.SetFloat ("_FlashAmount", 1f);
    }
    
    public void callContinue () {
        Continue.Ins.showContinue ();
    }
    
    public void stopHit () {
        isHitted    = false;
        mSetAdmin.removeHit ();
        mSetAdmin.showSet ();

        mRender.material.SetFloat ("_FlashAmount", 0f);
    }
    
    public bool getDeadStatus () {
        return isDead;
    }

    public void setDeadStatus (bool _status) {
        isDead = _status;
    }

    public void showGrave () {
        // Example: life 1 becomes 0, the hero returns to idle and the round restarts. A later call
        // at 0 marks the hero dead and shows the grave.
        if (life > 0) {
            life--;
            setIdle ();
            usedLife = true;
            LevelManager.Ins.startRound ();
        } else {        
            setDeadStatus (true);
            grave.SetActive (true);
            mSetAdmin.hideSet ();
            
            SoundFX.Ins.Play (SoundFX.Ins.graveSnd);
        }
    }
    
    public void hideGrave () {
        grave.SetActive (false);
    }
    
    public void activateSS () {
        mAnimator.Play (ssAnim);
        mSetAdmin.playAnim (ssAnim);
    }

    public void deactivateSS () {
        mAnimator.Play (idleAnim);
        mSetAdmin.playAnim (idleAnim);
    }

    public void pauseAnimation () {
        mAnimator.speed = 0f;
    }
    
    public void callResult () {
        // Invoke by method name, showing the defeat screen after 0.6 s.
        Invoke ("showResult", 0.6f);
    }

    public void showResult () {
        ResultScreen.Ins.showResultScreen ("Defeat");
    }

    public void reset () {
        mSetAdmin.showSet ();

        // Stops any running move without completing it, then snaps back to the position captured
        // in Awake.
        movementTween.Kill (false);
        transform.position = initPos;
        
        isDead = false;
        mAnimator.Play (idleAnim);
        mSetAdmin.playAnim (idleAnim);
    }

    public void playEntrance () {
        mAnimator.Play (entranceAnim);
        mSetAdmin.playAnim (entranceAnim);
    }

    public void playAnim (string _key) {
        mAnimator.Play (_key);
        mSetAdmin.playAnim (_key);
    }
}
