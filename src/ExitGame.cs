/*
 * Holds empty Start and Update methods and does nothing at runtime.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
