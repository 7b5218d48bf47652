/*
 * Holds inspector data for one upgrade: a description key, an id and a gold cost.
 */
using UnityEngine;

public class Upgrade : MonoBehaviour 
{
	public string mDesc;
	public int mId;
	public int mCost;

	void Start () 
	{
	}
	
	void Update () 
	{
		
	}
}
