/*
 * Briefly turns off the UI event system to swallow input; Update turns it back on once 0.15 s has
 * passed since the most recent block.
 */
using UnityEngine;
using DG.Tweening;

public class UIManager : MonoBehaviour 
{	
	public static UIManager Ins;
	
	public GameObject eventSystem; 
	
	private bool isBlocked;
	private float lastBlockTime;
	private float blockTime = 0.15f;
	
	void Awake()
	{
		Ins = this;
	}
	
	void Update ()
	{
		if(isBlocked && Time.time > lastBlockTime + blockTime)	
		{
			stopBlockEventSyste();
		}
	}
	
	/// <summary>
	/// Calling again while blocked restarts the window from the new time.
	/// </summary>
	public void blockEventSystem()
	{
		eventSystem.SetActive(false);
		lastBlockTime = Time.time;
		isBlocked = true;
	}
	
	public void stopBlockEventSyste()
	{
		eventSystem.SetActive(true);	
		isBlocked = false;
	}
}
