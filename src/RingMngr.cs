/*
 * Drives a ring's visual states: a dark overlay toggled on request, a success animation, and a
 * white flash. Update switches the flash off once hitTime (0.08 s) has passed since the last flash
 * call.
 */
using UnityEngine;

public class RingMngr : MonoBehaviour 
{
	public static RingMngr Ins;
	
	public GameObject darkArea; 
	public GameObject whiteArea; 
	public Animator succesEffect;
	
	private bool isHitted;
	private float lastHitTime;
	private float hitTime = 0.08f;
	private Renderer mRender;
	
	void Awake ()
	{
		Ins = this;
		mRender = GetComponent<Renderer>();
	}
	
	void Update ()
	{
		// Repeated flash calls move lastHitTime forward, so the white area stays on until 0.08 s
		// after the latest one.
		if(isHitted && Time.time > lastHitTime + hitTime)	
		{
			stopHit();
		}
	}
	
	public void setDark()
	{
		// The dark overlay is not shown while UxManager reports isNewBaseActive.
		if(UxManager.Ins.isNewBaseActive){return;}
		darkArea.SetActive(true);
	}
	
	public void setNormal()
	{
		darkArea.SetActive(false);
	}
	
	public void playFailState()
	{
	}
	
	public void playVictoryState()
	{
		succesEffect.gameObject.SetActive(true);
		succesEffect.Play("RingSuccessEffect");
	}
	
	public void flash()
	{
		lastHitTime = Time.time;
		isHitted = true;
		whiteArea.SetActive(true);
	}
	
	public void stopHit()
	{
		isHitted = false;
		whiteArea.SetActive(false);
	}
}
