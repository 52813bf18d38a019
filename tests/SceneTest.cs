using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state (scene, PlayerPrefs, time scale), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's own scenes through the engine's frame loop, as the example does.
/// </summary>
public abstract class SceneTest
{
	readonly StringWriter output = new StringWriter();

	protected SceneTest()
	{
		Console.SetOut(output);
		Scenes.Register();
	}

	/// <summary>
	/// Loads the scene afresh with only the given saved settings, sound and music on.
	/// </summary>
	protected static void Load(int scene, params (string key, int value)[] prefs)
	{
		Engine.Prefs.Clear();
		foreach((string key, int value) in prefs)
			PlayerPrefs.SetInt(key, value);
		MyAudioSettings.soundEffects = MyAudioSettings.background = 1;
		Time.timeScale = 1;
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	protected static void Wait(float seconds)
	{
		for(int frames = (int)Math.Round(seconds * 30); frames > 0; frames--)
			Engine.Frame();
	}

	protected static void Key(KeyCode key)
	{
		Engine.Press(key);
		Engine.Frame();
	}

	protected static void Click(string name, string method, object value = null)
	{
		Obj(name).SendMessage(method, value);
		Engine.Frame();
	}

	protected static GameObject Obj(string name) { return Engine.Objects.FirstOrDefault(g => g.name == name); }
	protected static bool Shown(string name) { return Obj(name).activeInHierarchy; }
	protected static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }
	protected static GameStatus Status { get { return LevelControl.Instance.gameStatus; } }

	/// <summary>
	/// What was logged since the last call.
	/// </summary>
	protected string Log()
	{
		string log = output.ToString();
		output.GetStringBuilder().Clear();
		return log;
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Math.Abs(expected.x - actual.x) + Math.Abs(expected.y - actual.y) + Math.Abs(expected.z - actual.z) < 0.01f, expected + " != " + actual);
	}
}
