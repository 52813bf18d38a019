/*
 * Runs whole levels built by Scenes and checks what the level scripts do on keys, button clicks,
 * deaths and time passing: which dialogs show, the time scale, which sounds play, the saved
 * counters, and where objects turn or move. Each test loads a scene first, then finds objects by
 * the names Scenes gives them, so renaming an object there breaks these tests. The expected
 * numbers come from the positions and speeds set in Scenes.Level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
	[Fact]
	public void LevelStartsPlaying()
	{
		Load(2);
		Assert.Equal(GameStatus.Playing, Status);
		Assert.True(Shown("PlayDialog") && Shown("Joystick"));
		Assert.False(Shown("PauseDialog") || Shown("ClearDialog") || Shown("FailedDialog"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Get<AudioSource>("Sound").isPlaying && Get<AudioSource>("GHQ").isPlaying);
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		Load(2);
		Log();
		Key(KeyCode.Escape);
		Assert.True(Shown("PauseDialog") && !Shown("PlayDialog"));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Get<AudioSource>("Sound").isPlaying || Get<AudioSource>("GHQ").isPlaying);
		Assert.Contains("Ad: Unity video", Log());
		Key(KeyCode.Escape);
		Assert.True(Shown("PlayDialog") && !Shown("PauseDialog"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ShopShowsLocksOfUnownedWeaponsAndScrollsWhilePaused()
	{
		Load(2);
		Get<WeaponBehavior>("Weapon7").haveWeapon = true;
		Key(KeyCode.Escape);
		Engine.Frame();
		Assert.False(Shown("Lock0") || Shown("Lock1"));
		Assert.True(Shown("Lock2") && Shown("Lock3") && Shown("Lock4"));
		Click("Shop", "Scroll", true);
		Wait(3.4f);
		Assert.Equal(1f, Get<Scrollbar>("ShopScroll").value);
		Click("Shop", "Scroll", false);
		Wait(3.4f);
		Assert.Equal(0f, Get<Scrollbar>("ShopScroll").value);
	}

	[Fact]
	public void MapShowsThePlayerMarkerAndCloses()
	{
		Load(2);
		Click("LevelControl", "MapButton_Click", true);
		Assert.True(Shown("Map") && InputControl.lockControls);
		Assert.False(Shown("PlayDialog") || Shown("Joystick"));
		Get<Transform>("Player").position = new Vector3(3, 0, 5);
		Engine.Frame();
		// PlayerIndicator starts at (100, 100, 0); the expectation adds the player's x and
		// subtracts its z: 100 + 3 and 100 - 5.
		Near(new Vector3(103, 95, 0), Get<RectTransform>("PlayerIndicator").position);
		Key(KeyCode.Mouse0);
		Assert.False(Shown("Map") || InputControl.lockControls);
		Assert.True(Shown("PlayDialog"));
		Assert.Equal(GameStatus.Resume, Status);
	}

	[Fact]
	public void KillingEveryEnemyClearsTheLevel()
	{
		Load(2, ("DesertAndJungle", 2));
		UnityEngine.Object.Destroy(Obj("Enemy1"));
		UnityEngine.Object.Destroy(Obj("Enemy2"));
		Wait(0.25f);
		Assert.Equal(GameStatus.Clear, Status);
		Assert.False(Get<AudioSource>("Sound").isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsCleared"));
		// Scene 2 has levelCounter 1 in Scenes.Level, the value expected here.
		Assert.Equal(1, PlayerPrefs.GetInt("DesertcurrentLevel"));
		Assert.False(Shown("ClearDialog"));
		Log();
		Wait(3.1f);
		Assert.True(Shown("ClearDialog") && !Shown("PlayDialog"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("Ad: Unity video", Log());
	}

	[Fact]
	public void PlayerReachingTheZoneClearsTheLevel()
	{
		Load(3, ("DesertAndJungle", 1));
		Click("Mission", "OnTriggerEnter", Get<Collider>("Player"));
		Assert.Equal(GameStatus.Clear, Status);
		// Scene 3 has levelCounter 2, the value expected in currentLevel.
		Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
	}

	[Fact]
	public void FailedLevelShowsItsDialogLater()
	{
		Load(2);
		Log();
		Click("LevelControl", "GameStatusChange", GameStatus.Failed);
		Assert.False(Get<AudioSource>("Sound").isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsFailed"));
		Wait(3.1f);
		Assert.True(Shown("FailedDialog") && !Shown("PlayDialog"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("Ad: AdMob interstitial", Log());
	}

	[Fact]
	public void DeadPlayerCameraGetsItsOwnRoot()
	{
		Load(2);
		Get<Transform>("Player").position = new Vector3(1, 2, 3);
		Get<Transform>("CameraRig").position = new Vector3(1, 2, 3);
		Click("LevelControl", "PlayerIsDead");
		Transform root = Get<Transform>("CameraRig").parent;
		Assert.Equal("Camera Parent", root.gameObject.name);
		Assert.Null(root.parent);
		// The new root is expected where the rig stood, at (1, 2, 3).
		Near(new Vector3(1, 2, 3), root.position);
		Assert.True(Get<Animator>("CameraRig").enabled && Get<MotionBlur>("MainCamera").enabled);
	}

	[Fact]
	public void RestartLoadsTheSameScene()
	{
		Load(3);
		Click("LevelControl", "GameStatusChange", GameStatus.Restart);
		Assert.True(Shown("Loading"));
		Assert.False(Shown("PlayDialog") || Shown("Joystick"));
		// A load's progress starts at 0 or 0.75 and gains 0.25 each Engine.Frame, so it finishes
		// within four frames; at 1/30 s a frame, 0.2 s is six.
		Wait(0.2f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(GameStatus.Playing, Status);
	}

	[Fact]
	public void MenuButtonOpensTheMenuHomeOrTheModesLevelPanel()
	{
		Load(3, ("DesertAndJungle", 2), ("DesertcurrentLevel", 2));
		Key(KeyCode.Escape);
		Click("LevelControl", "MenuButton_Click", true);
		Assert.Null(Obj("Env"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Get<Slider>("LevelLoader").value > 0);
		Wait(0.2f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Shown("DesertLevel") && !Shown("LiveView"));
		Assert.False(Shown("DesertLock2"));

		// A second load without the pairs covers the other branch, where the menu home shows
		// instead of a level panel.
		Load(3);
		Click("LevelControl", "MenuButton_Click", false);
		Wait(0.2f);
		Assert.True(Shown("LiveView") && !Shown("MapView") && !Shown("DesertLevel"));
	}

	[Fact]
	public void EnemiesFaceThePlayerAndSkipADestroyedTarget()
	{
		Load(2);
		Get<Transform>("Player").position = new Vector3(0, 5, 0);
		Engine.Frame();
		// Enemy1 at (10, 0, 10) sees the player at (0, 5, 0) along (-10, 5, -10); dropping the
		// height gives (-1, 0, -1), which is checked against the enemy's -Z axis.
		Near(new Vector3(-1, 0, -1).normalized, Get<Transform>("Enemy1").rotation * -Vector3.forward);

		Get<LookAtTarget>("Enemy2").target = new[] { Get<Transform>("Enemy1"), Get<Transform>("Player") };
		UnityEngine.Object.Destroy(Obj("Enemy1"));
		Wait(0.1f);
		// Enemy1 is gone, so Enemy2 at (-10, 0, 20) is expected to face the player instead, along
		// (10, 5, -20) flattened to (1, 0, -2).
		Near(new Vector3(1, 0, -2).normalized, Get<Transform>("Enemy2").rotation * -Vector3.forward);
	}

	[Fact]
	public void LookTargetTurnsAndMovesAFractionTowardTheTarget()
	{
		Load(2);
		Click("MainCamera", "lookTarget", Get<Transform>("Enemy1"));
		// The camera starts at the origin; Enemy1 plus camOffset is (10, 2, 6), and a tenth of
		// that (targetMoveSpeed 0.1) gives the expected (1, 0.2, 0.6).
		Near(new Vector3(1, 0.2f, 0.6f), Get<Transform>("MainCamera").position);
		Vector3 look = Get<Transform>("MainCamera").rotation * Vector3.forward;
		// (look.x + look.z) / √2 is the cosine of the view's angle from the flat (1, 0, 1)
		// diagonal; 40.5 degrees is expected to one decimal place.
		Assert.Equal(40.5, Math.Acos((look.x + look.z) / Math.Sqrt(2)) * 180 / Math.PI, 1);
	}

	[Fact]
	public void EffectsPlayOnlyWhileSfxIsOn()
	{
		Load(2);
		AudioSource source = Get<AudioSource>("Sound");
		AudioClip clip = Get<PlaySound>("Sound").buttonClickSound;
		Log();
		Click("Sound", "PlayButtonSound");
		PlaySound.PlayEffect(source, clip);
		PlaySound.PlayClipAtPoint(clip, Vector3.zero);
		// Splitting on the clip line gives one more piece than there are matches, so a count of
		// three means each of the three calls logged once.
		Assert.Equal(3, Log().Split("Playing Click").Length - 1);

		// With soundEffects at 0, none of the same three calls logs the clip.
		MyAudioSettings.soundEffects = 0;
		Click("Sound", "PlayButtonSound");
		PlaySound.PlayEffect(source, clip);
		PlaySound.PlayClipAtPoint(clip, Vector3.zero);
		Assert.DoesNotContain("Playing Click", Log());

		MyAudioSettings.background = 0;
		PlaySound.BgMusicCheck();
		// background 0 stops the music source, and 1 starts it again.
		Assert.False(source.isPlaying);
		MyAudioSettings.background = 1;
		PlaySound.BgMusicCheck();
		Assert.True(source.isPlaying);
		PlaySound.PauseBgMusic();
		Assert.False(source.isPlaying);
	}
}
