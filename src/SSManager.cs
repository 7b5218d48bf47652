/*
 * Fills a slider with points on each increment and turns on the SS state across hero, level, UI
 * and cards once the value reaches maxValue. While SS is active, increments are ignored until
 * deactivateSS clears the flag and empties the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class SSManager : MonoBehaviour 
{
	public static SSManager Ins;
	
	[HeaderAttribute("SS Bar")]
	public Slider ssBar;
	
	private bool active;
	private int ssIncAmount = 25;
	private float ssTime = 3000;
	
	void Awake()
	{
		Ins = this;
	}
	
	/// <summary>
	/// The amount becomes the bar's maximum, not a per-call step; getSSTime later adds the passive
	/// upgrade bonus to the stored time.
	/// </summary>
	public void setSS(int _incAmount, float _time)
	{
		ssBar.maxValue = _incAmount;
		ssTime = _time;
	}
	
	public float getSSTime()
	{
		return ssTime + UpgradesMngr.Ins.getSsPasiveValue();
	}
	
	public void incrementSS()
	{
		if(active){return;}
		int ssAmount = LevelManager.Ins.currentEnemy.score;	

		// Example: an enemy score of 10 with the staff adds 10 + STAFF_SS_AMOUNT to the bar.
		if (LevelManager.Ins.CurrentHero.mStaffMngr.haveStaff(Game.STAFF_SS_VAL))
		{
			ssAmount = ssAmount + GeneralData.STAFF_SS_AMOUNT;
		}
		
		ssBar.value += ssAmount;

		if(ssBar.value >= ssBar.maxValue )
		{
			activateSS();
		}
	}

	public void incrementSS(int _amount)
	{
		if(active){return;}
		int ssAmount = _amount;
		
		if (LevelManager.Ins.CurrentHero.mStaffMngr.haveStaff(Game.STAFF_SS_VAL))
		{
			ssAmount = ssAmount + GeneralData.STAFF_SS_AMOUNT;
		}
		
		ssBar.value += ssAmount;
		
		if(ssBar.value >= ssBar.maxValue )
		{
			activateSS();
		}
	}
	
	public void activateSS()
	{
		// The guard stops a direct call made while already active from repeating every side effect
		// below.
		if(active){return;}
		active = true;
		CardsManager.Ins.cCard.wasSsActive = true;
		LevelManager.Ins.CurrentHero.activateSS();
		LevelManager.Ins.ssDarkArea.SetActive(true);
		UxManager.Ins.activateSsLabel();
		CardsManager.Ins.setCardSs();
	}
	
	public void deactivateSS()
	{
		active = false;
		ssBar.value = 0;
	}
	
	public bool isActive()
	{
		return active;
	}
}
