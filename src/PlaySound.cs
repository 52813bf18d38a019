/*
 * Works as a static audio hub. Awake stores this object's AudioSource as the background music
 * source; the static methods then play sound effects only when MyAudioSettings.soundEffects is 1,
 * and play or pause the music according to MyAudioSettings.background.
 */
using UnityEngine;


public class PlaySound : MonoBehaviour
{
	public AudioClip buttonClickSound;
	
	public static GameObject instance;
	
	public static PlaySound Click;
	public static bool Done;
	
	public static AudioSource audioEffect = null;
	void Awake()
	{
		audioEffect = audio;
		instance = gameObject;
		Click = this;
		
		if(PlayerPrefs.HasKey("BackgroundSound"))
			MyAudioSettings.background =  PlayerPrefs.GetInt("BackgroundSound");
		
	}		
	
	void Start()
	{
		BgMusicCheck();
		AudioListener.volume = 1;
	}
	
	/// <summary>
	/// With loop true, the source's own clip plays and the clip and volume arguments are ignored;
	/// otherwise the clip plays once on top of whatever the source is already playing.
	/// </summary>
	public static void PlayEffect(AudioSource audioSrc,AudioClip clip,float volume    = 1, bool loop = false )
	{
		if(MyAudioSettings.soundEffects == 1)
		{
			if(loop)
			{
				audioSrc.Play();
			}
			else
			{
				audioSrc.PlayOneShot(clip, volume);	
			}
		}		
	}
	
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume    = 1 )
	{
		if(MyAudioSettings.soundEffects == 1)
		{
			AudioSource.PlayClipAtPoint(clip, position, volume);
		}
	}
	
	public static void BgMusicCheck()
	{
		if(MyAudioSettings.background == 1)
		{
			audioEffect.Play();
		}
		else 
		{
			audioEffect.Pause();
		}
	}

	public static void PauseBgMusic() 
	{
		audioEffect.Pause ();
		// Also sends PauseBGSound to this object, with no receiver required.
		instance.SendMessage("PauseBGSound",SendMessageOptions.DontRequireReceiver);
	}
	
	public void PlayButtonSound()
	{
		if(MyAudioSettings.soundEffects == 1)
		{
			// In this branch soundEffects is 1, so the clip plays at full volume.
			AudioSource.PlayClipAtPoint(buttonClickSound, transform.position, MyAudioSettings.soundEffects);
		}
	}
}//End of Class.
