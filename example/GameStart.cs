// The start: builds the game's three scenes out of its own scripts, as the engine's scenes would hold
// them, and plays them frame by frame from typed commands, printing what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class GameStart
{
	/// <summary>
	/// Seconds per frame: wait 1 runs Round(1 / 0.02) = 50 frames, then Run adds its closing frame,
	/// 51 in all.
	/// </summary>
	public const float Step = 0.02f;

	// Fields that name one object under two names, and the arrays' lengths.
	static readonly Dictionary<string, string> alias = new Dictionary<string, string>
	{
		["Rate_Us_Pannel"] = "RateUsPannel", ["Controls"] = "ControlsPannel", ["Drive_Controls_Pannel"] = "ControlsPannel",
		["player"] = "Car1", ["display_Text"] = "Fps", ["CarsArray0"] = "Car1", ["CarsArray1"] = "Car2",
	};
	/// <summary>
	/// Array elements are parts named by field and index, Levels0 to Levels20; an array field
	/// missing here throws KeyNotFoundException while its scene is built.
	/// </summary>
	static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
	{
		["Locked"] = 20, ["ButnInt"] = 20, ["Lock_Pro_Mode"] = 20, ["Pro_Mode_Btns"] = 20, ["CarsArray"] = 2,
		["Levels"] = 21, ["Ground"] = 7, ["ProLevels"] = 20, ["PositionCar"] = 20,
	};
	/// <summary>
	/// These start active even where a GameObject field asks for a hidden part.
	/// </summary>
	static readonly string[] shown = { "MainPanel", "SOundOn", "Car1", "bar1", "bar2" };
	/// <summary>
	/// Scene empties this before each build, so an object kept across a load is not found here, and
	/// a new object of its name is made.
	/// </summary>
	static readonly Dictionary<string, GameObject> parts = new Dictionary<string, GameObject>();
	/// <summary>
	/// Pairs now inside each other, in entry order; entering the same pair twice lists it twice.
	/// </summary>
	static readonly List<(GameObject a, GameObject b)> touching = new List<(GameObject, GameObject)>();
	static Dictionary<GameObject, Seen> seen = new Dictionary<GameObject, Seen>();

	sealed class Seen
	{
		public string path, text;
		public bool active;
		public Vector3 position, facing;
		public Dictionary<Behaviour, bool> enabled;
	}

	/// <summary>Registers the scenes, loads scene 0 and prints the first screen.</summary>
	public static void Begin()
	{
		// With seen empty, the first report marks every active object with a plus.
		PlayerLoop.Reset();
		touching.Clear();
		seen.Clear();
		PlayerLoop.AddScene("Loading", Scene(Loading));
		PlayerLoop.AddScene("MainMenu", Scene(Menu));
		PlayerLoop.AddScene("_Scenes", Scene(Gameplay));
		Application.LoadLevel(0);
		// The load only runs at this frame's end, which also sends Awake; Start waits for the next
		// frame.
		Frame();
		Report();
	}

	/// <summary>Runs one command, then one frame, and prints what changed; false once the game has quit.</summary>
	public static bool Run(string line)
	{
		// An empty line reaches default and prints the help; a frame still runs.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.FirstOrDefault())
			{
				case "click":
					Click(words[1], words.Length > 2 ? words[2] : null);
					break;
				case "wait":
					// Halves round to even: wait 0.01 gives 0.5 and runs no frame here; a negative
					// time runs none.
					for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step); i > 0; i--)
						Frame();
					break;
				case "collide":
					// Named makes a new active object, tagged with its name, when no active one
					// has that name; it stays in the scene.
					GameObject a = Named(words[1]), b = Named(words[2]);
					a.SendMessage("OnCollisionEnter", new Collision(b));
					b.SendMessage("OnCollisionEnter", new Collision(a));
					break;
				case "enter":
					touching.Add((Named(words[1]), Named(words[2])));
					Trigger(touching.Last(), "OnTriggerEnter");
					break;
				case "exit":
					// Names must come in entry order; with no match the default pair has a null a,
					// and exit still goes to the named objects.
					var pair = touching.FirstOrDefault(p => p.a.name == words[1] && p.b.name == words[2]);
					touching.Remove(pair);
					Trigger(pair.a ? pair : (Named(words[1]), Named(words[2])), "OnTriggerExit");
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					throw new FormatException();
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is TargetParameterCountException)
		{
			// Also reached when a click's argument count or type does not suit the method, since
			// Invoke throws those unwrapped.
			Console.WriteLine("commands: click Type.Method [argument], wait SECONDS, collide A B, enter A B, exit A B, quit");
		}
		// After quit, this frame and report still run once before false is returned.
		Frame();
		Report();
		return !PlayerLoop.Quitting;
	}

	static Action Scene(Action build) => () =>
	{
		parts.Clear();
		build();
	};

	static void Loading()
	{
		Script<Ads_Manager>("Ads_Manager");
		Script<LoadingPanel>("LoadingPanel");
	}

	static void Menu()
	{
		Part("CameraRig").AddComponent<Animator>();
		Part("MainCamera").AddComponent<Camera>().transform.parent = Part("CameraRig").transform;
		Script<FPSDisplay>("Fps").gameObject.SetActive(false);
		// Made hidden first, since Part keeps the activity of its first call; a later field naming
		// Car2 gets this hidden object.
		Part("Car2", false);
		MainMenu menu = Script<MainMenu>("MainMenu");
		// Parented under their panel, these buttons show and hide with it through
		// activeInHierarchy.
		foreach (GameObject o in menu.Locked.Concat(menu.ButnInt.Select(button => button.gameObject)))
			o.transform.parent = menu.LevelSelection.transform;
		foreach (GameObject o in menu.Lock_Pro_Mode.Concat(menu.Pro_Mode_Btns.Select(button => button.gameObject)))
			o.transform.parent = menu.ProLevelSelection.transform;
	}

	static void Gameplay()
	{
		Script<FPSDisplay>("Fps").gameObject.SetActive(false);
		Part("mapcamera").AddComponent<Camera>().enabled = false;
		Part("Car2", false);
		foreach (string car in new[] { "Car1", "Car2" })
		{
			Part(car).tag = "Player";
			Part(car).AddComponent<RCC_CarControllerV3>();
			Script<LevelComplete>(car);
			Script<lEVELFAIL>(car);
		}
		Script<Gameply_Menu>("Gameply_Menu");
		Script<CanvasControl>("CanvasControl");
		// Ten apart on x, PositionCar3 at (30, 0, 0), reusing any a script's array already named.
		for (int i = 0; i < lengths["PositionCar"]; i++)
			Part("PositionCar" + i).transform.position = new Vector3(10 * i, 0, 0);
		Script<Detection>("Lift").gameObject.AddComponent<AnimationScriptPlane>().enabled = false;
		Script<Detector>("Ferry").gameObject.AddComponent<Planeforward>().enabled = false;
		Script<Detetct>("Turntable").gameObject.AddComponent<PanelRotation>().enabled = false;
		Script<PlaneDown>("Ramp").gameObject.AddComponent<Plane>().enabled = false;
		Script<CarChild>("Marker");
	}

	/// <summary>The scene's object of that name, made once and shared by every script that names it.</summary>
	static GameObject Part(string name, bool show = true)
	{
		// Aliases resolve first, so player, CarsArray0 and Car1 give one object.
		if (alias.TryGetValue(name, out string real))
			name = real;
		if (!parts.TryGetValue(name, out GameObject o))
		{
			parts[name] = o = new GameObject(name);
			// The flag matters only at creation; later calls leave the activity as it is.
			o.SetActive(show || shown.Contains(name));
		}
		return o;
	}

	/// <summary>Adds a script to the named object and gives each of its object, Text and Button fields the part of that name.</summary>
	static T Script<T>(string name) where T : Component
	{
		T script = Part(name).AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			if (type != typeof(GameObject) && type != typeof(Text) && type != typeof(Button))
				continue;
			if (!field.FieldType.IsArray)
			{
				field.SetValue(script, Field(field.Name, type));
				continue;
			}
			Array array = Array.CreateInstance(type, lengths[field.Name]);
			for (int i = 0; i < array.Length; i++)
				array.SetValue(Field(field.Name + i, type), i);
			field.SetValue(script, array);
		}
		return script;
	}

	/// <summary>Panels start hidden; texts and buttons show.</summary>
	static object Field(string name, Type type)
	{
		GameObject o = Part(name, type != typeof(GameObject));
		// An existing Text or Button is reused, so scripts naming the same field share it.
		return type == typeof(GameObject) ? o : (object)(o.GetComponent(type) ?? o.AddComponent(type));
	}

	static void Click(string target, string argument)
	{
		string[] names = target.Split('.');
		// The type name is resolved in the game's assembly, and only the first active object
		// holding that script is used, so a script on a hidden object cannot be clicked.
		Type type = typeof(MainMenu).Assembly.GetType(names[0]);
		Component component = type == null ? null : PlayerLoop.Objects.Where(o => o.activeInHierarchy)
			.Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
		MethodInfo method = component == null || names.Length < 2 ? null : type.GetMethod(names[1]);
		if (method == null)
		{
			Console.WriteLine("nothing to click: " + target);
			return;
		}
		// A numeric argument is passed as int, any other as a string: click T.M 3 passes 3.
		object[] args = argument == null ? null : new object[] { int.TryParse(argument, out int n) ? n : (object)argument };
		try
		{
			method.Invoke(component, args);
		}
		catch (TargetInvocationException e)
		{
			Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
		}
	}

	/// <summary>An object of the loaded scenes, or a new one of that name and tag.</summary>
	static GameObject Named(string name) => GameObject.Find(name) ?? new GameObject(name) { tag = name };

	static Collider ColliderOf(GameObject o) => o.GetComponent<Collider>() ?? o.AddComponent<Collider>();

	static void Trigger((GameObject a, GameObject b) pair, string message)
	{
		pair.a.SendMessage(message, ColliderOf(pair.b));
		pair.b.SendMessage(message, ColliderOf(pair.a));
	}

	/// <summary>One frame, with OnTriggerStay for every pair still inside.</summary>
	static void Frame()
	{
		// A destroyed object tests false, so its pairs are dropped before OnTriggerStay.
		touching.RemoveAll(pair => !pair.a || !pair.b);
		foreach (var pair in touching.ToArray())
			Trigger(pair, "OnTriggerStay");
		PlayerLoop.Run(Step);
	}

	static void Report()
	{
		var now = new Dictionary<GameObject, Seen>();
		foreach (GameObject o in PlayerLoop.Objects)
		{
			Seen look = now[o] = Look(o);
			seen.TryGetValue(o, out Seen was);
			bool wasActive = was != null && was.active;
			if (look.active != wasActive)
				Console.WriteLine((look.active ? "+" : "-") + look.path);
			if (!look.active)
				continue;
			// The text is compared with the earlier one even if the object was hidden then, so
			// unchanged text is not reprinted when it shows again; a new object's empty text
			// prints nothing.
			if (look.text != null && look.text != (was?.text ?? ""))
				Console.WriteLine(look.path + " \"" + look.text + "\"");
			// Only objects active at both reports get here; a behaviour added since has no earlier
			// value and is skipped.
			if (!wasActive)
				continue;
			foreach (var behaviour in look.enabled)
				if (was.enabled.TryGetValue(behaviour.Key, out bool before) && before != behaviour.Value)
					Console.WriteLine(look.path + " " + behaviour.Key.GetType().Name + (behaviour.Value ? " on" : " off"));
			if (Differs(look.position, was.position) || Differs(look.facing, was.facing))
				Console.WriteLine(look.path + " at " + Show(look.position) + " facing " + Show(look.facing));
		}
		// A destroyed object that was on screen prints a minus with its last path.
		foreach (var gone in seen)
			if (!now.ContainsKey(gone.Key) && gone.Value.active)
				Console.WriteLine("-" + gone.Value.path);
		seen = now;
	}

	static Seen Look(GameObject o)
	{
		string path = o.name;
		for (Transform t = o.transform.parent; t != null; t = t.parent)
			path = t.name + "/" + path;
		return new Seen
		{
			path = path,
			active = o.activeInHierarchy,
			text = o.GetComponent<Text>()?.text,
			position = o.transform.position,
			facing = o.transform.rotation * Vector3.forward,
			enabled = o.GetComponents<Behaviour>().ToDictionary(b => b, b => b.enabled),
		};
	}

	/// <summary>
	/// Sum of axis differences against 1e-4: a 0.00005 shift on x alone goes unreported.
	/// </summary>
	static bool Differs(Vector3 a, Vector3 b) => Math.Abs(a.x - b.x) + Math.Abs(a.y - b.y) + Math.Abs(a.z - b.z) > 1e-4;

	/// <summary>
	/// Adding 0 turns the negative zero that rounding gives for -0.004 into 0, so it prints 0, not
	/// -0.
	/// </summary>
	static string Show(Vector3 v) => "(" + string.Join(", ", new[] { v.x, v.y, v.z }.Select(c => (Math.Round(c, 2) + 0).ToString(CultureInfo.InvariantCulture))) + ")";
}
