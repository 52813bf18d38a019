// The editor's part: builds each scene's objects and fills their fields as the inspector would.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Scene 1 is the main menu, scenes 2 to 5 the four levels.
	/// </summary>
	public static void Register()
	{
		// Engine.Frame destroys the old scene's objects, sets Application.loadedLevel and then
		// calls the builder stored here for that index, so the one Level builder serves all four
		// levels by reading the index.
		Engine.Scenes[1] = Menu;
		for(int scene = 2; scene <= 5; scene++)
			Engine.Scenes[scene] = Level;
	}
	
	/// <summary>
	/// Sets only the object's own active flag; a child left active under an inactive parent still
	/// counts as hidden, since activeInHierarchy checks every ancestor.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if(parent != null)
			g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}
	
	/// <summary>
	/// Five children named name0 to name4, such as Lock0 to Lock4 under Shop, which are the names
	/// the shop test checks.
	/// </summary>
	static GameObject[] Locks(string name, GameObject parent)
	{
		return Enumerable.Range(0, 5).Select(i => Obj(name + i, parent)).ToArray();
	}
	
	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}
	
	/// <summary>
	/// The menu and every level get one object named Sound, holding the Music source and, on
	/// PlaySound, the Click clip; the tests reach both by that name.
	/// </summary>
	static void Sound()
	{
		GameObject sound = Obj("Sound");
		sound.AddComponent<AudioSource>().clip = Clip("Music");
		sound.AddComponent<PlaySound>().buttonClickSound = Clip("Click");
	}
	
	/// <summary>
	/// Every panel is a root object and all but LiveView start inactive, so which panel shows is
	/// left to the five scripts on Menu.
	/// </summary>
	static void Menu()
	{
		GameObject menu = Obj("Menu");
		MenuGUIManager gui = menu.AddComponent<MenuGUIManager>();
		menu.AddComponent<MenuTimeScale>();
		menu.AddComponent<MyAudioSettings>();
		menu.AddComponent<GUIlevelManager>();
		menu.AddComponent<GUIDesertlevelManager>();
		gui.LiveView = Obj("LiveView");
		gui.MapView = Obj("MapView", null, false);
		gui.SettingsPanel = Obj("SettingsPanel", null, false);
		gui.QuitPanel = Obj("QuitPanel", null, false);
		gui.ModePanel = Obj("ModePanel", null, false);
		gui.DesertLevel = Obj("DesertLevel", null, false);
		gui.help = Obj("Help", null, false);
		gui.musicOn = Obj("MusicOn", gui.SettingsPanel);
		gui.musicOff = Obj("MusicOff", gui.SettingsPanel);
		gui.soundOn = Obj("SoundOn", gui.SettingsPanel);
		gui.soundOff = Obj("SoundOff", gui.SettingsPanel);
		foreach(string mode in new[] { "Jungle", "Desert" })
		{
			// Jungle levels hang under MapView and desert levels under DesertLevel, each with its
			// own locks: JungleLock0 to 4 and DesertLock0 to 4.
			MyLevels levels = Obj(mode + "Levels", mode == "Jungle" ? gui.MapView : gui.DesertLevel).AddComponent<MyLevels>();
			levels.mode = 2;
			levels.lockss = Locks(mode + "Lock", levels.gameObject);
		}
		// LevelLoader is active but sits under an inactive root named Loading, so the slider shows
		// only once Loading does.
		gui.LevelLoader = Obj("LevelLoader", Obj("Loading", null, false)).AddComponent<Slider>();
		Sound();
	}
	
	/// <summary>
	/// Only the Mission settings differ between the four levels, through the index that
	/// Engine.Frame has just put in Application.loadedLevel.
	/// </summary>
	static void Level()
	{
		int scene = Application.loadedLevel;
		LevelControl control = Obj("LevelControl").AddComponent<LevelControl>();
		GameObject dialogs = control.gameObject;
		control.gameStatus = GameStatus.Playing;
		control.playDialog = Obj("PlayDialog", dialogs);
		control.joystick = Obj("Joystick", dialogs);
		control.pauseDialog = Obj("PauseDialog", dialogs);
		control.clearDialog = Obj("ClearDialog", dialogs);
		control.failedDialog = Obj("FailedDialog", dialogs);
		control.levelLoadingObj = Obj("Loading", dialogs, false);
		Obj("LevelLoader", control.levelLoadingObj).AddComponent<Slider>();
		control.Radar = Obj("Radar", dialogs);
		control.Map = Obj("Map", dialogs, false);
		
		// The shop sits under PauseDialog, so it can show only while that dialog does.
		ShopLockManager shop = Obj("Shop", control.pauseDialog).AddComponent<ShopLockManager>();
		shop.locks = Locks("Lock", shop.gameObject);
		shop.sb = Obj("ShopScroll", shop.gameObject).AddComponent<Scrollbar>();
		MapEnemyIndication map = control.Map.AddComponent<MapEnemyIndication>();
		// Adding the RectTransform replaces the Transform the constructor made, so the indicator
		// is parented by hand; its start at (100, 100, 0) is the point the map test offsets from.
		map.playerIndicator = new GameObject("PlayerIndicator").AddComponent<RectTransform>();
		map.playerIndicator.parent = control.Map.transform;
		map.playerIndicator.position = new Vector3(100, 100, 0);
		
		Sound();
		GameObject ghq = Obj("GHQ", Obj("HQ"));
		ghq.AddComponent<AudioSource>().clip = Clip("Radio");
		ghq.AddComponent<GHQCommunication>();
		
		GameObject player = Obj("Player");
		player.tag = "Player";
		player.AddComponent<Collider>();
		map.player = player.transform;
		GameObject rig = Obj("CameraRig", player);
		rig.AddComponent<Animator>().enabled = false;
		GameObject cam = Obj("MainCamera", rig);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<MotionBlur>().enabled = false;
		RotationLerp lerp = cam.AddComponent<RotationLerp>();
		lerp.turnSpeed = 0.1f;
		lerp.targetMoveSpeed = 0.1f;
		lerp.camOffset = new Vector3(0, 2, -4);
		GameObject weapons = Obj("Weapons");
		cam.AddComponent<CameraKick>().weaponObj = weapons;
		// Weapons 0 and 1 are owned, so the shop hides the first lock only.
		GameObject[] order = new GameObject[8];
		for(int i = 0; i < order.Length; i++)
		{
			order[i] = Obj("Weapon" + i, weapons);
			order[i].AddComponent<WeaponBehavior>().haveWeapon = i <= 1;
		}
		weapons.AddComponent<PlayerWeapons>().weaponOrder = order;
		
		MissionCompletionHandler mission = Obj("Mission").AddComponent<MissionCompletionHandler>();
		mission.gameObject.AddComponent<Collider>();
		// Scenes 2 to 5 give levelCounter 1 to 4; trigger is true for scenes 3 and 4 only.
		mission.levelCounter = scene - 1;
		mission.trigger = scene == 3 || scene == 4;
		mission.inst = Obj("Instruction").AddComponent<Instruction>();
		// The look-at test derives its expected facing from these spots: from Enemy1, a player at
		// (0, 5, 0) lies along (-1, 0, -1) once height is dropped.
		mission.Enemies = new[] { Obj("Enemy1"), Obj("Enemy2") };
		mission.Enemies[0].transform.position = new Vector3(10, 0, 10);
		mission.Enemies[1].transform.position = new Vector3(-10, 0, 20);
		foreach(GameObject enemy in mission.Enemies)
			enemy.AddComponent<LookAtTarget>().target = new Transform[0];
		Obj("Env");
		Obj("Scores").AddComponent<GameScores>();
	}
}
