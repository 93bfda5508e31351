/*
 * Holds an integer tagging value and an isLocked flag that defaults to true; it has no behavior.
 */
using UnityEngine;

public class LevelCheck : MonoBehaviour {
	
	public int tagging;
	public bool isLocked= true;
	
	// Use this for initialization
	void Start () {
		
		
	}	
	
}//class of LevelCheck
