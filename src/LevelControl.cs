/*
 * Runs a level's state machine. GameStatusChange is the single entry point: it records the new
 * status and pauses or resumes background music, then ChangeDialogStatus swaps the UI dialogs,
 * freezes or restores Time.timeScale and asks AdsManager for an ad. Update turns Escape into Pause
 * or Resume and closes the map, and MissionCompletionHandler and other scripts reach
 * GameStatusChange through the lazily found Instance. On Clear, UpdatePrefs stores the highest
 * finished level for each mode, which MyLevels reads to unlock buttons. Once LevelLoader starts an
 * async scene load, the stored operation blocks every further status change and feeds the loading
 * slider.
 */
using UnityEngine;

public class LevelControl: MonoBehaviour
{
	/// <summary>
	/// Holds the starting status from the inspector, which Start applies; ShopLockManager reads it
	/// each frame to see whether the game is paused.
	/// </summary>
	public GameStatus gameStatus;
	/// <summary>
	/// ChangeDialogStatus shows or hides these objects as a group for each status; levelLoadingObj
	/// must contain a Slider for the progress bar.
	/// </summary>
	public GameObject playDialog,joystick,pauseDialog,clearDialog,failedDialog,levelLoadingObj,Radar,Map;
	/// <summary>
	/// Time scale saved just before pausing so PauseTimeScaleToggle can restore it; Start seeds it
	/// with the scale in effect when the level begins.
	/// </summary>
	float pausedTime;
	/// <summary>
	/// Non-null once LevelLoader has started a load; from then on GameStatusChange ignores every
	/// request and Update mirrors the load's progress.
	/// </summary>
	AsyncOperation level;
	private static LevelControl _instance;
	
	/// <summary>
	/// While true, GameStatusChange drops every request.
	/// </summary>
	public bool locked;	
	
	/// <summary>
	/// Finds the first LevelControl in the scene on first use and caches it, so callers need no
	/// inspector reference.
	/// </summary>
	public static LevelControl Instance {
		get 
		{
			if (_instance == null) {
				_instance = GameObject.FindObjectOfType<LevelControl>();
			}
			return _instance;
		}
	}
	 
	void Awake()
	{
	}
	
	void Start ()
	{
		pausedTime = Time.timeScale;
		// The postfix increment moves the field one step ahead before the call, so the call
		// receives the inspector value, which then differs from the field and passes the
		// same-status guard.
		GameStatusChange(gameStatus++);
		
	}
	
	void Update()
	{
		// Escape toggles the pause dialog only in Playing, Resume or Pause, so it does nothing on
		// the clear, failed or default screens.
		if((gameStatus == GameStatus.Playing || gameStatus == GameStatus.Resume || gameStatus == GameStatus.Pause) && !pauseDialog.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape))
			GameStatusChange(GameStatus.Pause);
		else if((gameStatus == GameStatus.Playing || gameStatus == GameStatus.Resume || gameStatus == GameStatus.Pause) && pauseDialog.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape))
			GameStatusChange(GameStatus.Resume);
		
		// Any left click or Escape closes the open map, and MapButton_Click then resumes play.
		if(IndicatorDistance.isShowingMap && (Input.GetKeyDown(KeyCode.Mouse0) ||  Input.GetKeyDown(KeyCode.Escape)))
		{			
			IndicatorDistance.isShowingMap=false;
			MapButton_Click(false);
		}
		
		//Loading progress bar
		if(level!=null)
		{
			levelLoadingObj.GetComponentInChildren<UnityEngine.UI.Slider>().value = level.progress;
		}
	}
	
	/// <summary>
	/// Formats seconds as zero-padded minutes and seconds: for 125 seconds, minutes is 2 and
	/// seconds is 5, giving 02:05. Any value at or below zero gives 00:00.
	/// </summary>
	string GetTimeString(float levelTimer)
	{
		if(levelTimer <= 0)
			return "00:00";
		float minutes = Mathf.Floor(levelTimer / 60);
		float seconds = Mathf.Floor(levelTimer % 60);
		return "" + ((minutes < 10)?"0":"") + minutes + ":" + ((seconds < 10)?"0":"") + seconds;
	}
	
	/// <summary>
	/// Opening the map locks input and switches to defaultStatus, which hides every dialog; closing
	/// it unlocks input and switches to Resume, which brings back the play dialog and restores the
	/// time scale.
	/// </summary>
	public void MapButton_Click(bool show)
	{
		if(show)
		{
			Map.SetActive(true);
			IndicatorDistance.isShowingMap = true;
			InputControl.lockControls = true;
			GameStatusChange(GameStatus.defaultStatus);
		}
		else
		{
			Map.SetActive(false);
			InputControl.lockControls = false;
			GameStatusChange(GameStatus.Resume);
		}
	}
	
	/// <summary>
	/// Records in PlayerPrefs which menu screen MenuGUIManager.Start should open, removes the
	/// object named Env, and loads scene index 1.
	/// </summary>
	public void MenuButton_Click(bool level)
	{
		GameStatusChange(GameStatus.defaultStatus);
		if(level)
		{
			PlayerPrefs.SetString("MenuWindow","Level");
			Debug.Log("khan");
		}
		else
		{
			PlayerPrefs.SetString("MenuWindow","Home");
			Debug.Log("han");
		}
		GameObject envir = GameObject.Find("Env");
		if(envir)
			Destroy(envir);
		LevelLoader(1);
	}

	/// <summary>
	/// Drops a request equal to the current status, any request once a load has started, and every
	/// request while locked. Failed and Clear report to GameScores and delay the dialog, time
	/// freeze and ad by 3.1 seconds through Invoke, which counts scaled time.
	/// </summary>
	public void GameStatusChange(GameStatus gs)
	{
		if(gs == gameStatus || level!=null || locked)
			return;
		switch(gs)
		{
			case GameStatus.defaultStatus:
				gameStatus = GameStatus.defaultStatus;
				PlaySound.BgMusicCheck();
				ChangeDialogStatus();
				break;
			
			case GameStatus.Resume:
				gameStatus = GameStatus.Resume;
				PlaySound.BgMusicCheck();
				ChangeDialogStatus();
				break;
			
			case GameStatus.Playing:
				gameStatus = GameStatus.Playing;
				PlaySound.BgMusicCheck();
				ChangeDialogStatus();
				break;
			
			case GameStatus.Pause:
				gameStatus = GameStatus.Pause;
				PlaySound.PauseBgMusic();
				ChangeDialogStatus();
				break;
			
			case GameStatus.Restart:
				gameStatus = GameStatus.Restart;
				PlaySound.PauseBgMusic();
				// LevelLoader switches to defaultStatus before it starts the load, so the
				// ChangeDialogStatus call below runs with defaultStatus and hides every dialog.
				LevelLoader(Application.loadedLevel);
				ChangeDialogStatus();
				break;
			
			case GameStatus.Failed:
				gameStatus = GameStatus.Failed;
				PlaySound.PauseBgMusic();
				GameScores.instance.UpdateFailed();
				Invoke("ChangeDialogStatus",3.1f);
				break;
			
			case GameStatus.Clear:
				gameStatus = GameStatus.Clear;
				PlaySound.PauseBgMusic();
				GameScores.instance.UpdateComplete();
				Invoke("ChangeDialogStatus",3.1f);
				break;
			
			default: 
				print("Nothing Changed in GameStatus");
				break;
		}
		// Runs for every accepted status, but only Clear writes progress.
		UpdatePrefs();
	}
	
	void UpdateScoreOnGUI()
	{
		switch(gameStatus)
		{
			case GameStatus.Clear: 
				break;
				
			case GameStatus.Failed: 
				break;	
				
			default: 
				print("Nothing Changed in scores");
				break;
		}
	}
	
	void UpdatePrefs()
	{
		switch(gameStatus)
		{
			case GameStatus.Clear: 
					// The stored level number is one less than the scene index, so finishing scene
					// 5 stores 4.
					int currLevel = Application.loadedLevel-1;
				// Progress is kept per mode: DesertAndJungle 1 updates currentLevel and 2 updates
				// DesertcurrentLevel. A value is written only when the key is missing or the new
				// level is higher, so replaying an earlier level never lowers it.
				if(PlayerPrefs.GetInt("DesertAndJungle")==1)
				{
					if(!PlayerPrefs.HasKey("currentLevel"))
					{
						PlayerPrefs.SetInt("currentLevel",currLevel);
					}
					else if(currLevel>PlayerPrefs.GetInt("currentLevel"))
					{
						PlayerPrefs.SetInt("currentLevel",currLevel);
					}
				}
				if(PlayerPrefs.GetInt("DesertAndJungle")==2)
				{
					if(!PlayerPrefs.HasKey("DesertcurrentLevel"))
					{
						PlayerPrefs.SetInt("DesertcurrentLevel",currLevel);
					}
					else if(currLevel>PlayerPrefs.GetInt("DesertcurrentLevel"))
					{
						PlayerPrefs.SetInt("DesertcurrentLevel",currLevel);
					}
				}
				break;
				
			case GameStatus.Failed: 
				break;	
				
			default: break;
		}
	}
	
	/// <summary>
	/// Switches to defaultStatus before it stores the operation, because once level is set the
	/// guard in GameStatusChange rejects every request. The time scale goes back to 1 because it is
	/// global and would otherwise stay frozen in the next scene.
	/// </summary>
	void LevelLoader(int levelIndex)
	{
		GameStatusChange(GameStatus.defaultStatus);
		levelLoadingObj.SetActive(true);
		level = Application.LoadLevelAsync(levelIndex);
		if(Time.timeScale < 1f)
			Time.timeScale = 1f;
	}
	
	/// <summary>
	/// Moves the object above the main camera to the scene root, under a new object placed at its
	/// position and rotation, so the enabled Animator moves it relative to that point; MotionBlur
	/// is enabled on its first child.
	/// </summary>
	void PlayerIsDead()
	{
		GameObject camera = Camera.main.transform.parent.gameObject;
		GameObject newParent = new GameObject("Camera Parent");
		camera.transform.parent = null;
		newParent.transform.position = camera.transform.position;
		newParent.transform.rotation = camera.transform.rotation;
		newParent.transform.parent = camera.transform.parent;
		camera.transform.parent = newParent.transform;
		camera.GetComponent<Animator>().enabled = true;
		camera.transform.GetChild(0).gameObject.GetComponent<MotionBlur>().enabled = true;
	}
	
	/// <summary>
	/// Runs at the end of every ChangeDialogStatus. Clear and Pause request a Unity ad, Failed
	/// requests an interstitial, and the other statuses show nothing.
	/// </summary>
	void UpdateAdsStatus()
	{
		switch(gameStatus)
		{
			case GameStatus.Playing: 
				break;	
				
			case GameStatus.defaultStatus: 
				break;
				
			case GameStatus.Resume:
				break;
				
			case GameStatus.Clear:
				print("clear....");
				AdsManager.Instance.showUnity();
				break;
				
			case GameStatus.Failed:
				print("Showing Admob Interstitial at Level Clear.......");
				AdsManager.Instance.ShowInterstitail();
				break;
				
			case GameStatus.Pause:
				print("Showing Unity Ad at Game Pause......");
				AdsManager.Instance.showUnity();
				break;
				
			default: 
				print("Tha Fi Khalfshaar Hondri");
				break;
		}
	}
	
	/// <summary>
	/// Every case sets all five objects, so no dialog from a previous status stays visible; Pause,
	/// Clear and Failed also freeze time, while Playing and Resume restore it.
	/// </summary>
	void ChangeDialogStatus()///change the a different dialog in every status (play/pause/clear/failed)
	{
		switch(gameStatus)
		{
			case GameStatus.defaultStatus: 
				clearDialog.SetActive(false);
				playDialog.SetActive(false);
				joystick.SetActive(false);
				pauseDialog.SetActive(false);
				failedDialog.SetActive(false);
				break;	
				
			case GameStatus.Playing: 
				playDialog.SetActive(true);
				joystick.SetActive(true);
				pauseDialog.SetActive(false);
				clearDialog.SetActive(false);
				failedDialog.SetActive(false);
				PauseTimeScaleToggle(false);
				break;
			
			case GameStatus.Pause: 
				pauseDialog.SetActive(true);
				joystick.SetActive(false);
				clearDialog.SetActive(false);
				failedDialog.SetActive(false);
				playDialog.SetActive(false);
				PauseTimeScaleToggle(true);
				break;
				
			case GameStatus.Resume:
				playDialog.SetActive(true);
				joystick.SetActive(true);
				pauseDialog.SetActive(false);
				clearDialog.SetActive(false);
				failedDialog.SetActive(false);
				PauseTimeScaleToggle(false);
				break;
				
			case GameStatus.Restart:
				pauseDialog.SetActive(false);
				joystick.SetActive(false);
				clearDialog.SetActive(false);
				failedDialog.SetActive(false);
				playDialog.SetActive(false);
				break;
				
			case GameStatus.Clear:
				clearDialog.SetActive(true);
				joystick.SetActive(false);
				pauseDialog.SetActive(false);
				failedDialog.SetActive(false);
				playDialog.SetActive(false);
				PauseTimeScaleToggle(true);
				break;
				
			case GameStatus.Failed:
				failedDialog.SetActive(true);
				joystick.SetActive(false);
				pauseDialog.SetActive(false);
				clearDialog.SetActive(false);
				playDialog.SetActive(false);
				PauseTimeScaleToggle(true);
				break;
			
			default: 
				print("Nothing Changed in Dialog");
				break;
		}
		UpdateAdsStatus();
	}
	
	/// <summary>
	/// Also tells GHQCommunication to pause or resume. The scale is saved only when pausing from a
	/// nonzero scale, so a second pause cannot overwrite it with zero; every other call restores
	/// the saved scale.
	/// </summary>
	void PauseTimeScaleToggle(bool pause)
	{
		GHQCommunication.instance.PauseGHQ(pause);
		if(Time.timeScale > 0 && pause)
		{
			pausedTime = Time.timeScale;
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = pausedTime;
		}
	}
}
