/*
 * At start, finds the close button among its children and the objective label anywhere in the
 * scene by name. Callers then toggle the dialog and set its text.
 */
using UnityEngine;

public class ObjectiveDialog : MonoBehaviour {
    public DialogButton CrossButton;
    public TextMesh text_objective;


	// Use this for initialization
	void Start ()
    {
        CrossButton = transform.FindChild("CrossButton").GetComponent<DialogButton>();
        text_objective = GameObject.Find("text_objective").GetComponent<TextMesh>();
	}

    public void SetActive(bool isactive)
    {
        transform.gameObject.SetActive(isactive);
    }

    public void SetText(string text)
    {
        text_objective.text = text;
    }
}
