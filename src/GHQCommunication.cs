using UnityEngine;

/// <summary>
/// The HQ radio: its AudioSource pauses and resumes with the game.
/// </summary>
public class GHQCommunication : MonoBehaviour
{
	public static GHQCommunication instance;
	
	void Awake()
	{
		instance = this;
	}
	
	public void PauseGHQ(bool pause)
	{
		if(pause)
			audio.Pause();
		else
			audio.UnPause();
	}
}
