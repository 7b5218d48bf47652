/*
 * Defines an Enemy component whose Start and Update do nothing.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{

	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
