/*
 * Measures real time with Time.unscaledTime, so time scale changes do not affect it: elapsed is
 * now minus start minus total paused time. After StartTimer, polling Toggle returns true once
 * every timeDelay seconds.
 */
using UnityEngine;

//
// Use this script to get an event similar to Invoke, but with a time that is independent of Time.scale
//

public class UnscaledTimer : MonoBehaviour {
	
	double start = -1;
	public bool isStarted;
	public bool isPaused;
	double	startTime = -1;
	double seconds = -1;
	double start_paused_seconds = -1,paused_seconds = -1;
	float timeDelay;
	
	public void	reset()
	{
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.unscaledTime;
		startTime = 0;
	}
	
	public void	Stop()
	{
		reset();
		isPaused = false;
		isStarted = false;
	}
	
	public void	StartTimer()
	{
		if (isStarted)
			return ;
		reset();
		startTime = 0;
		start = Time.unscaledTime;
		isStarted = true;
		isPaused = false;
	}
	
	public void	pause()
	{
		start_paused_seconds = Time.unscaledTime;
		isPaused = true;
	}
	
	public void	resume()
	{
		isPaused = false;
		paused_seconds += Time.unscaledTime - start_paused_seconds;
	}

	public void SetTimeDuration(float t)
	{
		timeDelay = t;
	}
	
	/// <summary>
	/// Moves start later, which shortens the elapsed time; if start ends up in the future, reset
	/// clears everything, isStarted included.
	/// </summary>
	public void Increment(float t)
	{
		start += t;
		if (start > Time.unscaledTime)
			reset();
	}
	
	public void Decrement(float t)
	{
		start -= t;
		if (start > Time.unscaledTime)
			reset();
	}
	
	public int	GetElapsedTime()
	{
		if (!isPaused && isStarted)
		{
			seconds = Time.unscaledTime - start - paused_seconds;
			return (int)seconds;
		}
		// While paused or stopped this returns the last computed value, which stays -1 until the
		// first computation since reset never touches seconds.
		return (int)seconds;
	}
	
	public float	GetElapsedSeconds()
	{
		if (!isPaused && isStarted)
		{
			seconds = Time.unscaledTime - start - paused_seconds;
			return ((float) seconds);
		}
		return ((float) seconds);
	}
	
	public bool	Toggle()
	{
		if (!isPaused && isStarted)
		{
			seconds = Time.unscaledTime - start - paused_seconds;
			// Example: with timeDelay 2 and elapsed 2.1 this returns true and sets startTime to
			// 2.1, so the next true needs elapsed of at least 4.1.
			if (seconds - startTime >= timeDelay)
			{	startTime = seconds; return true; }
			return false;
		}
		return false;
	}
}
