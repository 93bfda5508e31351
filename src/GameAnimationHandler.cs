using UnityEngine;

// Plays and stops the stage cut-scenes: the AnimationObjects whose animIndex is the stage.
public class GameAnimationHandler : MonoBehaviour {
	public AnimationObject[] animationObjects = new AnimationObject[0];

	public void PlayRelevantAnimation (int stage) {
		foreach (AnimationObject a in animationObjects)
			if (a.animIndex == stage)
				a.PlayAnimation ();
	}

	// feedback (GameMessageHandler passes 2) is not needed to stop them.
	public bool StopRelevantAnimation (int stage, int feedback) {
		bool any = false;
		foreach (AnimationObject a in animationObjects) {
			if (a.animIndex == stage) {
				a.StopAnimation ();
				any = true;
			}
		}
		return any;
	}
}
