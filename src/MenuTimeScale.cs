/*
 * Resets the time scale to 1 and the physics step to 0.02 seconds when the object wakes.
 */
using UnityEngine;

public class MenuTimeScale : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
	{
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
	}
	
	void FixedUpdates()
	{
		Time.timeScale = 1f;
	}
}
