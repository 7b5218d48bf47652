/*
 * Drives one spell card: a flip plays through the Animator, and when it ends the card gets the
 * next shape from LevelManager and traces it as a LineRenderer path across its vertex transforms.
 * drawSpell only stores the node array, and Update redraws the line from it every frame, so the
 * path follows the card while it moves. clearSpell empties both the renderer and the stored array
 * and hides every object in lineList. While the Animator is enabled the card counts as mid-flip,
 * and drawSpell clears the line and ignores the new shape.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Card : MonoBehaviour
{
	[Header("Elements")]
	public Sprite cardSprite;
	public Sprite ssCardSprite;
	public Animator mAnim;

	[Header("Line Renderer")]
	public LineRenderer lineR;
	public Color lineRColor;
	public List<Transform> vertexPosList;

	[Header("Lines")]
	public List<GameObject> lineList;

	[Header("Values")]
	public List<LinePoints> linePointsList;

	private LinePoints currentPoints;

	private SpriteRenderer mSpriteR;
	private float flipMediumSpeed = 1.2f;
	public bool wasSsActive;

	private void Start()
	{
		mSpriteR = GetComponent<SpriteRenderer> ();
		currentPoints = new LinePoints ();

		mAnim.speed = flipMediumSpeed;
	}

	private void Update()
	{
		drawSpellLineRenderer ();
	}

	[System.Serializable]
	public class LinePoints
	{
		public int a;
		public int b;
	}

	private int[] lineRendererPos;

	public void drawSpell(int [] _list)
	{
		clearSpell ();
		if(mAnim.enabled){
			return;
		}
		if(_list == null){
			return;
		}
		// Node numbers are 1-based: {1,3,2} draws a path through vertexPosList[0], then [2], then
		// [1]. Every value must lie between 1 and vertexPosList.Count.
		lineRendererPos = _list;
	}

	public void drawSpellLineRenderer()
	{
		if( lineRendererPos == null ){
			return;
		}

		lineR.startColor = lineRColor;
		lineR.endColor = lineRColor;

		lineR.numPositions = lineRendererPos.Length;
		Vector3 [] linePos = new Vector3 [lineRendererPos.Length];
		for (int i = 0; i < lineRendererPos.Length; i++) {
			linePos[i] = vertexPosList[lineRendererPos[i]-1].position;
		}

		lineR.SetPositions(linePos);
	}

	public void clearSpell()
	{
		lineR.numPositions = 0;
		lineRendererPos = null;

		for (int i = 0; i < lineList.Count; i++) {
			lineList[i].SetActive(false);
		}
	}

	public void flipCard()
	{
		CardsManager.Ins.cardGlow.SetActive(false);

		if(LevelManager.Ins.currentEnemy.isGoingToPos && !SSManager.Ins.isActive()){
			mAnim.speed = flipMediumSpeed;
		}else{
			mAnim.speed = 1.5f;
		}
		clearSpell ();
		mAnim.enabled = true;
	}

	/// <summary>
	/// On any of the three early returns the Animator stays enabled, so later drawSpell calls keep
	/// being ignored until a flip ends past these checks. On the full path, the new shape reaches
	/// drawSpell through CardsManager.setCardSpeel only after the Animator is switched off.
	/// </summary>
	public void flipEnd()
	{
		clearSpell ();

		if(Defence_M.Ins.blockDefenceCardFlip){
			return;
		}

		if(LevelManager.Ins.currentEnemy.isGoingToPos){
			return;
		}

		if(SSManager.Ins.isActive()){
			return;
		}

		CardsManager.Ins.cardGlow.SetActive(true);

		mAnim.enabled = false;
		mSpriteR.sprite = cardSprite;
		LevelManager.Ins.setShapeToDraw ();
		LevelManager.Ins.checkTutorial ();
		CardsManager.Ins.setCardSpeel (LevelManager.Ins.mValidNodes);

		if(wasSsActive){
			wasSsActive = false;
			clearSpell();
		}
	}

	public void setNormalCard()
	{
		if (!mSpriteR)
			return;
		
		mSpriteR.sprite = cardSprite;
	}

	public void setSSCards()
	{
		if (!mSpriteR)
			return;
		
		mSpriteR.sprite = ssCardSprite;
		flipCard ();
	}

}
