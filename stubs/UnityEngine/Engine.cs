// Stand-in for the Unity engine: its frame loop, time, input, saved settings and scene loading,
// with only the members the scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's part of the host: the example sets Scenes and drives Frame.
	/// </summary>
	public static class Engine
	{
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly Dictionary<string, object> Prefs = new Dictionary<string, object>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static AsyncOperation loading;
		class Routine { public MonoBehaviour owner; public IEnumerator steps; public float due; public int frame; }
		static readonly List<Routine> routines = new List<Routine>();
		static float time;
		static int frame;
		static string lastLine;

		public static void Press(KeyCode key) { keys.Add(key); }

		/// <summary>
		/// One frame of 1/30 s: a pending load, Awake, Start, Update, then the due coroutine steps.
		/// </summary>
		public static void Frame()
		{
			frame++;
			time += Time.timeScale / 30f;
			if(loading != null && (loading.progress += 0.25f) >= 1f)
			{
				foreach(GameObject g in Objects.ToList())
					Object.Destroy(g);
				Application.loadedLevel = loading.level;
				loading = null;
				Scenes[Application.loadedLevel]();
			}
			foreach(MonoBehaviour b in Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy))
			{
				b.awoken = true;
				Call(b, Method(b.GetType(), "Awake"), null);
			}
			foreach(MonoBehaviour b in Behaviours().Where(b => b.awoken && !b.started))
				if(b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, Method(b.GetType(), "Start"), null);
				}
			foreach(MonoBehaviour b in Behaviours().Where(b => b.started))
				if(b && b.enabled && b.gameObject.activeInHierarchy)
					Call(b, Method(b.GetType(), "Update"), null);
			foreach(Routine r in routines.ToList())
				if(!r.owner)
					routines.Remove(r);
				else if(r.frame < frame && time >= r.due)
					Step(r);
			keys.Clear();
		}

		static List<MonoBehaviour> Behaviours() { return Objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }
		internal static IEnumerable<GameObject> Active() { return Objects.Where(g => g.activeInHierarchy); }

		/// <summary>
		/// The method of that name with no parameter or one, public or not, looking in base classes too.
		/// </summary>
		public static MethodInfo Method(Type type, string name)
		{
			for(; type != null; type = type.BaseType)
			{
				MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				if(m != null)
					return m;
			}
			return null;
		}

		/// <summary>
		/// As in Unity, a script's exception is logged and the frame goes on.
		/// </summary>
		internal static object Call(object target, MethodInfo method, object value)
		{
			try
			{
				return method == null ? null : method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch(TargetInvocationException e)
			{
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				return null;
			}
		}

		internal static bool Send(GameObject g, string name, object value)
		{
			bool received = false;
			foreach(Component c in g.components.ToList())
			{
				MethodInfo m = Method(c.GetType(), name);
				if(m != null)
				{
					received = true;
					Call(c, m, value);
				}
			}
			return received;
		}

		internal static void Run(MonoBehaviour owner, IEnumerator steps)
		{
			if(steps != null)
				Step(new Routine { owner = owner, steps = steps });
		}

		static void Step(Routine r)
		{
			routines.Remove(r);
			if(!r.steps.MoveNext())
				return;
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			// 1 ms early: the float sum of frame times drifts, and 0.1 s must stay 3 frames.
			r.due = time + (wait == null ? 0 : wait.seconds) - 0.001f;
			r.frame = frame;
			routines.Add(r);
		}

		/// <summary>
		/// Writes a line to standard output, unless it repeats the line before it.
		/// </summary>
		internal static void Log(object message)
		{
			string line = "" + message;
			if(line != lastLine)
				Console.WriteLine(line);
			lastLine = line;
		}
	}

	public static class Time
	{
		public static float timeScale = 1, fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { Escape, Mouse0 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message); }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		public static int GetInt(string key) { return HasKey(key) && Engine.Prefs[key] is int ? (int)Engine.Prefs[key] : 0; }
		public static string GetString(string key) { return HasKey(key) ? Engine.Prefs[key] as string ?? "" : ""; }
		public static void SetInt(string key, int value) { Engine.Prefs[key] = value; }
		public static void SetString(string key, string value) { Engine.Prefs[key] = value; }
		public static bool HasKey(string key) { return Engine.Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Engine.Prefs.Remove(key); }
		public static void Save() {}
	}

	public class AsyncOperation
	{
		public float progress;
		internal int level;
	}

	/// <summary>
	/// A load finishes in a later frame; LoadLevelAsync's progress first rises over a few frames.
	/// </summary>
	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index) { Load(index, 0.75f); }
		public static AsyncOperation LoadLevelAsync(int index) { return Load(index, 0f); }

		static AsyncOperation Load(int index, float progress)
		{
			if(!Engine.Scenes.ContainsKey(index))
			{
				Debug.Log("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			return Engine.loading = new AsyncOperation { level = index, progress = progress };
		}
	}
}
