/*
 * Handles the pop-in rate-us prompt. Start finds the child buttons and background by name and
 * collapses their scales. SetActive then either resets those collapsed scales or plays staggered
 * elastic grow tweens. Before either, old iTween components are removed so earlier tweens can't
 * fight the new ones.
 */
using UnityEngine;

public class RateUsDialog : MonoBehaviour {
	public DialogButton RateUsButton;
	public DialogButton RateLaterButton;
	public GameObject Background;

	void Start () {
        // The children must be named RateNowButton, RateLaterButton and Bg, or the lookups fail.
        RateUsButton = transform.FindChild("RateNowButton").GetComponent<DialogButton>();
		RateLaterButton = transform.FindChild("RateLaterButton").GetComponent<DialogButton>();
        Background = transform.FindChild("Bg").gameObject;
        // The buttons start at y scale 0 and the background at x scale 0, so nothing is visible
        // until SetActive(true) grows them.
        RateUsButton.transform.localScale = new Vector3(RateUsButton.px, 0, RateUsButton.pz);
        RateLaterButton.transform.localScale = new Vector3(RateLaterButton.px, 0, RateLaterButton.pz);
        Background.transform.localScale = new Vector3(0, 1, 1);
	}
		
	public void Disable(){
		if(RateUsButton) RateUsButton.SetActive(false);
		if(RateLaterButton) RateLaterButton.SetActive(false);
	}
	
	public void Enable(){
		if(RateUsButton) RateUsButton.SetActive(true);
		if(RateLaterButton) RateLaterButton.SetActive(true);
	}
	
	public void SetActive(bool isActive){
		transform.gameObject.SetActive(isActive);
		// Old tweens are removed first, so a half-finished show or hide animation can't override
		// the new scales.
		RemoveComponents(RateUsButton.gameObject);
		RemoveComponents(RateLaterButton.gameObject);
		RemoveComponents(Background.gameObject);
		if(!isActive) {
            RateUsButton.transform.localScale = new Vector3(RateUsButton.px, 0, RateUsButton.pz);
	        RateLaterButton.transform.localScale = new Vector3(RateLaterButton.px, 0, RateLaterButton.pz);
	        Background.transform.localScale = new Vector3(0, 1, 1);
		}
		else {
			// The background widens over 1.5 seconds. The buttons follow after 0.8 and 1.2
			// seconds, each growing its y scale to py.
			iTween.ScaleTo(Background.gameObject,
			               iTween.Hash("x", Utils.getMultiObjectValueX(1.0f) ,
			                           "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
        
	        iTween.ScaleTo(RateUsButton.gameObject,
	                       iTween.Hash("name", "n1",
	                                   "y", RateUsButton.py,
	                                   "delay", 0.8f,
	                                   "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));

	        iTween.ScaleTo(RateLaterButton.gameObject,
	                       iTween.Hash("name", "n2",
	                                   "y", RateLaterButton.py,
	                                   "delay", 1.2f,
	                                   "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		}
	}
	
	/// <summary>
	/// Destroys every iTween component on the target. Unity's Destroy takes effect at the end of
	/// the frame, so the array read in each loop pass keeps its length during the loop.
	/// </summary>
	public void RemoveComponents(GameObject target){
		if(target.GetComponents<iTween>().Length > 0) {
			for(int i=0;i<target.GetComponents<iTween>().Length;i++){
				if(target.GetComponents<iTween>()[i])
					Destroy(target.GetComponents<iTween>()[i]);
			}
		}
	}
}
