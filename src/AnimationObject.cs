/*
 * Hides both groups of linked objects on Awake; PlayAnimation waits delayBeforePlay seconds in a
 * coroutine, then shows both groups and plays the attached animation. StopAnimation stops only the
 * animation and leaves the objects shown.
 */
using UnityEngine;
using System.Collections;

public class AnimationObject : MonoBehaviour 
{
	public int animIndex;
	public float delayBeforePlay;
	public GameObject[] ActiveRuntimeObjects;
	public GameObject[] DeactiveRuntimeObjects;
	
	void Awake()
	{
		SetAllObjectsActive(false);
	}
	
	
	/// <summary>
	/// Passes the same flag to both arrays, so the two groups are always shown or hidden together.
	/// </summary>
	public void SetAllObjectsActive(bool inactive)
	{
		SetRuntimeObjectsActive(inactive);
		SetDeactiveRuntimeObjectsActive(inactive);
	}
	
	public void SetRuntimeObjectsActive(bool isActive)
	{
		for(int i = 0; i < ActiveRuntimeObjects.Length; i++)
		{
			ActiveRuntimeObjects[i].SetActive(isActive);
		}
	}
	
	public void SetDeactiveRuntimeObjectsActive(bool isActive)
	{
		
		for(int i = 0; i < DeactiveRuntimeObjects.Length; i++)
		{
			DeactiveRuntimeObjects[i].SetActive(isActive);
		}
	}
	
	public void PlayAnimation()
	{
		StartCoroutine(PlayAnimationDelayed());
	}
	
	public void StopAnimation()
	{
		animation.Stop();
	}
	
	IEnumerator PlayAnimationDelayed()
	{
		// WaitForSeconds counts scaled time, so a lowered Time.timeScale stretches this delay in
		// real seconds.
		yield return new WaitForSeconds(delayBeforePlay);
		SetAllObjectsActive(true);
		animation.Play();
	}
	
	public void OnAnimationCompleteEvent (int feedback)
	{
	}
	
}
