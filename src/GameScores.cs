using UnityEngine;

/// <summary>
/// Saved counts of cleared and failed levels.
/// </summary>
public class GameScores : MonoBehaviour
{
	public static GameScores instance;
	
	void Awake()
	{
		instance = this;
	}
	
	public void UpdateComplete()
	{
		PlayerPrefs.SetInt("LevelsCleared",PlayerPrefs.GetInt("LevelsCleared")+1);
	}
	
	public void UpdateFailed()
	{
		PlayerPrefs.SetInt("LevelsFailed",PlayerPrefs.GetInt("LevelsFailed")+1);
	}
}
