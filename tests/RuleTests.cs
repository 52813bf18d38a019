/*
 * Checks the level scenes' status rules: repeated, locked and post-restart changes are ignored,
 * resume brings back the time scale saved at pause, and the saved progress is kept on clear. It
 * also checks that the mission trigger filters what enters it and that an empty enemy list
 * completes.
 */
using UnityEngine;
using Xunit;

public class RuleTests : SceneTest
{
	[Fact]
	public void StatusChangeRejectsRepeatsLoadsAndLock()
	{
		Load(2);
		Click("LevelControl", "GameStatusChange", GameStatus.Failed);
		// The repeat is ignored, so the failure counter stays at 1.
		Click("LevelControl", "GameStatusChange", GameStatus.Failed);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsFailed"));

		Load(2);
		Get<LevelControl>("LevelControl").locked = true;
		Key(KeyCode.Escape);
		Assert.Equal(GameStatus.Playing, Status);
		Assert.False(Shown("PauseDialog"));

		Load(2);
		Click("LevelControl", "GameStatusChange", GameStatus.Restart);
		// After Restart the status is back at defaultStatus, and the following Failed is not
		// counted.
		Click("LevelControl", "GameStatusChange", GameStatus.Failed);
		Assert.Equal(GameStatus.defaultStatus, Status);
		Assert.Equal(0, PlayerPrefs.GetInt("LevelsFailed"));
	}

	[Fact]
	public void ResumeRestoresTheScaleSavedAtPause()
	{
		Load(2);
		// The scale is set to 0.5 rather than 1 so that resume is shown to restore the saved
		// value.
		Time.timeScale = 0.5f;
		Key(KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Key(KeyCode.Escape);
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void ClearingALowerLevelKeepsTheSavedProgress()
	{
		Load(4, ("DesertAndJungle", 1), ("currentLevel", 4));
		Click("Mission", "OnTriggerEnter", Get<Collider>("Player"));
		Assert.Equal(GameStatus.Clear, Status);
		// The saved currentLevel stays at 4.
		Assert.Equal(4, PlayerPrefs.GetInt("currentLevel"));
	}

	[Fact]
	public void ZoneIgnoresOtherObjectsAndMissionsWithoutTrigger()
	{
		Load(3);
		Click("Mission", "OnTriggerEnter", Get<Collider>("Mission"));
		Assert.Equal(GameStatus.Playing, Status);
		Load(2);
		Click("Mission", "OnTriggerEnter", Get<Collider>("Player"));
		Assert.Equal(GameStatus.Playing, Status);
	}

	[Fact]
	public void MissionWithNoEnemiesCompletes()
	{
		Load(5);
		Get<MissionCompletionHandler>("Mission").Enemies = new GameObject[0];
		// Math.Round(0.25 * 30) gives 8 frames.
		Wait(0.25f);
		Assert.Equal(GameStatus.Clear, Status);
	}
}
