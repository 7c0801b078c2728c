/*
 * Static coroutine helpers that run a callback after a delay, after a real-time delay, or at the
 * end of the frame. They only run once the returned enumerator is passed to StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System;

public class Timer
{
	
	
	// no repeat
	public static IEnumerator Start(float duration, Action callback)
	{
		return Start(duration, false, callback);
	}
	
	// repeat
	public static IEnumerator Start(float duration, bool repeat, Action callback)
	{
		do {
			yield return new WaitForSeconds(duration);
			if (callback != null){
				callback ();	
			}
		} while (repeat);
	}
	
	public static IEnumerator StartRealtime(float time, Action callback)
	{
		float start = Time.realtimeSinceStartup;
		// Real time ignores Time.timeScale, so this callback still fires while the game is paused.
		while (Time.realtimeSinceStartup < start + time)
		{
			yield return null;
		}
		
		if (callback != null){
			callback ();	
		}
	}
	
	public static IEnumerator NextFrame(Action callback)
	{
		yield return new WaitForEndOfFrame();
		if (callback != null){
			callback ();	
		}
	}	
	
	
}
