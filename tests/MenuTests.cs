/*
 * Drives scene 1 through clicks, key presses and frames, then checks which panels are shown, what
 * PlayerPrefs hold, whether the Sound source plays and what was logged. Most tests start from
 * Load, which clears prefs and turns sound and music on. The first test loads by hand so its own
 * time and sound settings survive the load.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void MenuOpensWithTheSavedSoundFlags()
	{
		// Load would set Time.timeScale to 1 itself, so these odd values are set here to show that
		// loading the scene resets them to 1 and 0.02.
		Time.timeScale = 0;
		Time.fixedDeltaTime = 0.1f;
		Engine.Prefs.Clear();
		// Only the SFX flag is saved as off, while music stays on, so the scene must read
		// soundEffects back from PlayerPrefs.
		PlayerPrefs.SetInt("SFX", 0);
		MyAudioSettings.background = 1;
		Application.LoadLevel(1);
		Engine.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime);
		Assert.Equal(0, MyAudioSettings.soundEffects);
		Assert.True(Obj("SoundOff").activeSelf && !Obj("SoundOn").activeSelf && Obj("MusicOn").activeSelf);
		Assert.True(Get<AudioSource>("Sound").isPlaying);
		// Log returns everything written since the constructor, so this includes output from the
		// load.
		Assert.Contains("Ad: AdMob interstitial", Log());
	}

	[Fact]
	public void MenuNavigation()
	{
		Load(1);
		Click("Menu", "MenuStartButton_Click");
		Assert.True(Shown("ModePanel") && !Shown("LiveView"));
		Click("Menu", "Jungle");
		Assert.True(Shown("MapView") && !Shown("ModePanel"));
		// Choosing Jungle saves 1 here and choosing Desert saves 2.
		Assert.Equal(1, PlayerPrefs.GetInt("DesertAndJungle"));
		Assert.Contains("Ad: AdMob interstitial", Log());
		Click("Menu", "Jungleback");
		Click("Menu", "Desert");
		Assert.True(Shown("DesertLevel") && !Shown("ModePanel"));
		Assert.Equal(2, PlayerPrefs.GetInt("DesertAndJungle"));
		Click("Menu", "DesertBack");
		Assert.True(Shown("ModePanel") && !Shown("DesertLevel"));
		Click("Menu", "modeback");
		Click("Menu", "showmap");
		Assert.True(Shown("Help") && !Shown("LiveView"));
		Click("Menu", "mapback");
		Assert.True(Shown("LiveView") && !Shown("Help"));

		// Escape on the main view opens the quit panel and stops the sound, while Escape from the
		// other panels returns to LiveView.
		Key(KeyCode.Escape);
		Assert.True(Shown("QuitPanel") && !Shown("LiveView"));
		Assert.False(Get<AudioSource>("Sound").isPlaying);
		Assert.Contains("Ad: Heyzap", Log());
		Key(KeyCode.Escape);
		Assert.True(Shown("LiveView") && !Shown("QuitPanel"));
		Click("Menu", "MenuSettingsButton_Click");
		Key(KeyCode.Escape);
		Assert.True(Shown("LiveView") && !Shown("SettingsPanel") && !Shown("QuitPanel"));
		Click("Menu", "MenuStartButton_Click");
		Click("Menu", "Jungle");
		Key(KeyCode.Escape);
		Assert.True(Shown("LiveView") && !Shown("MapView"));

		Click("Menu", "MenuStartButton_Click");
		Click("Menu", "Jungle");
		Click("Menu", "back");
		Assert.True(Shown("ModePanel") && !Shown("MapView"));
		// After a map level is chosen and loading starts, Escape no longer opens the quit panel.
		Click("Menu", "SelectLevel", 2);
		Click("Menu", "MapLoadLevel");
		Key(KeyCode.Escape);
		Assert.False(Shown("QuitPanel"));
	}

	[Fact]
	public void SoundAndMusicTogglesAreSavedAndLoadedAgain()
	{
		Load(1);
		Click("Menu", "MenuSound_click", false);
		Click("Menu", "MenuMusic_click", false);
		Assert.True(Obj("SoundOff").activeSelf && !Obj("SoundOn").activeSelf && Obj("MusicOff").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
		Assert.Equal(0, PlayerPrefs.GetInt("BackgroundSound"));
		Assert.False(Get<AudioSource>("Sound").isPlaying);

		// The statics are forced back on before reloading, so the checks prove the values come
		// from the saved prefs.
		MyAudioSettings.soundEffects = MyAudioSettings.background = 1;
		Application.LoadLevel(1);
		Engine.Frame();
		Assert.Equal(0, MyAudioSettings.soundEffects);
		Assert.True(Obj("MusicOff").activeSelf && !Get<AudioSource>("Sound").isPlaying);
		Click("Menu", "MenuMusic_click", true);
		Assert.Equal(1, PlayerPrefs.GetInt("BackgroundSound"));
		Assert.True(Obj("MusicOn").activeSelf && Get<AudioSource>("Sound").isPlaying);
	}

	[Fact]
	public void LevelSelectUnlocksTheSavedLevelsAndLoadsOnlyThose()
	{
		Load(1, ("DesertAndJungle", 1), ("currentLevel", 1));
		Click("Menu", "Jungle");
		Assert.False(Shown("JungleLock0") || Shown("JungleLock1"));
		Assert.True(Shown("JungleLock2"));
		// Level 2 is still locked, so loadedLevel stays 1 even after an extra frame.
		Click("JungleLevels", "LoadLevel", 2);
		Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Click("JungleLevels", "LoadLevel", 1);
		// Index 1 is unlocked and loads scene 3.
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void MapLevelLoadShowsProgressThenRunsTheLevel()
	{
		Load(1);
		Click("Menu", "SelectLevel", 3);
		Click("Menu", "MapLoadLevel");
		// After one frame the slider shows partial progress. Wait(0.2f) then runs 6 frames, which
		// is enough to finish loading.
		Assert.True(Shown("Loading"));
		float progress = Get<Slider>("LevelLoader").value;
		Assert.True(progress > 0 && progress < 1);
		Wait(0.2f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(GameStatus.Playing, Status);

		Load(1);
		Click("Menu", "SelectLevel", 4);
		Click("Menu", "MapLoadLevelDesert");
		Wait(0.2f);
		Assert.Equal(4, Application.loadedLevel);
	}
}
