// The host's part: loads the main menu, then turns each typed line into a click, a key, time, an
// inspector edit or a message from outside code.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
	static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Application.LoadLevel(1);
		Engine.Frame();
		string line;
		while((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				if(words.Length > 0)
					Run(words);
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
	}
	
	/// <summary>
	/// Every command but show, get and wait runs one frame after it.
	/// </summary>
	static void Run(string[] words)
	{
		if(words[0] == "show")
		{
			Show();
			return;
		}
		if(words[0] == "get")
		{
			Member(words);
			return;
		}
		if(words[0] == "wait")
		{
			for(int frames = (int)Math.Round(float.Parse(words[1]) * 30); frames > 0; frames--)
				Engine.Frame();
			return;
		}
		if(words[0] == "key")
			Engine.Press(Enum.Parse<KeyCode>(words[1]));
		else if(words[0] == "destroy")
			UnityEngine.Object.Destroy(Find(words[1]));
		else if(words[0] == "set")
			Member(words);
		else
			Send(Find(words[0]), words[1], words.Length > 2 ? words[2] : null);
		Engine.Frame();
	}
	
	static GameObject Find(string name)
	{
		GameObject g = Engine.Objects.FirstOrDefault(o => o.name == name);
		if(g == null)
			throw new ArgumentException("No object or command " + name);
		return g;
	}
	
	/// <summary>
	/// What a UI button or another script does: the value is converted to the method's parameter type.
	/// </summary>
	static void Send(GameObject g, string method, string value)
	{
		MethodInfo m = g.GetComponents<Component>().Select(c => Engine.Method(c.GetType(), method)).FirstOrDefault(x => x != null);
		if(m == null)
			throw new ArgumentException("No method " + method + " on " + g.name);
		ParameterInfo[] parameters = m.GetParameters();
		if(value == null || parameters.Length == 0)
			g.SendMessage(method);
		else
			g.SendMessage(method, Convert(value, parameters[0].ParameterType));
	}
	
	/// <summary>
	/// get or set object Component member [value]: reads a field or property, or writes it as the
	/// inspector or outside code would.
	/// </summary>
	static void Member(string[] words)
	{
		Component c = Find(words[1]).GetComponent(words[2]);
		if(c == null)
			throw new ArgumentException("No component " + words[2] + " on " + words[1]);
		FieldInfo field = c.GetType().GetField(words[3]);
		PropertyInfo property = c.GetType().GetProperty(words[3]);
		if(field == null && property == null)
			throw new ArgumentException("No member " + words[3] + " on " + words[2]);
		if(words[0] == "get")
			Console.WriteLine(field != null ? field.GetValue(c) : property.GetValue(c));
		else if(field != null)
			field.SetValue(c, Convert(words[4], field.FieldType));
		else
			property.SetValue(c, Convert(words[4], property.PropertyType));
	}
	
	static object Convert(string value, Type type)
	{
		if(type == typeof(Vector3))
		{
			float[] xyz = value.Split(',').Select(float.Parse).ToArray();
			return new Vector3(xyz[0], xyz[1], xyz[2]);
		}
		if(type.IsEnum)
			return Enum.Parse(type, value);
		if(typeof(Component).IsAssignableFrom(type))
			return Find(value).GetComponent(type);
		return System.Convert.ChangeType(value, type);
	}
	
	/// <summary>
	/// The loaded scene, the time scale, the active objects in hierarchy order (a playing AudioSource
	/// marked) and the saved settings.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevel + ", timeScale " + Time.timeScale);
		Console.WriteLine("active: " + string.Join(" ", Engine.Objects.Where(g => g.transform.parent == null).SelectMany(Active)));
		Console.WriteLine("prefs: " + string.Join(" ", Engine.Prefs.Select(p => p.Key + "=" + p.Value)));
	}
	
	static string[] Active(GameObject g)
	{
		if(!g.activeSelf)
			return new string[0];
		AudioSource source = g.GetComponent<AudioSource>();
		string name = source != null && source.isPlaying ? g.name + "(playing)" : g.name;
		return new[] { name }.Concat(Enumerable.Range(0, g.transform.childCount).SelectMany(i => Active(g.transform.GetChild(i).gameObject))).ToArray();
	}
}
