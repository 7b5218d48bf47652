/*
 * Runs the round loop of a shape-drawing battle. It picks a target node shape, drains a DOTween
 * timer slider, and checks the nodes the player draws. A match makes the hero attack; a wrong
 * shape or a timeout leads to the enemy attacking, and each outcome restarts through a countdown.
 * The steps are chained with Invoke by method-name strings, so renaming any invoked method breaks
 * its call without a compile error. The flags isWaitingForSpell, isHeroAttacking,
 * isEnemyAttacking, isDecreasingSS and blockDrawArea carry round state between these callbacks. In
 * SS mode one slider tween is paused and resumed across rounds instead of being rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other components reach this instance through it; with several
    /// instances, the last one to wake wins.
    /// </summary>
    public static LevelManager Ins;
    public int mScore;
    /// <summary>
    /// Display value that addScoreAnim tweens toward mScore; the counter text shows this, not
    /// mScore.
    /// </summary>
    int mOldScore;
    [SpaceAttribute(20)]
    int countDownTime = 3;
    /// <summary>
    /// Value the slider is refilled to before each timed round; every timer tween drives it down to
    /// 0.
    /// </summary>
    int timeMax = 100;

    /// <summary>
    /// Each row is read by getSpellTime as [base value, line count, time in ms], using the
    /// HERO_*_POS indexes below.
    /// </summary>
    public List<List<int>> heroDataList;
    public List<List<int>> spellData;
    public int spellBase;
    int spellLines;
    public float spellTime;

    [HeaderAttribute("Characters")]
    public GameObject witch;
    Hero currentHero;
    public Character currentEnemy;
    public TextMeshPro damageLabel;
    public Animator lightningEffect;

    [HeaderAttribute("Camera")]
    public GameObject cam;

    [HeaderAttribute("GUI Reference")]
    public Slider timeSlider;
    public Text toDrawText;

    public bool blockDrawArea = true;
    /// <summary>
    /// Left uninitialized, so it is 0, the first column of each heroDataList row.
    /// </summary>
    int HERO_BASE_POS;
    int HERO_LINES_POS = 1;
    int HERO_TIME_POS = 2;

    public bool isWaitingForSpell;
    [HeaderAttribute("Checks")]
    public List<GameObject> lifeList;
    [HeaderAttribute("Extra Lifes")]
    public List<GameObject> heartList;
    public SpriteRenderer heartDrop;
    public Transform heartInitPos;

    public bool isHeroAttacking;
    public bool isEnemyAttacking;

    public bool isGameOver;

    /// <summary>
    /// Holds the candidate shape while setRoundSpell looks for one that differs from mValidNodes.
    /// </summary>
    public int[] mValidNodes_old;
    /// <summary>
    /// Target node sequence the drawn shape is validated against in checkShape.
    /// </summary>
    public int[] mValidNodes;

    [HeaderAttribute("Enemy Counter")]
    public TextMeshProUGUI counterText;
    public int enemyCount;
    [HeaderAttribute("Loading")]
    public GameObject loading;
    public Tweener timeSliderTween;
    public Tweener timeCountTest;

    [HeaderAttribute("SS")]
    public GameObject ssDarkArea;
    public bool isDecreasingSS;
    [HeaderAttribute("Full Sets")]
    public bool haveFullSilverSet;
    public bool haveFullGoldSet;
    public GameObject silverParticles;
    public GameObject goldParticles;

    public float timeToShow;
    public float timeResult;
    public float decreasePercent;

    void Awake(){  Ins = this; }
    /// <summary>
    /// The pool must be filtered by base and level before getEnemy, or the first enemy comes from
    /// an unfiltered pool.
    /// </summary>
    void Start(){
        startCowntDown();
        counterText.SetText(mScore.ToString());

        EnemyPool.Ins.setPoolByBase();
        EnemyPool.Ins.setPoolByLevel();
        currentEnemy = EnemyPool.Ins.getEnemy();
    }

    public Hero CurrentHero{
        get{ return currentHero;  }
        set{ currentHero = value; }
    }

    public void checkTutorial(){
        if( TutorialManager.Ins.canShowGestureTuto()){
            // Fixed shape of three nodes so the gesture tutorial always demonstrates the same
            // drawing.
            mValidNodes = new int[]{1,4,2};
            blockDrawArea = true;
            TutorialManager.Ins.initGestureTutorial();
    	}
    }

    public void checkSSTutorial(){
        // The SS tutorial only runs on level 1.
        if(Game.c_Level != 1) return;
        mValidNodes = new int[]{4,2};
        VertexConnector.Ins.resetShape();
        TutorialManager.Ins.initSSTutorial();
        VertexConnector.Ins.setSSDots( mValidNodes );
    }

    /// <summary>
    /// Avoids giving the same shape twice in a row. If either array is null, the first drawn shape
    /// is used and both fields share that array. Otherwise candidates are drawn and compared with
    /// ShapeValidator.isValid until one differs, up to 100 tries. The first differing candidate
    /// becomes mValidNodes. If all 100 candidates match, mValidNodes stays unchanged and the
    /// previous shape is reused.
    /// </summary>
    public void setRoundSpell(int _base, int _lines){
        // Keeps the shape fixed while the player is still expected to draw it.
        if(isWaitingForSpell) return;

        int timesToCheck = 100;
        if(mValidNodes == null || mValidNodes_old == null){
            mValidNodes = SpellMaker.Ins.getSpell(_base, _lines);
            mValidNodes_old = mValidNodes;
        }else{
            mValidNodes_old = SpellMaker.Ins.getSpell(_base, _lines);

            for (int i = 0; i < timesToCheck; i++) {
                if(ShapeValidator.isValid( mValidNodes, mValidNodes_old )){
                    Debug_M.Log("<color=blue>>----------Shape repeated!!!!!!!!!!!!</color>");
                    mValidNodes_old = SpellMaker.Ins.getSpell(_base, _lines);
                }else{
                    Debug_M.Log("<color=yellow>----------Shape created!!!!!!!!!!!!</color>");            

                    mValidNodes = mValidNodes_old;
                    return;
                }
            }
        }
    }

    public void callEnableGestureBefore(){
        // Only the very first round (score 0) gets this 0.4 s delayed unlock.
        if(mScore > 0) return;
        Invoke("enableGestureBefore", 0.4f);
    }

    public void enableGestureBefore(){
        RingMngr.Ins.setNormal();
        blockDrawArea = false;
    }

    public void startRound(){

        if(isGameOver) return;
        if(TestConfig.Ins.blockRoundStart) return;
        // During a boss, a defence event takes over the round: the enemy starts attacking and the
        // method returns before any spell or timer is set.
        if(BossManager.Ins.isBossActive){
            if(Defence_M.Ins.checkForDefenceEvent()){
                currentEnemy.startAttkAnim();  
                CardsManager.Ins.cCard.flipCard();
                return;
            }
        }

        isHeroAttacking = false;
        blockDrawArea = false;
        RingMngr.Ins.setNormal();
        if(!SSManager.Ins.isActive()) BaseManager.Ins.showSpellDots();

        // --------- SETING SPELLS
        if(TutorialManager.Ins.canShowGestureTuto()){
            return;
        }else if(SSManager.Ins.isActive() && TutorialManager.Ins.canShowSsTuto() ){
            checkSSTutorial();
            return;
        }else if(CurrentHero.usedLife){
            Defence_M.Ins.blockDefenceCardFlip = false;
            isGameOver = false;
            isEnemyAttacking = false;
            isHeroAttacking = false;
            CardsManager.Ins.setCardSpeel( mValidNodes );
        }else{
            if(SSManager.Ins.isActive()){
                VertexConnector.Ins.resetShape();
                setRoundSpell(spellBase, 1);
                VertexConnector.Ins.setSSDots( mValidNodes );
                blockDrawArea = false;
            }
            CurrentHero.usedLife = false;
        }

        // --------- STARTING TIMER
        if(isDecreasingSS){
            timeSliderTween.Play();
            return;
        }else if(SSManager.Ins.isActive()){
            isDecreasingSS = true;
            // getSSTime is in milliseconds, hence the division by 1000. The slider runs linearly
            // from its current value to 0 and then calls timeOutSS.
            timeSliderTween = timeSlider.DOValue(0, SSManager.Ins.getSSTime()/1000f, false).OnComplete(timeOutSS).SetEase(Ease.Linear);
        }else{
            startSpellTime(spellTime);
        }

        // Drops a pending countdown callback so it cannot reset the shape or refill the slider
        // after the round has started.
        CancelInvoke("doCountDown");
    }

    /// <summary>
    /// _time is in milliseconds. For example, _time 5000 with a progress product of 10 gives
    /// decreasePercent = 5000 * 10 / 100 = 500. timeResult is then 4500 plus the gesture passive
    /// upgrade value. timeResult / 1000 is the tween length in seconds, and the tween calls timeOut
    /// when it ends.
    /// </summary>
    public void startSpellTime(float _time){

        timeResult = _time;
        decreasePercent = 0;

        float gameProgressPercent = GameComplete_M.gameCompletedAmount * GeneralData.DECREASE_TIME_MODIFIER;
        decreasePercent = _time * gameProgressPercent / 100;

        timeResult = (_time - decreasePercent) + UpgradesMngr.Ins.getGesturePasiveValue();

        timeSliderTween = timeSlider.DOValue(0, (timeResult/1000), false).OnComplete(timeOut).SetEase(Ease.Linear);

        //-----NUMBER TEST
        timeToShow = timeResult;
        // A second tween counts timeToShow down from timeResult to 0 in the same time as the
        // slider, so it can be read as a number.
        timeCountTest = DOTween.To(()=> timeToShow, x=> timeToShow = x, 0, (timeResult/1000)).SetEase(Ease.Linear);
    }

    public void startDataTimeOut(){
        // Gives DataSC 15 s to report loaded data before its timeout handler runs.
        Invoke("serverDataTimeOut", 15);
    }

    public void serverDataTimeOut(){
        if(DataSC.serverDataLoaded){
            //do nothing
        }else{
            DataSC.responseTimeOut();
        }
    }

    public void reset(){
        // On a retry after completing the game, score, completion amount and continues are kept;
        // otherwise they start over.
        if(!GameComplete_M.gameCompletedRetry){
            mScore = 0;
            mOldScore = 0;
            GameComplete_M.gameCompletedAmount = 0;
            Continue.Ins.continuesCount = 1;
        }

        enemyCount = 0;
        counterText.SetText(mScore.ToString());  
        blockDrawArea = false;

        isWaitingForSpell = false;
        mValidNodes = null;
        mValidNodes_old = null;

        // Must be set before getSpellBaseByLevel, which switches on Game.c_Level.
        Game.c_Level = 1;   //1,2,3,4,5
        spellBase = getSpellBaseByLevel();
        spellTime = 5000;

        isGameOver = false;
        isEnemyAttacking = false;
        isHeroAttacking = false;
        // Killing the tween first stops it from draining the refilled slider and calling timeOut
        // after the reset.
        timeSliderTween.Kill();
        timeSlider.value = timeMax;
        setUpLevel();

        currentEnemy.reset();
        currentEnemy.gameObject.SetActive(false);
        CardsManager.Ins.cCard.wasSsActive = false;
        CardsManager.Ins.cleanCardSpeel();
        CardsManager.Ins.setNormalCard();
        VertexConnector.Ins.reset();
        SSManager.Ins.deactivateSS();
        VertexConnector.Ins.turnOffSSDots();
        ssDarkArea.SetActive(false);
        currentHero.deactivateSS();
        CurrentHero.usedLife = false;
        haveFullGoldSet = false;
        haveFullSilverSet = false;

        BestScore.Ins.bestScoreShowed = false;
        BaseManager.Ins.oldBase = Game.c_Base;
        isDecreasingSS = false;
        ResultScreen.Ins.shareStarted = false;
        UxManager.Ins.resetLabels();
        UxManager.Ins.dangerLabelCounter = 0;
        EnemyPool.Ins.setPoolByBase();
        EnemyPool.Ins.setPoolByLevel();
        StoryManager.Ins.showStoryLevel6 = false;
        BossManager.Ins.isBossActive = false;
        LootManager.Ins.levelGold = 0;

        Defence_M.Ins.reset();
        Defence_M.tutoViewed = false;
        Defence_M.Ins.isDefending = false;
        Defence_M.Ins.canShowTuto = false;
        Defence_M.Ins.isTutoActive = false;
        Defence_M.Ins.blockDefenceCardFlip = false;
        
        TutorialManager.s_gestureTutoViewed = false;
        TutorialManager.s_ssTutoViewed = false;
        TutorialManager.Ins.gestTutoIntroEnded = false;
        TutorialManager.Ins.gesAnimCounter = 0;
        TutorialManager.Ins.fadePanel.DOFade(0, 0);    
        TutorialManager.Ins.fadePanel.gameObject.SetActive(false);
        TutorialManager.Ins.killTweens();
        TutorialManager.Ins.tutoriaObj.SetActive(false);
        CardsManager.Ins.cardShine.SetActive(false);
        RingMngr.Ins.darkArea.SetActive(true);
        Game.AD_LEVEL_BASE_4 = false;
        Game.AD_LEVEL_BASE_5 = false;
        Game.AD_LEVEL_BASE_6 = false;
        Game.AD_LEVEL_BASE_7 = false;
        Game.AD_LEVEL_BASE_8 = false;
    }

    /// <summary>
    /// The enemy animator is restarted because a failed defence sets its speed to 0. heroAttack
    /// runs after 0.2 s, but it schedules no damageEnemy while Defence_M.Ins.isDefending is set.
    /// defenceEnd applies the damage step and clears that flag at 1.5 s.
    /// </summary>
    public void defenceSucces(){
        currentEnemy.mAnimator.speed = 1;
        isHeroAttacking = false;
        Invoke("heroAttack", 0.2f);  
        timeSliderTween.Kill();
        SoundFX.Ins.Play( SoundFX.Ins.spellSuccess );        
        RingMngr.Ins.playVictoryState();
        Defence_M.Ins.onDefenceSuccess();
        startCowntDown();

        Invoke("defenceEnd", 1.5f);
    }

    public void defenceEnd(){
        // setUpSpellData, a card flip and showing the dots prepare the next spell before
        // startRound runs.
        enemyDamaged();
        Defence_M.Ins.isDefending = false;
        Defence_M.Ins.blockDefenceCardFlip = false;
        startRound();
    }

    public void spellSucces(){
        // Once a timeout has started the enemy attack, a late correct shape is ignored.
        if(isEnemyAttacking){
            return;
        }

        timeCountTest.Kill();

        isWaitingForSpell = false;
        CurrentHero.usedLife = false;

        // In SS mode the tween is paused so the remaining SS time carries into the next round,
        // where startRound calls Play.
        if(isDecreasingSS){
             timeSliderTween.Pause();
        }else{
            timeSliderTween.Kill();
        }

        SoundFX.Ins.Play( SoundFX.Ins.spellSuccess );
        RingMngr.Ins.playVictoryState();
        // In SS mode the lightning hits at once through damageEnemy. The normal path goes through
        // heroAttack, which adds its own 0.6 s delay.
        if(SSManager.Ins.isActive()){
           //SS DEFENCE
            currentHero.attackVfxAnim.Play("Attack");
            lightningEffect.gameObject.SetActive(true);
            lightningEffect.Play("LightningStrike");
            damageEnemy();
        }else{
           //NORMAL
            Invoke("heroAttack", 0.2f);
            if(StoryManager.Ins.WasActive && Game.c_Base == Game.BASE_6){
                StoryManager.Ins.showStoryLevel6 = true;
            }
        }
        checkTutoEnd();
        startCowntDown();
    }

    public void errorMade(){
        // Test switch that turns every wrong shape into a success.
        if(TestConfig.Ins.dontLose){
            spellSucces();
            return;
        }
        
        Debug_M.Log("LevelManager.cs - errorMade()");
        isWaitingForSpell = false;
        CameraShake.Ins.start2Shake();

        SoundFX.Ins.Play( SoundFX.Ins.spellError );
        VertexConnector.Ins.resetShape();
        
        // While defending, the spell dots are not reset; the defence point animation restarts from
        // dot 0 below instead.
        if(!Defence_M.Ins.isDefending) BaseManager.Ins.spellDotsAfterError();        
        RingMngr.Ins.playFailState();

        if(Defence_M.Ins.isDefending){
            Defence_M.Ins.dotsIter = 0; 
            Defence_M.Ins.startPointAnim();
        }else if(TutorialManager.Ins.canShowGestureTuto()){
            TutorialManager.Ins.killTweens();
            TutorialManager.Ins.fadeHandEntrance();
        }else if(SSManager.Ins.isActive() && TutorialManager.Ins.canShowSsTuto()){
            TutorialManager.Ins.killTweens();
            TutorialManager.Ins.initSSTutorial();
            VertexConnector.Ins.setSSDots( mValidNodes );
        }else if(SSManager.Ins.isActive()){
            // Kill(true) completes the tween before killing it, which fires timeOutSS at once, so
            // one wrong shape ends SS mode. Outside SS the timer keeps running and the player can
            // redraw until timeOut.
            timeSliderTween.Kill(true);
        }
    }

    public void timeOut(){
        // Tween callbacks can still fire after play has left the game screen; this guard ignores
        // them.
        if(!Game.isIngame()) return;
        if(TestConfig.Ins.dontLose){
            spellSucces();
            return;
        }

        isWaitingForSpell = false;
        timeCountTest.Kill();

        // A failed defence hits the hero directly with the enemy's attack power and freezes the
        // enemy animator until defenceSucces restores speed 1.
        if(Defence_M.Ins.isDefending){
            Defence_M.Ins.onDefenceFail();
            currentHero.startHitAnim(currentEnemy.attkPower);
            currentEnemy.mAnimator.speed = 0;

            RingMngr.Ins.playFailState();
            CameraShake.Ins.start2Shake();
            SoundFX.Ins.Play( SoundFX.Ins.spellError );
            startCowntDown();
            setUpSpellData();
            CardsManager.Ins.cCard.flipCard();
        }else{
            // Set before the delay so spellSucces rejects late shapes. enemyAttack runs at 0.5 s
            // and damageHero 0.5 s after that, so the hit lands about 1 s after the timeout.
            isEnemyAttacking = true;
            Invoke("enemyAttack", 0.5f);
            RingMngr.Ins.playFailState();
            CameraShake.Ins.start2Shake();
            SoundFX.Ins.Play( SoundFX.Ins.spellError );
            startCowntDown();
        }
    }

    /// <summary>
    /// Ends SS mode with a final lightning strike and restores the slider to timeMax. Damage is
    /// applied only if the enemy is in position and the hero is not mid-attack. isHeroAttacking is
    /// then set so a following heroAttack returns early.
    /// </summary>
    public void timeOutSS(){
        if(!Game.isIngame()) return;

        isWaitingForSpell = false;
        timeCountTest.Kill();

        //SS ATTACK HERE
        currentHero.attackVfxAnim.Play("Attack");
        lightningEffect.gameObject.SetActive(true);
        lightningEffect.Play("LightningStrike");
        SSManager.Ins.deactivateSS();

        VertexConnector.Ins.turnOffSSDots();
        ssDarkArea.SetActive(false);
        isDecreasingSS = false;
        timeSlider.value = timeMax;

        currentHero.deactivateSS();
        if(currentEnemy.isOnPos && !isHeroAttacking){
            damageEnemy();
        }
        isHeroAttacking = true;
        RingMngr.Ins.playFailState();
        CameraShake.Ins.start2Shake();
    }

    /// <summary>
    /// Same SS cleanup as timeOutSS, but without the strike or damage.
    /// </summary>
    public void cancelSS(){
        SSManager.Ins.deactivateSS();
        VertexConnector.Ins.turnOffSSDots();
        ssDarkArea.SetActive(false);
        isDecreasingSS = false;
        timeSlider.value = timeMax;
        currentHero.deactivateSS();
    }

    public void heroAttack(){
        // A dead hero or an attack already in progress makes this return, so repeated invokes
        // cannot stack attacks.
        if(currentHero.getDeadStatus()) return; 
        if(isHeroAttacking) return;
        Debug_M.Log("Hero Attak");
        currentHero.startAttkAnim();    
        isHeroAttacking = true;

        if(!Defence_M.Ins.isDefending){
            // The 0.6 s delay gives the attack animation time to play before the enemy's hit
            // animation starts.
            Invoke("damageEnemy", 0.6f);
        }
    }

    public void damageEnemy(){
        if(currentEnemy.getDeadStatus()) return;
        // Every hero hit passes a damage value of 1.
        currentEnemy.startHitAnim(1);
    }

    public void enemyAttack(){
        if(currentEnemy.getDeadStatus()) return;  
        currentEnemy.startAttkAnim();

        // The hero is hit 0.5 s later with the enemy's attkPower.
        Invoke("damageHero", 0.5f);
    }

    public void damageHero(){
        currentHero.startHitAnim( currentEnemy.attkPower );
    }

    public void GameOver(){
        PauseManager.Ins.gameOver();
    }

    /// <summary>
    /// Locks drawing and hides the dots, then calls doCountDown once after 1 s; Invoke does not
    /// repeat.
    /// </summary>
    public void startCowntDown(){
        RingMngr.Ins.setDark();
        BaseManager.Ins.hideSpellDots();
        VertexConnector.Ins.turnOffSSDots();

        countDownTime = 3;
        blockDrawArea = true;
        Invoke("doCountDown", 1);
    }

    public void doCountDown(){
        VertexConnector.Ins.resetShape();

        // While the SS slider is draining it must not be refilled, so only the drawn shape is
        // cleared.
        if(isDecreasingSS){
            return;
        }

        blockDrawArea = true;
        timeSlider.value = timeMax;

        countDownTime -= 1;
    }

    /// <summary>
    /// getLinesAmount runs before setRoundSpell and also sets spellTime as a side effect. The flag
    /// makes later calls keep the chosen shape until a success, error or timeout clears it.
    /// </summary>
    public void setShapeToDraw(){
        if(!isWaitingForSpell){
            setRoundSpell(spellBase, getLinesAmount());
            isWaitingForSpell = true;
        }
    }

    public void checkShape(int[] _drawNodes){
        if(!Game.isIngame()) return;

        bool isValidSpell = false;
        // A defence shape must be drawn in the same node order, checked with isValidInOrder;
        // normal spells use isValid.
        if( Defence_M.Ins.isDefending ){
        isValidSpell = ShapeValidator.isValidInOrder(mValidNodes, _drawNodes);            
        }else{
        isValidSpell = ShapeValidator.isValid(mValidNodes, _drawNodes);
        }

        if(isValidSpell){
            spellSucces();
        }else{
            errorMade();
        }
    }

    public void enemyKilled(){
        // Loot arrives 0.55 s later. The raised enemyCount feeds getLinesAmount and the boss check
        // in callNextEnemy.
        Invoke("getLoot", 0.55f);
        enemyCount ++;

        setUpSpellData();
        addScoreAnim();
        BestScore.Ins.checkBestScoreUx();
        if(TestConfig.Ins.oneEnemyToSS)
            SSManager.Ins.incrementSS(1000);

        if( BossManager.Ins.isBossActive ){
           GooglePlay.Ins.unlockLevelClearAchievement();
        }
    }

    public void enemyDamaged(){
        setUpSpellData();
        CardsManager.Ins.cCard.flipCard();
        BaseManager.Ins.showSpellDots();
    }

    /// <summary>
    /// mScore is set to its final value at once, so game logic sees the new score. mOldScore climbs
    /// over 0.3 s, and updateScore writes it to the counter each tween update.
    /// </summary>
    public void addScoreAnim(){
        mOldScore = mScore;
        int moreScore = mScore + currentEnemy.score;

        DOTween.To(()=> mOldScore, x=> mOldScore = x, moreScore, 0.3f)
            .OnUpdate(updateScore);

        mScore = moreScore;
    }

    public void updateScore(){
        counterText.SetText(mOldScore.ToString());
    }

    /// <summary>
    /// Alpha is reset instantly and the label placed at the loot position. It rises 0.8 units over
    /// 0.2 s, and the OnComplete chain waits 0.3 s, fades over 0.4 s, then hides it.
    /// </summary>
    public void showDamageLabel(int _dmg){

        damageLabel.SetText("-"+_dmg.ToString());
        damageLabel.DOFade(1, 0);
        damageLabel.transform.position = LootManager.Ins.initPos.position;
        damageLabel.gameObject.SetActive(true);

        Vector2 newPos = damageLabel.transform.position;
        newPos.y += .8f;
        damageLabel.transform.DOMove( newPos, 0.2f, false).SetEase(Ease.OutExpo).OnComplete(endDamageLabel);
    }

    public void endDamageLabel(){
        Invoke("fadeDamageLabel", 0.3f);
    }

    public void fadeDamageLabel(){
        damageLabel.DOFade(0, 0.4f).OnComplete(desactivateDamageLabel);
    }

    public void desactivateDamageLabel(){
        damageLabel.gameObject.SetActive(false);
    }

    public void getLoot(){
        LootManager.Ins.getLoot();
    } 

    public void setCurrentEnemy(GameObject _en){
        currentEnemy = _en.GetComponent<Character>();
    }

    public void nextLevelDelay(){
        BackgroundMngr.Ins.nextLevel();
    }

    /// <summary>
    /// A boss kill moves to the next level, a base change shows the new-base label, and otherwise
    /// enemyCount decides. Once it reaches the quota, no enemy is spawned here and only the danger
    /// label is shown.
    /// </summary>
    public void callNextEnemy(){
        if(BossManager.Ins.isBossActive){//IS BOSS, GO TO NEXT LEVEL
           BossManager.Ins.isBossActive = false;          
           Analytics_M.Ins.reportStageClear();
           Invoke("nextLevelDelay", 0.7f);
        }else if(BaseManager.Ins.baseChanged){
            UxManager.Ins.activateNewBaseLabel();
        }else{

            int monstersToKill;

            if(TestConfig.Ins.callBossAfterOneEnemy){
                monstersToKill = 1;
            }else{
                monstersToKill = GeneralData.MONSTERS_TO_KILL;
            }

            if(enemyCount >= monstersToKill){
                //DO NOTHING -->> WAIT DANG LABEL
                UxManager.Ins.showDangerLabel();
            }else{
                getPooledEnemy();
            }
        }
    }

    public void waitToShowStory(){
        StoryManager.Ins.startStoryBase6();
    }
    
    public void getPooledEnemy(){
        currentEnemy = EnemyPool.Ins.getEnemy();
        currentEnemy.moveToFight(); 
        CardsManager.Ins.cCard.flipCard();
    }

    public void hideLoading(){
        loading.SetActive(false);        
    }

    public void showLoading(){
        loading.SetActive(true);        
    }

    public void initSpellData(){
        spellBase = getSpellBaseByLevel();
        setUpLevel();
    }

    /// <summary>
    /// Maps the level to a base size, for example LEVEL_BASE_6 gives FIRST_LEVEL_BASE + 2. A level
    /// matching no case leaves spellBase unchanged and returns it. Only the LEVEL_BASE_4 case also
    /// sets Game.c_Base.
    /// </summary>
    public int getSpellBaseByLevel(){
        switch (Game.c_Level)
        { 
            case Game.LEVEL_BASE_4:
            Game.c_Base = Game.BASE_4;
            spellBase = GeneralData.FIRST_LEVEL_BASE;
            break;
            case Game.LEVEL_BASE_5:
            spellBase = GeneralData.FIRST_LEVEL_BASE + 1;
            break;
            case Game.LEVEL_BASE_6:
            spellBase = GeneralData.FIRST_LEVEL_BASE + 2;
            break;
            case Game.LEVEL_BASE_7:
            spellBase = GeneralData.FIRST_LEVEL_BASE + 3;
            break;
            case Game.LEVEL_BASE_8:
            spellBase = GeneralData.FIRST_LEVEL_BASE + 4;
            break;
        }

        return spellBase;
    }

    public void setUpLevel(){
        
        // Only spellBase values 4 to 8 update Game.c_Base; any other value leaves the current base
        // in place before setBase.
        switch (spellBase)
        { 
            case 4:
            Game.c_Base = Game.BASE_4;
            break;
            case 5:
            Game.c_Base = Game.BASE_5;
            break;
            case 6:
            Game.c_Base = Game.BASE_6;
            break;
            case 7:
            Game.c_Base = Game.BASE_7;
            break;
            case 8:
            Game.c_Base = Game.BASE_8;
            break;
        }

        BaseManager.Ins.setBase(Game.c_Base);

        if(isDecreasingSS){
            VertexConnector.Ins.resetShape();
        }
    }

    public void setUpSpellData(){
        spellBase = getSpellBaseByLevel();
        setUpLevel();
    }

    /// <summary>
    /// Lines grow with enemies killed. With baseValue 6, MONSTERS_TO_KILL 10 and enemyCount 4:
    /// resLines = 5 * 4 / 10 + 2 = 4, maxLines 4, minLines ceil(2) = 2. The roll is then 2 to 4,
    /// since the integer Random.Range excludes its upper bound, hence + 1. Mathf.Round rounds a .5
    /// to the even number, so 2.5 gives 2.
    /// </summary>
    public int getLinesAmount(){
        float resLines;
        float baseValue = Game.getBaseValue(Game.c_Level);
        float floatToDecrease = baseValue - 2;

        resLines = ((enemyCount + 1) * floatToDecrease / GeneralData.MONSTERS_TO_KILL) + 2;

        float maxLines = Mathf.Round( resLines );
        float halfFloat = maxLines * 0.5f;
        float minLines = Mathf.CeilToInt( halfFloat );

        float res = UnityEngine.Random.Range( (int)minLines, (int)maxLines + 1 );

        int modifier = 0;
        // Heroes not listed get modifier 0.
        switch (Game.c_Hero)
        {
            case Game.H_WHITE_WITCH:
            modifier = GeneralData.EASY_LINE_MOD;
            break;
            case Game.H_RACOON:
            modifier = GeneralData.HARD_INSANE_LINE_MOD;
            break;
            case Game.H_MAGE:
            modifier = GeneralData.HARD_INSANE_LINE_MOD;
            break;
        }

        res += modifier;

        // The count is clamped to between 2 and baseValue, so the hero modifier cannot push it
        // outside that range.
        if(res < 2){ res = 2; }
        if(res > baseValue){ res = baseValue; }


        DataScreen.Ins.minLines = (int)minLines;
        DataScreen.Ins.maxLines = (int)maxLines;
        DataScreen.Ins.resLines = (int)res;

        // The lines drawn also set the time allowed, through the heroDataList lookup.
        spellTime = getSpellTime((int)res);

        return (int)res;
    }

    /// <summary>
    /// Returns the time in ms from the first row matching the current base value and line count.
    /// With no match it returns 5000 and leaves DataScreen.spellTime unchanged.
    /// </summary>
    public float getSpellTime(int _linesAmount){
        
        for (int i = 0; i < heroDataList.Count; i++) {
            if(heroDataList[i][HERO_BASE_POS] == Game.c_Base_value && heroDataList[i][HERO_LINES_POS] == _linesAmount) {
                int retTime = heroDataList[i][HERO_TIME_POS];
                DataScreen.Ins.spellTime = retTime;
                return retTime;
            }
        }

        return 5000;
    }

    public void hideHearts(){
        for (int i = 0; i < heartList.Count; i++) {
            heartList[i].SetActive(false);
        }
    }

    public void checkSetForHearts(){

        // On a retry the hearts are left as they were. Otherwise gold is checked before silver,
        // and with neither set nothing changes.
        if(GameComplete_M.gameCompletedRetry){
            //KEEP THE CURRENT NUMBER OF HEARTS
        }else{
            if (CurrentHero.mSetAdmin.haveFullGold()) {
                setGoldLifes();
            }else if (CurrentHero.mSetAdmin.haveFullSilver()) {
                setSilverLifes();
            }        
        }

    }

    public void decreaseLife(){
        // Reads life without changing it and hides the heart at index life - 1; life 2 hides the
        // second heart. life must be at least 1.
        heartList[ CurrentHero.life - 1 ].SetActive(false);
        dropHeart();
    }

    public void setGoldLifes(){
        for (int i = 0; i < heartList.Count; i++) {
            heartList[i].SetActive(true);
        }
        // A full gold set shows every heart and gives 2 extra lives.
        CurrentHero.life = 2;
    }

    public void setSilverLifes(){
        // A full silver set shows all hearts but the last and gives 1 extra life.
        for (int i = 0; i < heartList.Count -1 ; i++) {
            heartList[i].SetActive(true);
        }
        CurrentHero.life = 1;
    }

    public void dropHeart(){
        SoundFX.Ins.Play(SoundFX.Ins.heartDropSnd);
        heartDrop.DOFade(1, 0);
        // Each dropped heart also saves 1 gold. The animation follows the damage label's pattern:
        // rise 0.8 units in 0.2 s, wait 0.3 s, fade over 0.5 s, then hide.
        DataManager.Ins.saveGold(1);

        heartDrop.transform.position = heartInitPos.position;
        heartDrop.gameObject.SetActive(true);

        Vector2 newPos = heartDrop.transform.position;
        newPos.y += .8f;
        heartDrop.transform.DOMove( newPos, 0.2f, false).SetEase(Ease.OutExpo).OnComplete(endHeartDrop);
    }

    public void endHeartDrop(){
        Invoke("fadeHeart", 0.3f);
    }

    public void fadeHeart(){
        heartDrop.DOFade(0, 0.5f).OnComplete(desactivateHeartDrop);
    }

    public void desactivateHeartDrop(){
        heartDrop.gameObject.SetActive(false);
    }

    public void checkSetForParticles() {
        if (CurrentHero.mSetAdmin.haveFullGold()) {
            haveFullGoldSet = true;
        }else {
            haveFullGoldSet = false;
        }
        if (CurrentHero.mSetAdmin.haveFullSilver()) {
            haveFullSilverSet = true;
        }else {
            haveFullSilverSet = false;
        }
    }

    public void showSetParticles() {
        // Gold takes precedence: silver particles show only when the gold set is not complete.
        if (haveFullSilverSet && (!haveFullGoldSet)) {
            silverParticles.SetActive(true);
        }else {
            silverParticles.SetActive(false);
        }
        if (haveFullGoldSet) {
            goldParticles.SetActive(true);
        }else {
            goldParticles.SetActive(false);
        }
    }

    public void hideSetParticles() {
        silverParticles.SetActive(false);
        goldParticles.SetActive(false);
    }

    public void checkTutoEnd(){
        TutorialManager.Ins.checkTutoFinish();
    }

}
