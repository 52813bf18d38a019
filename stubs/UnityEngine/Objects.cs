// Stand-in for the Unity engine: the scene's objects and components, with only the members the
// scripts, the example and the tests call. There is no renderer and no sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// A destroyed object tests false and equals null, as in Unity.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return (bool)a || (bool)b ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object o)
		{
			// Takes effect at once, whereas Unity's Destroy waits until the end of the current
			// frame.
			o.destroyed = true;
			GameObject g = o as GameObject;
			if(g is null)
				return;
			foreach(Component c in g.components)
				c.destroyed = true;
			foreach(Transform child in g.transform.children.ToList())
				Destroy(child.gameObject);
			g.transform.parent = null;
			Engine.Objects.Remove(g);
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return Engine.Active().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		/// <summary>
		/// A Transform subclass such as RectTransform replaces the object's Transform.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			if(c is Transform)
			{
				components.Remove(transform);
				transform = c as Transform;
			}
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			// The object itself is searched even when inactive, unlike Unity, which returns
			// components only from active objects.
			T found = GetComponent<T>();
			foreach(Transform child in transform.children)
				if(found is null && child.gameObject.activeSelf)
					found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(g => g.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Active().FirstOrDefault(g => g.tag == tag); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>
		/// Calls the method of that name, public or not, on every component of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if(!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			for(Transform t = transform; t is not null; t = t.parent)
				received |= Engine.Send(t.gameObject, methodName, value);
			if(!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { gameObject.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		/// <summary>
		/// Runs the IEnumerator method of that name up to its first yield, then steps it once a frame.
		/// </summary>
		public void StartCoroutine(string methodName, object value = null)
		{
			Engine.Run(this, (IEnumerator)Engine.Call(this, Engine.Method(GetType(), methodName), value));
		}

		public void Invoke(string methodName, float time) { Engine.Run(this, Delay(methodName, time)); }

		IEnumerator Delay(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, Engine.Method(GetType(), methodName), null);
		}
	}

	/// <summary>
	/// Waits on scaled time, so it never ends while the time scale is 0.
	/// </summary>
	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Keeps the world pose: setting parent only moves the object in the hierarchy.
	/// </summary>
	public class Transform : Component
	{
		/// <summary>
		/// Each position is stored in world space on its own, so moving a parent leaves its
		/// children in place, unlike Unity, where children follow their parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if(parentTransform is not null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if(value is not null)
					value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	public class RectTransform : Transform {}
	public class Collider : Component {}
	public class Animator : Behaviour {}
	public class AudioClip : Object {}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>
	/// No sound device: playing logs a line naming the clip.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Pause, since no clip ever ends here; in Unity it turns false
		/// when a non-looping clip finishes.
		/// </summary>
		public void Play() { isPlaying = true; Debug.Log("Playing " + clip.name); }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = true; }
		public void PlayOneShot(AudioClip clip, float volume) { Debug.Log("Playing " + clip.name + " once"); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Debug.Log("Playing " + clip.name + " at " + position); }
	}
}

namespace UnityEngine.UI
{
	public class Slider : Component
	{
		/// <summary>
		/// A plain field with no range, whereas Unity's Slider clamps value between minValue and
		/// maxValue.
		/// </summary>
		public float value;
	}

	public class Scrollbar : Component
	{
		float position;
		public float value { get { return position; } set { position = Math.Clamp(value, 0f, 1f); } }
	}
}
