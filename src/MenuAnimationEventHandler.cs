/*
 * Turns this object toward target every frame. AdjustRestrictedPosition pulls it along the line to
 * target so its distance ends at 30 units, and an animation event sets a completion flag.
 */
using UnityEngine;

public class MenuAnimationEventHandler : MonoBehaviour {

    bool animationCompleted = false;

    public Transform target;
    public Animation animationClip;

    /// <summary>
    /// LateUpdate lets the facing follow any movement made earlier in the same frame.
    /// </summary>
    void LateUpdate()
    {
        if (target != null)
        {
            transform.LookAt(target);
        }
    }

    public void AdjustRestrictedPosition()
    {
        float distanceFromLightGround = Vector3.Distance(target.localPosition, this.transform.localPosition);
        if (distanceFromLightGround > 10)
        {
            float distanceFromPlayer = Vector3.Distance(target.transform.position, this.transform.position);

            // For example, at 35 units the object moves 5 toward target; at 20 it moves 10 away.
            // Both cases end at 30.
            if (distanceFromPlayer > 30 || distanceFromPlayer < 29)
            {
                Vector3 newPosition = target.transform.position - this.transform.position;
                newPosition = newPosition.normalized;
                newPosition = newPosition * (distanceFromPlayer - 30f);
                // Slerp with t of 1 returns the end point, so the position simply snaps.
                this.transform.position = Vector3.Slerp(transform.position, transform.position + newPosition, 1f);
            }
        }
    }
    public void OnMenuAnimationComplete()
    {

        animationCompleted = true;

    }

}
