using UnityEngine;

/// <summary>
/// The desert level panel, behind MenuGUIManager.MapLoadLevelDesert.
/// </summary>
public class GUIDesertlevelManager : GUIlevelManager
{
	public static new GUIDesertlevelManager instance;
	
	void Awake()
	{
		instance = this;
	}
}
