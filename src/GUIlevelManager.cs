using UnityEngine;

/// <summary>
/// The jungle level panel: a level button selects its scene, and MenuGUIManager.MapLoadLevel loads it.
/// </summary>
public class GUIlevelManager : MonoBehaviour
{
	public static GUIlevelManager instance;
	
	void Awake()
	{
		instance = this;
	}
	
	public void SelectLevel(int scene)
	{
		MenuGUIManager.gotolevel = scene;
	}
	
	public AsyncOperation loadSelectedLevel()
	{
		return Application.LoadLevelAsync(MenuGUIManager.gotolevel);
	}
}
