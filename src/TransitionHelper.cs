using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransitionHelper : MonoBehaviour {

	public static IEnumerator Transition(float totalTime, Action<float> transition, Action callback = null)
	{
		float startTime = Time.time; //Time.time contains current frame time, so remember starting point
		float endTime = startTime + totalTime;
		
		if(totalTime > 0)
			while (Time.time <= endTime)
			{
				float percentage = (Time.time - startTime) / totalTime;
				
				transition(percentage); //apply change
				yield return new WaitForEndOfFrame(); //wait for the next frame
			}
		transition (1);
		if (callback != null)
			callback ();
	}
}
