/*
 * Runs a one-shot timer as a coroutine on Time.time, optionally reporting fractional progress at
 * fixed intervals, then fires the finish callbacks and destroys this component. Callbacks
 * accumulate on private events, so each StartCountdown call adds another subscriber.
 */
using System.Collections;
using UnityEngine;

public class Countdown : MonoBehaviour
{
	private float startTime;
	private float elapsedTime;
	private int progressCount;
	
	private event System.Action Finished;
	private event System.Action<float> Progress;
	
	public void StartCountdown(int seconds, System.Action OnFinished)
	{
		Finished += OnFinished;
		StartCoroutine(Count(seconds));
	}
	
	public void StartCountdown(int seconds, System.Action OnFinished, float progress, System.Action<float> OnProgress)
	{
		Finished += OnFinished;
		Progress += OnProgress;
		progressCount = (int)(seconds / progress);
		StartCoroutine(CountWithProgress(seconds, progress));
	}
	
	private IEnumerator Count(int duration)
	{
		startTime = Time.time;

		while (elapsedTime < duration)
		{
			elapsedTime = Time.time - startTime;
			yield return null;
		}
		
		if (Finished != null) Finished();
		// Destroy removes only this component, not its GameObject.
		Destroy(this);
	}
	
	private IEnumerator CountWithProgress(int duration, float progress)
	{
		int i = 1;
		startTime = Time.time;

		while (elapsedTime < duration)
		{
			elapsedTime = Time.time - startTime;
			
			// At most one report per frame: with progress 0.5 and duration 2, reports are 0.25,
			// 0.5, 0.75 and 1.0.
			if (elapsedTime > progress * i)
			{
				if (Progress != null) Progress(progress * i / duration);
				i++;
			}

			yield return null;
		}
		
		if (Finished != null) Finished();
		Destroy(this);
	}
}
