/*
 * Runs one fighting character, mostly as the enemy, with LevelManager, SSManager, Defence_M and
 * the tutorial. moveToFight tweens it to figthPos, and the tween's completion calls startRound.
 * startAttkAnim and startHitAnim only choose animator states. playAttkSnd and playHitSnd do the
 * actual effects. playHitSnd takes life through decreaseLife, which reports either enemyKilled or,
 * 0.35 s later, enemyDamaged followed by a new round. Update clears the hit flash after hitTime
 * and sets the animator speed each frame.
 */
using UnityEngine;
using DG.Tweening;

public class Character : MonoBehaviour {
    //--ANIMATOR
    [HideInInspector]
    public Animator mAnimator;
    private SpriteRenderer mSpriteR;
    
    //--CHARACTER_DATA
    [Header("Data")]
    public int  dataId;
    public int  totalLife;
    public int  life;
    public int  score;
    public int  maxGold;

    //--CHARACTER_ATTACK
    [Header("Attack")]
    public int  attkPower;
    
    //--CHARACTER_SOUNDS
    [Header("Sounds")]
    public AudioClip    attkSnd;
    public AudioClip    hitSnd;
    
    //--ATTACK_EFFECT
    [Header("Attack Effect")]
    public Animator     attackVfxAnim;
    
    public bool isHero;
    private int hittedDmg;
    
    public bool activateDust = true;
    
    private bool isDead;
    /// <summary>
    /// Captured in Awake. revive and reset move the character back to this spot.
    /// </summary>
    private Vector2 initPos;
    public bool isGoingToPos = true;
    public bool isOnPos;
    public Transform figthPos;
    
    [Header("Grave")]
    public GameObject   grave;
    public Animator     dustStop;
    
    private bool    isHitted;
    /// <summary>
    /// Length of the white flash in seconds. A hit at Time.time 10.0 is cleared by Update on the
    /// first frame after 10.15.
    /// </summary>
    private float   hitTime = 0.15f;
    private float   immuneTime = 0.5f;
    private float   lastHitTime;
    
    private Renderer        mRender;

    /// <summary>
    /// Duration in seconds of the walk to figthPos. moveToFight uses arrivalSpeedSS instead while
    /// SSManager is active.
    /// </summary>
    private float   arrivalSpeed = 0.8f;
    private float   arrivalSpeedSS = 0.4f;

    private Tweener movementTween;
    
    private int onHitStateVal;
	private int onDeadStateVal;

    void Awake () {
        mAnimator   = GetComponent<Animator>();
        mSpriteR    = GetComponent<SpriteRenderer>();
        mRender     = GetComponent<Renderer>();
        
        initPos     = transform.position;
    }

	void Start () {
        setupLife();
		
		// Full-path hashes, so that Update can compare them with fullPathHash.
		onHitStateVal		= Animator.StringToHash("Base Layer.Hit");
		onDeadStateVal		= Animator.StringToHash("Base Layer.Dead");
    }
	
	void Update() {
        if (isHitted) {
            if (Time.time > lastHitTime + hitTime) {
                stopHit ();
            }
        }

        // The tutorial freeze sets speed to 0 and skips the rest of Update, so the speed stays 0
        // until the flag clears.
        if (TutorialManager.Ins.tutoBlockAnims) {
            mAnimator.speed = 0f;
            return;
        }
        
        // While defending, Update leaves the speed alone, so the 0 set in playAttkSnd keeps the
        // attack frozen.
        if (Defence_M.Ins.isDefending) {
            return;
        }
        
        // The Hit and Dead states play at 1.5x speed. Every other state plays at normal speed.
        if (mAnimator.GetCurrentAnimatorStateInfo (0).fullPathHash == onHitStateVal || mAnimator.GetCurrentAnimatorStateInfo (0).fullPathHash == onDeadStateVal) {
            mAnimator.speed = 1.5f;
        } else {
            mAnimator.speed = 1f;
        }
	}

    public void setData (int _life, int _score, int _gold) {
        totalLife = _life;
        score = _score;
        maxGold = _gold;

        // Life is refilled to the new total, so calling setData mid-fight fully heals the
        // character.
        life = totalLife;
    }                                                      
    
    public void startAttkAnim () {
        if (!Game.isIngame ()) {
            return;
        }

        if (isDead) {
            return;
        }

        mAnimator.Play("Attack");
    }
    
    public void startHitAnim (int _dmgReceived) {
        if (!Game.isIngame ()) {
            return;
        }
        
        if (isDead) {
            return;
        }

        mAnimator.Play("Hit");
        hittedDmg = _dmgReceived;

    }

    public void playAttkSnd () {
        if (isDead) {
            return;
        }

        // During a defence the attack is handed to Defence_M and the animator is frozen. No attack
        // sound or effect plays.
        if (Defence_M.Ins.isDefending) {
            Defence_M.Ins.startDefenceEvent();
            
            mAnimator.speed = 0f;
        } else {
            SoundFX.Ins.Play (attkSnd);
            attackVfxAnim.Play ("Attack");
        }
    }
    
    public void playHitSnd () {
        if (!Game.isIngame ()) {
            return;
        }
        
        if (isDead) {
            return;
        }
        
        SoundFX.Ins.Play (hitSnd);
        
        // Base damage is 1. Random.Range(0, 101) on ints yields 0 to 100. If STAFF_POWER_RANDOM
        // were 30, then 30 of the 101 outcomes would double the damage when the hero owns the
        // power staff.
        int _val = 1;
        
        if (LevelManager.Ins.CurrentHero.mStaffMngr.haveStaff (Game.STAFF_POWER_VAL)) {
            if (Random.Range (0, 101) < GeneralData.STAFF_POWER_RANDOM) {
                _val = 2;
            }
        }
        
        decreaseLife (_val);

        // The same amount, 1 or 2, is credited to SSManager.
        SSManager.Ins.incrementSS (_val);
        
        lastHitTime = Time.time;
        isHitted    = true;

        // Turns on the shader flash. stopHit sets it back to 0.
        mRender.material.SetFloat ("_FlashAmount", 1f);
    }

    public void revive () {
        // With no enemies left, revive does nothing. Otherwise it resets the character, hides the
        // object and asks LevelManager for the next enemy.
        if (LevelManager.Ins.enemyCount <= 0) {
            return;
        }
        
        transform.position = initPos;
        
        isDead = false;
        life = totalLife;
        mAnimator.Play ("Run");
        isGoingToPos = true;
        gameObject	.SetActive (false);
        
        LevelManager.Ins.callNextEnemy ();
    }

    public void reset () {
        mAnimator.SetBool ("Dead", false);
        
        isOnPos = false;

        isGoingToPos = true;
        
        // Kill(false) stops a running walk without completing it, so its OnComplete (startRound)
        // does not fire.
        movementTween.Kill (false);
        transform.position = initPos;
        
        isDead = false;
        life = totalLife;
        mAnimator.Play ("Idle");
    }
    
    public void setupLife () {
        life = totalLife;
    }
    
    public void decreaseLife (int _dmg) {
        // The test option drops life straight to 0. The label still shows _dmg.
        if (TestConfig.Ins.oneShootSpell) {
            life = 0;
        } else {
            life -= _dmg;
        }
        
        LevelManager.Ins.showDamageLabel(_dmg);
        
        // Example: life 3 and a hit of 1 leaves life 2, so waitAfterDamage runs after 0.35 s. A
        // hit of 2 at life 2 reaches 0 and reports a kill.
        if (life <= 0) {
            mAnimator.SetBool ("Dead", true);
            isDead = true;

            LevelManager.Ins.enemyKilled();
        } else {
            Invoke ("waitAfterDamage", 0.35f);
        }
    }
    
    public void waitAfterDamage () {
        isDead = false;
        startRound ();
        LevelManager.Ins.enemyDamaged ();
    }
    
    public void stopHit () {
        // The death sound is deferred until the hit flash ends.
        if (isDead) {
            SoundFX.Ins.Play (SoundFX.Ins.enemyDeath);
        }
        
        isHitted = false;
        mRender.material.SetFloat ("_FlashAmount", 0f);
    }
    
    public bool getDeadStatus () {
        return isDead;
    }

    public void setDeadStatus (bool _status) {
        isDead = _status;
    }
    
    public void moveToFight () {
        if (!Game.isIngame ()) {
            return;
        }

        isGoingToPos = true;
        
        mAnimator.Play ("Run");

        float _speed = 0f;

        if (SSManager.Ins.isActive ()) {
            _speed = arrivalSpeedSS;
        } else {
            _speed = arrivalSpeed;
        }

        // Linear move. On arrival, startRound marks the character as in position.
        movementTween = transform.DOMove (figthPos.position, _speed).SetEase(Ease.Linear).OnComplete(startRound);
    }

    /// <summary>
    /// Sets position flags, resets the card and starts LevelManager's round before the in-game
    /// check. Only the dust effect depends on being in game.
    /// </summary>
    public void startRound () {
        isOnPos = true;
        isGoingToPos = false;
        
        mAnimator.Play ("Idle");

        CardsManager.Ins.cCard.flipEnd ();
        
        LevelManager.Ins.startRound();
        
        if (!Game.isIngame ()) {
            return;
        }
        
        if (activateDust) {
            dustStop.Play ("DustStop");
        }
    }
}
