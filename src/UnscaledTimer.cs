/*
 * Works like Timer but reads Time.unscaledTime, so elapsed time keeps counting when Time.timeScale
 * is slowed or set to zero, and it does not restart with a level load. It keeps no toggle counter.
 * Toggle only reports whether timeDelay seconds have passed since its last true result.
 */
using UnityEngine;

public class UnscaledTimer : MonoBehaviour {
	
	double start = -1;
	double startTime = -1;
	double seconds = -1;
	double start_paused_seconds = -1;
	double paused_seconds = -1;
	
	public bool isStarted;
	public bool isPaused;
	float timeDelay = 0;

	public void reset()
	{
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.unscaledTime;
		startTime = 0;
	}
	
	public void Stop()
	{
		reset();
		isPaused = false;
		isStarted = false;
	}
	
	public void StartTimer()
	{
		//If already started then don't reset start.
		if (isStarted)
			return;
		// reset sets the paused total, which starts at -1, to zero before timing begins.
		reset();
		startTime = 0;
		start = Time.unscaledTime;
		isStarted = true;
		isPaused = false;
	}
	
	public void pause()
	{
		start_paused_seconds = Time.unscaledTime;
		isPaused = true;
	}
	
	public void resume()
	{
		isPaused = false;
		paused_seconds += Time.unscaledTime - start_paused_seconds;
	}
	
	public void SetTimeDuration(float t)
	{
		timeDelay = t;
	}

	

	public void Increment(float t )
	{
		start += t;
		if (start > Time.unscaledTime)
			reset();
	}
	
	public void Decrement(float t)
	{
		// Pulling start back lengthens the elapsed time. If start would fall below zero, the timer
		// resets and stops.
		start -= t;
		if (start < 0)
			reset();
	}
	
	public int GetElapsedTime()
	{
		
		if (!isPaused && isStarted)
		{
			seconds = Time.unscaledTime - start - paused_seconds;
			return (int)seconds;
		}
		
		return (int)seconds;
	}
	
	public float GetElapsedSeconds()
	{
		
		if (!isPaused && isStarted)
		{
			seconds = Time.unscaledTime - start - paused_seconds;
			return (float)seconds;
		}
		
		return (float)seconds;
	}
	
	public bool Toggle()
	{
		if (!isPaused && isStarted)
		{	
			seconds = Time.unscaledTime - start - paused_seconds;		
			if ((seconds - startTime) >= timeDelay)
			{
				startTime = seconds;
				
			
				return true;
			}
			else
				return false;
		}
		return false;
	}
}
