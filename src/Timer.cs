/*
 * Measures seconds on the level clock (Time.timeSinceLevelLoad) since StartTimer, minus time spent
 * paused, and can fire a repeating pulse every timeDelay seconds. StartTimer sets the origin, and
 * pause and resume add up the paused intervals. The getters recompute elapsed time only while the
 * timer is running and unpaused. When paused or stopped they return the last value they computed.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	
	double start = -1;
	double startTime = -1;
	double seconds = -1;
	double start_paused_seconds = -1;
	double paused_seconds = -1;
	
	int toggleCounter = 0;
	public bool isStarted;
	public bool isPaused;
	float timeDelay = 0;
		
	public void ResetTimer()
	{
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
        toggleCounter = 0;
	}
	
	public void ResetToggleCounter()
	{
		toggleCounter = 0;
	}
	
	public void Stop()
	{
		ResetTimer();
		isPaused = false;
		isStarted = false;
	}
	
	public int GetToggleCount()
	{
		return toggleCounter;
	}
	public void StartTimer()
	{
		//If already started then don't reset start.
		if (isStarted)
				return;
		ResetTimer();
		startTime = 0;
	 	start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}
		
	public void pause()
	{
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	
	public void resume()
	{
		isPaused = false;
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}
	
	public void SetTimeDuration(float t)
	{
		timeDelay = t;
	}
	
	public float GetTimeDuration()
	{
		return timeDelay;
	}
	
	public void Increment(float t )
	{
		// Moving start forward shortens the elapsed time. If start would pass the current time,
		// the elapsed time would be negative, so the timer resets and stops instead.
		start += t;
		if (start > Time.timeSinceLevelLoad)
			ResetTimer();
	}
	
	public void Decrement(float t)
	{
		start -= t;
		if (start < 0)
			ResetTimer();
	}
	
	public int GetElapsedTime()
	{
		
		if (!isPaused && isStarted)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		}
		 
		return (int)seconds;
	}
	
	public float GetElapsedSeconds()
	{
		
		if (!isPaused && isStarted)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)seconds;
		}

		return (float)seconds;
	}
	
	public bool Toggle()
	{
		if (!isPaused && isStarted)
		{	
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;		
			// The interval is measured from the previous firing, not from a fixed schedule: with
			// timeDelay 2, a check at 2.3 s fires, and the next firing needs 4.3 s.
			if ((seconds - startTime) >= timeDelay)
			{
				startTime = seconds;

				// Counts every firing until ResetTimer or ResetToggleCounter clears it.
				toggleCounter += 1;
				return true;
			}
			else
			return false;
		}
		return false;
	}
}
