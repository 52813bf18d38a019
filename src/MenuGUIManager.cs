/*
 * Runs the main menu as a set of panels toggled with SetActive. Start restores the sound icons
 * and, using PlayerPrefs flags left by a level, reopens the jungle or desert level screen; the
 * button handlers then move between panels. Jungle and Desert store DesertAndJungle as 1 or 2, the
 * mode that LevelControl.UpdatePrefs and MyLevels use to choose the progress key. MapLoadLevel and
 * MapLoadLevelDesert keep an async load from the level managers, after which Escape is ignored and
 * Update feeds the load's progress to the slider.
 */
using UnityEngine;

public class MenuGUIManager : MonoBehaviour
{
	public GameObject LiveView,MapView, SettingsPanel, QuitPanel,ModePanel,DesertLevel;
	public GameObject musicOn,musicOff,soundOn,soundOff;
	public GameObject help;
	
	public static int gotolevel;
	/// <summary>
	/// Non-null once a level load starts; it blocks Escape handling and drives the slider.
	/// </summary>
	private AsyncOperation Level;
	public UnityEngine.UI.Slider LevelLoader;
	/// <summary>
	/// Set in Start to the most recently started menu.
	/// </summary>
	public static MenuGUIManager instance;
	
	void Start()
	{
		print("Main");
		instance = this;
		
		// Each icon pair shows only the state that matches the stored flag, where 1 means on.
		bool status = MyAudioSettings.soundEffects == 1;
		soundOff.SetActive(!status);
		soundOn.SetActive(status);
		
		status = MyAudioSettings.background == 1;
		musicOff.SetActive(!status);
		musicOn.SetActive(status);
		
		// Set by LevelControl.MenuButton_Click and deleted after reading, so it applies once. The
		// back call changes panels only if the map, settings or quit panel is active; "Level" also
		// sets the current mode's panel flag read below.
		if(PlayerPrefs.HasKey("MenuWindow"))
		{
			if(PlayerPrefs.GetString("MenuWindow")=="Level")
			{
				MenuBackButton_Click();
				if(PlayerPrefs.GetInt("DesertAndJungle")==1)
					PlayerPrefs.SetInt("JungleModePanel",1);
				else if(PlayerPrefs.GetInt("DesertAndJungle")==2)
					PlayerPrefs.SetInt("DesertModepanel",1);
			}
			PlayerPrefs.DeleteKey("MenuWindow");
		}
		else
		{
			print("Showing startapp, Banner and interstitial ad at main menu on Start function......");
		}
		// Both flags are reset to 0 after use, so they open the level screen only once.
		if(PlayerPrefs.GetInt("JungleModePanel")==1)
		{
			
			LiveView.SetActive(false);
			MapView.SetActive(true);
			PlayerPrefs.SetInt("JungleModePanel",0);
		}
		if(PlayerPrefs.GetInt("DesertModepanel")==1)
		{
			
			LiveView.SetActive(false);
			DesertLevel.SetActive(true);
			PlayerPrefs.SetInt("DesertModepanel",0);
		}		
		AdsManager.Instance.ShowInterstitail();
	}
	
	void Update()
	{
		// Escape on the home view opens the quit panel, and on the map, settings or quit panel it
		// goes back. Settings is excluded from the first test because MenuSettingsButton_Click
		// leaves LiveView active under it.
		if(Input.GetKeyDown(KeyCode.Escape) && Level==null)
		{
			if(LiveView.activeInHierarchy && !SettingsPanel.activeInHierarchy)
			{
				MenuQuitButton_Click();
				AdsManager.Instance.showHeyzap();
			}
			else if(MapView.activeInHierarchy || SettingsPanel.activeInHierarchy || QuitPanel.activeInHierarchy)
			{
				MenuBackButton_Click();
			}
		}
		//Loading progress bar
		if(Level!=null)
		{
			LevelLoader.value = Level.progress;
		}
	}	
	
	public void MenuStartButton_Click()
	{
		LiveView.SetActive(false);
		ModePanel.SetActive(true);
	}

	public void back(){
		MapView.SetActive(false);
		ModePanel.SetActive(true);
	}
	public void modeback(){
		LiveView.SetActive(true);
		ModePanel.SetActive(false);
	}	
	public void mapback(){
		
		LiveView.SetActive(true);
		
		help.SetActive(false);
	}
	
	public void DesertBack(){
		DesertLevel.SetActive(false);
		ModePanel.SetActive(true);
	}
	
	public void Jungleback(){
		MapView.SetActive(false);
		ModePanel.SetActive(true);
	}
	public void Jungle(){
	MapView.SetActive(true);
	ModePanel.SetActive(false);
		PlayerPrefs.SetInt("DesertAndJungle",1);
		AdsManager.Instance.ShowInterstitail();
	}
	public void Desert(){
		DesertLevel.SetActive(true);
		ModePanel.SetActive(false);
		PlayerPrefs.SetInt("DesertAndJungle",2);
		AdsManager.Instance.ShowInterstitail();

	}
	public void showmap(){
		LiveView.SetActive(false);
		help.SetActive(true);
		AdsManager.Instance.ShowInterstitail();
	}
	/// <summary>
	/// Every branch returns to the home view; when none of the three panels is active, only the
	/// music check runs.
	/// </summary>
	public void MenuBackButton_Click()
	{
		PlaySound.BgMusicCheck();
		if(MapView.activeInHierarchy)
		{
			LiveView.SetActive(true);
			MapView.SetActive(false);
			SettingsPanel.SetActive(false);
			QuitPanel.SetActive(false);
		}
		else if(SettingsPanel.activeInHierarchy)
		{
			LiveView.SetActive(true);
			MapView.SetActive(false);
			SettingsPanel.SetActive(false);
			QuitPanel.SetActive(false);
		}
		else if(QuitPanel.activeInHierarchy)
		{
			LiveView.SetActive(true);
			MapView.SetActive(false);
			SettingsPanel.SetActive(false);
			QuitPanel.SetActive(false);
		}		
		print("Showing Banner and interstitial ad at main menu......");
	}
	
	public void MenuQuitButton_Click()
	{
		PlaySound.PauseBgMusic();
		QuitPanel.SetActive(true);
		LiveView.SetActive(false);
		MapView.SetActive(false);
		SettingsPanel.SetActive(false);
		AdsManager.Instance.showHeyzap();
	}
	
	public void MenuSettingsButton_Click()
	{
		SettingsPanel.SetActive(true);
		QuitPanel.SetActive(false);
		LiveView.SetActive(true);
		MapView.SetActive(false);
		AdsManager.Instance.ShowInterstitail();
	}
	
	public void MapLoadLevel()//load jungle level
	{
		// Keeps the returned load so Update can show its progress; the slider's parent object
		// serves as the loading screen.
		Level = GUIlevelManager.instance.loadSelectedLevel();
		LevelLoader.transform.parent.gameObject.SetActive(true);
	}
	
	public void MapLoadLevelDesert()//load desert level
	{
		Level = GUIDesertlevelManager.instance.loadSelectedLevel();
		LevelLoader.transform.parent.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// The flag is first set to the opposite of status because the toggle stores 1 minus it. For
	/// status true, 0 is set, SFX is saved as 1 and read back, so the flag ends up equal to status.
	/// </summary>
	public void MenuSound_click(bool status)
	{
		soundOff.SetActive(!status);
		soundOn.SetActive(status);
		if(status)
		{
			MyAudioSettings.soundEffects = 0;
			MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
		}
		else
		{
			MyAudioSettings.soundEffects = 1;
			MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
		}
		print(status+""+MyAudioSettings.soundEffects);
	}
	
	/// <summary>
	/// Uses the same inverted toggle as MenuSound_click, then BgMusicCheck plays or pauses the
	/// music to match.
	/// </summary>
	public void MenuMusic_click(bool status)
	{
		musicOff.SetActive(!status);
		musicOn.SetActive(status);
		
		if(status)
		{
			MyAudioSettings.background = 0;
			MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
		}
		else
		{
			MyAudioSettings.background = 1;
			MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
		}
		print(status+""+MyAudioSettings.background);
		PlaySound.BgMusicCheck();
	}
}
