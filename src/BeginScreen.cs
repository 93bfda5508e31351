/*
 * At scene start, hides the controls and text objects and writes the current objective text from
 * GameConstants into the objective label.
 */
using UnityEngine;

public class BeginScreen : MonoBehaviour {
	
	
	public TextMesh objective;
	public DialogButton StartMissionButton;
	public GameObject Controls;
	public GameObject TextObjects;
	
	// Use this for initialization
	void Start () {
		Controls.SetActive(false);
		TextObjects.SetActive(false);
		objective.text = GameConstants.currentObjectiveText + string.Empty;

	}
}
