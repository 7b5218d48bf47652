/*
 * Runs two looping demo tutorials on level 1. In the gesture demo, a hand fades in, moves between
 * vertices drawing two lines, fades out and restarts; the SS demo does the same with two circles
 * and one line. Each step starts the next from a DOTween OnComplete or an Invoke. Each step also
 * checks tweensKilled first, so killTweens can halt the chain even while a callback is pending.
 * The is* flags mark a running loop, the was* flags let checkTutoFinish record completion later,
 * and DataManager keys persist that a tutorial was seen.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;

public class TutorialManager : MonoBehaviour
{
	[Space(20)]
	private bool isTutoActive;
	private bool isGestureTutoActive;
	private bool isSsTutoActive;
	public bool wasGestureTutoActive;
	public bool wasSsTutoActive;
	public static TutorialManager Ins = null;
	public GameObject tutoriaObj;
	
	[HeaderAttribute("General elements")]
	public SpriteRenderer fadePanel;
	public float fadeAmount;
	
	private float fadeAmountMedium = 1.0f;
	private float fadeAmountComplete = 1.0f;
	
	private float fadeSpeed = 0.25f;
	private float moveSpeed = 0.4f;	
	
	[HeaderAttribute("Gesture Tutorial")]
	public SpriteRenderer hand;
	public SpriteRenderer lineA;
	public SpriteRenderer lineB;	
	
	public int gesAnimCounter;
	
	public bool gestTutoIntroEnded;	
	
	public List<GameObject> elementsToHide;
	
	Tween handTween;
	Tween lineATween;
	Tween lineBTween;
	Tween circle1Tween;
	Tween circle2Tween;
	Tween fadeTween;
	
	[HeaderAttribute("Gesture Tutorial positions")]
	public Transform vertexPos_1;
	public Transform vertexPos_2;
	public Transform vertexPos_4;
		
	Color transparentColor;
	
	public bool tutoBlockAnims;

    [HeaderAttribute("SS Tutorial")]
    public SpriteRenderer circle1;
    public SpriteRenderer circle2;

    bool tweensKilled;

    public static bool s_gestureTutoViewed = false;
    public static bool s_ssTutoViewed = false;
	
	void Awake ()
	{
		Ins = this;
		// Only the zero alpha matters here; sprites given this color become invisible.
		transparentColor = new Color(255,255,255,0);
	}
	
	/// <summary>
	/// Resets both viewed keys to 0 so the canShow checks pass again on level 1. If the carousel is
	/// not at entry 0, it is moved there with the witch hero; otherwise MainMenuManager loads the
	/// game directly.
	/// </summary>
	public void onHowToPlayClick()
	{
		About.Ins.hideAbout();
		isGestureTutoActive = false;
		isSsTutoActive = false;
		wasGestureTutoActive = false;
		wasSsTutoActive = false;
		
		DataManager.Ins.saveIntValue(DataManager.KEY_GES_TUTO_VIEWED, 0);
		DataManager.Ins.saveIntValue(DataManager.KEY_SS_TUTO_VIEWED, 0);
		
		if (CharacterSelection.Ins.getIterVal() != 0)
		{
			About.Ins.howToPlayLaunched = true;
			CharacterSelection.Ins.setIterVal(0);
			Game.c_Hero = Game.H_WITCH;
			CharacterSelection.Ins.backgroundFadeIn();
		}
		else
		{
			MainMenuManager.Ins.loadGame();
		}
	}
	
	
	/// <summary>
	/// Requires the stored key to be 0, tutorials enabled in DataManager, and the current level to
	/// be 1; anything else returns false.
	/// </summary>
	public bool canShowGestureTuto()
	{
		int gesTutoViewed = DataManager.Ins.getIntValue(DataManager.KEY_GES_TUTO_VIEWED);
		if(gesTutoViewed == 0 && DataManager.Ins.isTutoActive() && Game.c_Level == 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public bool canShowSsTuto()
	{
		int ssTutoViewed = DataManager.Ins.getIntValue(DataManager.KEY_SS_TUTO_VIEWED);
		if(ssTutoViewed == 0 && DataManager.Ins.isTutoActive() && Game.c_Level == 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public bool canShowDefenceTuto()
	{
		int ssTutoViewed = DataManager.Ins.getIntValue(DataManager.KEY_DEFENCE_TUTO_VIEWED);
		if(ssTutoViewed == 0 && DataManager.Ins.isTutoActive() && Game.c_Level == 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// fadeAmountMedium is 1.0, so the gesture hand and lines fade to full opacity.
	/// </summary>
	public void initGestureTutorial()
	{
		gesAnimCounter = 0;
		gestTutoIntroEnded = false;
		isGestureTutoActive = true;
		wasGestureTutoActive = true;
		tweensKilled = false;
		
		fadeAmount = fadeAmountMedium;
		panelFadeToGestTuto();
	}
	
	/// <summary>
	/// Kill(true) completes the panel fade instantly before the rest is stopped; then whichever
	/// tutorial is running ends, with gesture checked first.
	/// </summary>
	public void checkTutoEnd()
	{
		fadeTween.Kill(true);
		killTweens();
		if(isGestureTutoActive)
		{
			endGestureTutorial();
		}
		else if(isSsTutoActive)
		{
			endSsTutorial();
		}
	}
	
	/// <summary>
	/// The was* flags survive endGestureTutorial and endSsTutorial, so completion can be saved
	/// after the loop stops; clearing each flag makes completion fire once.
	/// </summary>
	public void checkTutoFinish()
	{
		if(wasGestureTutoActive)
		{
			wasGestureTutoActive = false; 
			gestureTutoCompleted();
		}
		if(wasSsTutoActive)
		{
			wasSsTutoActive = false; 
			ssTutoCompleted();
		}
	}
	
	/// <summary>
	/// Sets tweensKilled first so any queued callback returns early. It then cancels pending
	/// Invokes and kills tweens without completing them, so OnComplete chains do not fire. Finally
	/// it hides every sprite and defence label immediately.
	/// </summary>
	public void killTweens()
	{
		tweensKilled = true;
		
		CancelInvoke("fadeGestureTuto");
		CancelInvoke("fadeSSGestureTuto");
		CancelInvoke("defenceDotAnim");
		CancelInvoke("fadeHandEntrance");
		
		handTween.Kill(false);
		lineATween.Kill(false);
		lineBTween.Kill(false);	
		circle1Tween.Kill(false);
		circle2Tween.Kill(false);
		fadeTween.Kill(false);
		
		hand.color = transparentColor;
		lineA.color = transparentColor;
		lineB.color = transparentColor;	
		circle1.color = transparentColor;
		circle2.color = transparentColor;	
		
		for(int i =0; i< Defence_M.Ins.numLabelList.Count; i++)
		{
			Defence_M.Ins.numLabelList[i].DOFade(0 ,0);
		}
		
	}
	
	/// <summary>
	/// Fades the panel in over 0.4 s; panelFadeDelay then starts the defence or gesture branch 0.2
	/// s later.
	/// </summary>
	public void panelFadeToGestTuto()
	{
		fadePanel.gameObject.SetActive(true);
		fadeTween = fadePanel.DOFade(1.0f,0.4f).OnComplete(panelFadeDelay);
	}
	
	public void defenceDotAnim()
	{
		
	}
	
	public void panelFadeDelay()
	{
		if(Defence_M.Ins.isDefending)
		{
			Invoke("defenceDotAnim",0.2f);
		}
		else
		{
			Invoke("fadeHandEntrance",0.2f);
		}
	}
	
	/// <summary>
	/// Start of each gesture loop: it returns if the SS tutorial has taken over, and it clears
	/// tweensKilled so the chain can run again after an earlier kill.
	/// </summary>
	public void fadeHandEntrance()
	{
		if(isSsTutoActive){return;}
		tutoriaObj.SetActive(true);
		LevelManager.Ins.blockDrawArea = false;
	
		isGestureTutoActive = true;
		
		CardsManager.Ins.cardShine.SetActive(true);
		CardsManager.Ins.cardGlow.SetActive(false);
		
		if(Defence_M.Ins.isDefending)
		{
			BaseManager.Ins.showSpellDots(LevelManager.Ins.mValidNodes);
		}

		tweensKilled = false;
		hand.transform.position = vertexPos_1.position;	
		// Chain: hand fades in over 0.3 s, moves to vertex 4, line A shows, hand moves to vertex
		// 2, line B shows, a 0.5 s wait, everything fades, then replay.
		handTween = hand.DOFade(fadeAmount, 0.3f).OnComplete(moveHandLineA);		
	}
	
	public void moveHandLineA()
	{
		if(tweensKilled){ return;}	

		handTween = hand.transform.DOMove(vertexPos_4.position, moveSpeed).OnComplete(showLineA);			
	}
	
	public void showLineA()
	{
		if(tweensKilled){ return;}	
		lineATween = lineA.DOFade(fadeAmount, fadeSpeed).OnComplete(moveHandLineB);	
	}
	
	public void moveHandLineB()
	{
		if(tweensKilled){ return;}	
		handTween = hand.transform.DOMove(vertexPos_2.position, moveSpeed).OnComplete(showLineB);			
	}
	
	public void showLineB()
	{	
		if(tweensKilled){ return;}	
		lineBTween = lineB.DOFade(fadeAmount, fadeSpeed).OnComplete(waitToFade);	
	}
	
	public void waitToFade()
	{
		if(tweensKilled){ return;}	
		Invoke("fadeGestureTuto",0.5f);
	}
		
	/// <summary>
	/// Only line A's fade carries OnComplete, so replay starts once after 0.25 s while the hand and
	/// line B fade in parallel.
	/// </summary>
	public void fadeGestureTuto()
	{
		if(tweensKilled){ return;}	
		lineATween = lineA.DOFade(0f, fadeSpeed).OnComplete(replayHideGestureTuto);		
		lineBTween = lineB.DOFade(0f, fadeSpeed);	
		handTween = hand.DOFade(0f, fadeSpeed);	
		
		if(Defence_M.Ins.isDefending)
		{
			for(int i =0; i< Defence_M.Ins.numLabelList.Count; i++)
			{
				Defence_M.Ins.numLabelList[i].DOFade(0 ,fadeSpeed);
			}	
		}
	}
	
	/// <summary>
	/// While defending, the loop hands control back to Defence_M instead of restarting; otherwise
	/// it loops from fadeHandEntrance.
	/// </summary>
	public void replayHideGestureTuto()
	{
		if(tweensKilled){ return;}	
		if(Defence_M.Ins.isDefending)
		{
			Defence_M.Ins.canShowTuto = false;
			Defence_M.Ins.startPointAnim();
		}
		else
		{
			fadeHandEntrance();
		}
	}
		
	/// <summary>
	/// The guard makes repeated calls harmless; the fade panel stays up until gestureTutoCompleted
	/// fades it out over 0.2 s.
	/// </summary>
	public void endGestureTutorial()
	{
		if(!isGestureTutoActive){return;}

		killTweens();
		
		isGestureTutoActive = false;
		LevelManager.Ins.blockDrawArea = false;
		
		tutoriaObj.SetActive(false);		
	}
	
	/// <summary>
	/// Saving the key as 1 makes canShowGestureTuto return false from then on; the card is switched
	/// from shine back to glow.
	/// </summary>
	public void gestureTutoCompleted()
	{
		isGestureTutoActive = false;
		s_gestureTutoViewed = true;
		fadeTween = fadePanel.DOFade(0.0f,0.2f);		
		CardsManager.Ins.cardShine.SetActive(false);
		CardsManager.Ins.cardGlow.SetActive(true);
		DataManager.Ins.saveIntValue(DataManager.KEY_GES_TUTO_VIEWED, 1);
	}
	
	public bool GestureTutoState
	{
		set{isGestureTutoActive = value;}	
		get{return isGestureTutoActive;}	
	}
	
	/// <summary>
	/// Kills running tweens, then clears tweensKilled so the new chain is not blocked;
	/// fadeSSGestureTuto calls this again on completion, so the SS demo loops until endSsTutorial.
	/// </summary>
	public void initSSTutorial()
	{
		tutoriaObj.SetActive(true);
		killTweens();
		tweensKilled = false;
		isSsTutoActive = true;
		wasSsTutoActive = true;
		
		circle1Tween = circle1.DOFade(1.0f,fadeSpeed);
		circle2Tween = circle2.DOFade(1.0f,fadeSpeed).OnComplete(fadeSsHand);
	}
	
	/// <summary>
	/// SS chain: hand at vertex 4 fades in over 0.5 s, moves to vertex 2, line B appears, a 0.5 s
	/// wait, everything fades, then initSSTutorial restarts it.
	/// </summary>
	public void fadeSsHand()
	{
		if(tweensKilled){ return;}	
		hand.transform.position = vertexPos_4.position;	
		handTween = hand.DOFade(1.0f, 0.5f).OnComplete(moveHandSS);
	}
	
	public void moveHandSS()
	{
		if(tweensKilled){ return;}	
		handTween = hand.transform.DOMove(vertexPos_2.position, moveSpeed).OnComplete(showLineSsB);	
	}
	
	public void showLineSsB()
	{
		if(tweensKilled){ return;}	
		lineBTween = lineB.DOFade(1.0f, fadeSpeed).OnComplete(waitToFadeSS);	
	}
	
	public void waitToFadeSS()
	{
		if(tweensKilled){ return;}	
		Invoke("fadeSSGestureTuto",0.5f);
	}
	
	public void fadeSSGestureTuto()
	{
		if(tweensKilled){ return;}	
		lineBTween = lineB.DOFade(0f, fadeSpeed);	
		handTween = hand.DOFade(0f, fadeSpeed);	
		circle1Tween = circle1.DOFade(0f, fadeSpeed);
		circle2Tween = circle2.DOFade(0f, fadeSpeed).OnComplete(initSSTutorial);
	}
	
	/// <summary>
	/// Stops the loop without saving completion; only ssTutoCompleted writes the stored key.
	/// </summary>
	public void endSsTutorial()
	{
		if(!isSsTutoActive){return;}
		LevelManager.Ins.blockDrawArea = false;
		killTweens();
		isSsTutoActive = false;
		tutoriaObj.SetActive(false);
	}
	
	public void ssTutoCompleted()
	{
		isSsTutoActive = false;
		wasSsTutoActive = false;
		s_ssTutoViewed = true;
		DataManager.Ins.saveIntValue(DataManager.KEY_SS_TUTO_VIEWED, 1);
	}
	
	public bool SsTutoState
	{
		set{isSsTutoActive = value;}	
		get{return isSsTutoActive;}	
	}
	
	
}
