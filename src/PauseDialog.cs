/*
 * In Start, looks up the resume, home and restart buttons by child name, replacing inspector
 * values. A missing child makes GetComponent throw. SetActive shows or hides the dialog.
 */
using UnityEngine;

public class PauseDialog : BaseDialog
{
    public DialogButton ResumeButton;
    public DialogButton HomeButton;
    public DialogButton RestartButton;
    // Use this for initialization
    void Start()
    {
        ResumeButton = transform.FindChild("ResumeButton").GetComponent<DialogButton>();
        HomeButton = transform.FindChild("HomeButton").GetComponent<DialogButton>();
        RestartButton = transform.FindChild("RestartButton").GetComponent<DialogButton>();
    }

    public void SetActive(bool isActive)
    {
        transform.gameObject.SetActive(isActive);
    }
}
