/*
 * Loads the MainMenu scene as soon as this object starts.
 */
using UnityEngine;

public class GameLoader : MonoBehaviour {

	void Start () {


        Application.LoadLevel("MainMenu");
    }
	
	void Update () {
	
	}
}
