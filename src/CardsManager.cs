/*
 * Singleton that owns one card per spell base and routes spell drawing to the current one, cCard.
 * setCard hides every object in cardList and activates the card for the given base. It does
 * nothing while SS mode is active or while LevelManager is decreasing SS. Update keeps the glow
 * and shine objects on the current card, 0.1 further along z. Awake starts a yoyo tween that moves
 * the whole card container 0.15 units up and back, looping forever.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CardsManager : MonoBehaviour
{
	[Header("Card Glow")]
	public GameObject cardGlow;
	public GameObject cardShine;

	public static CardsManager Ins;

	public List<GameObject> cardList;

	public Card cardBase4;
	public Card cardBase5;
	public Card cardBase6;
	public Card cardBase7;
	public Card cardBase8;

	public Card cCard;
	public Card cCard_old;

	private Tweener cardTween;
	private Vector3 cardTweenPos;

	public GameObject cardsContainer;

	private bool bounceStarted;

	private void Awake()
	{
		Ins = this;
		cardTweenPos = cardsContainer.transform.position;
		cardTweenPos.y += 0.15f;
		startBounce ();
	}

	private void Update()
	{
		if(cCard != null){
			Vector3 posit = cCard.transform.position;
			posit.z = cCard.transform.position.z + 0.1f;
			cardGlow.transform.position = posit;
			cardShine.transform.position = posit;
		}
	}

	public void setCard(int _base)
	{
		if(LevelManager.Ins.isDecreasingSS){
			return;
		}

		if(SSManager.Ins.isActive()){
			return;
		}

		for (int i = 0; i < cardList.Count; i++) {
			cardList[i].SetActive(false);
		}

		switch(_base)
		{
			// Bases 1 to 5 map to cardBase4 through cardBase8. Any other value keeps the previous
			// cCard, and that card is reactivated after all the cards were hidden.
			case Game.BASE_4: cCard = cardBase4; break;
			case Game.BASE_5: cCard = cardBase5; break;
			case Game.BASE_6: cCard = cardBase6; break;
			case Game.BASE_7: cCard = cardBase7; break;
			case Game.BASE_8: cCard = cardBase8; break;
		}

		cCard.gameObject.SetActive (true);
	}

	public void setCardSpeel(int [] _spell)
	{
		// The new-spell sound plays even when SS mode stops the shape from being drawn.
		SoundFX.Ins.Play (SoundFX.Ins.newSpell);
		if (SSManager.Ins.isActive()){
			return;
		}

		cCard.drawSpell (_spell);
	}

	public void cleanCardSpeel()
	{
		if (!cCard)
			return;

		cCard.clearSpell ();
	}

	public void setNormalCard()
	{
		cCard.clearSpell ();
		cCard.setNormalCard ();
	}

	public void setCardSs()
	{
		cCard.clearSpell ();
		cCard.setSSCards ();
	}

	public void startBounce()
	{
		if(bounceStarted){
			return;
		}
		bounceStarted = true;

		cardTween = cardsContainer.transform.DOMove (cardTweenPos, 0.5f, false).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
	}

	public void pauseBounce()
	{
		cardTween.Pause();
	}
		
	public void unpauseBounce()
	{
		cardTween.Play();
	}

}
