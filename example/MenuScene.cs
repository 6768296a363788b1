// The host's part (Unity's, in the game): builds the menu scene from the real scripts, sets the
// values a scene would, calls Awake, Start, Update and OnDrawGizmos as the engine does, and routes
// clicks to MainMenu's handlers as the UI buttons and toggles would.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class MenuScene
{
	/// <summary>
	/// The fields expose the objects the scene builds, so tests, Click and State can read and set
	/// them directly.
	/// </summary>
	public readonly MainMenu menu;
	public readonly OffsetMove scroller;
	public readonly SortTargets waypoints;
	public readonly Toggle steeringToggle;
	public readonly Image colourSwatch;

	public MenuScene()
	{
		// Time is static, so each new scene resets it; tests build several scenes in one process.
		Time.time = 0f;
		Time.deltaTime = 0f;
		menu = Make<MainMenu>("Menu", null);
		// menu.audio finds this component; without it State and the tests would read mute from
		// null.
		menu.gameObject.AddComponent<AudioSource>();
		menu.downloadCanvas = new GameObject("DownloadCanvas");
		MainMenu.Panels panels = menu.GamePanels = new MainMenu.Panels();
		panels.MainMenu = Make<Image>("MainMenu", null).transform;
		panels.Options = Make<Image>("Options", null).transform;
		panels.PlayerChooser = Make<Image>("PlayerChooser", null).transform;
		panels.LevelsTimeMode = Make<Image>("LevelsTimeMode", null).transform;
		panels.LevelsCollectMode = Make<Image>("LevelsCollectMode", null).transform;
		panels.LevelsExploreMode = Make<Image>("LevelsExploreMode", null).transform;
		panels.Loading = Make<Image>("Loading", null).transform;
		// Every level entry starts with the lock sprite; State prints these names, "free" or
		// "lock".
		panels.freeLevel = new Sprite { name = "free" };
		panels.lockLevel = new Sprite { name = "lock" };
		// Twelve entries a mode, the count State walks through.
		panels.TMlevelsButton = new MainMenu.TMlevelsButton[12];
		panels.CMlevelsButton = new MainMenu.CMlevelsButton[12];
		for (int i = 0; i < 12; i++)
		{
			panels.TMlevelsButton[i] = LevelEntry<MainMenu.TMlevelsButton>(panels.LevelsTimeMode, "Level" + (i + 1), panels.lockLevel);
			panels.CMlevelsButton[i] = LevelEntry<MainMenu.CMlevelsButton>(panels.LevelsCollectMode, "Level" + (i + 1), panels.lockLevel);
		}
		// Three materials and four cubemaps; the tests expect playing a mode to put one cubemap,
		// by mode, on all three materials.
		menu.Materials = new Material[3];
		for (int i = 0; i < 3; i++)
		{
			menu.Materials[i] = new Material { name = "Reflective" + i };
		}
		menu.Cubemaps = new Texture[4];
		for (int i = 0; i < 4; i++)
		{
			menu.Cubemaps[i] = new Texture { name = "Cubemap" + i };
		}
		// Button order is the stored value's order: ModeButtons follows GameMode, and index i is
		// the button chosen for value i.
		menu.QualityButtons = new[] { Make<Image>("Low", null), Make<Image>("Medium", null), Make<Image>("High", null) };
		menu.ModeButtons = new[] { Make<Image>("TimeMode", null), Make<Image>("CollectMode", null), Make<Image>("ExploreMode", null) };
		// Control buttons are held as game objects, so State and the tests fetch their Image with
		// GetComponent.
		menu.ControlMode = new[] { Make<Image>("LeftControl", null).gameObject, Make<Image>("RightControl", null).gameObject };
		menu.planeRoot = new GameObject("PlaneRoot").transform;
		menu.planeSettings = new MainMenu.planeSetting[2];
		for (int i = 0; i < 2; i++)
		{
			menu.planeSettings[i] = new MainMenu.planeSetting { Plane = new GameObject("Plane" + i).transform, PlaneMat = new Material { name = "Plane" + i } };
			// Both planes hang under planeRoot, which the menu turns and moves.
			menu.planeSettings[i].Plane.parent = menu.planeRoot;
		}
		// Make adds the Renderer, so ground.renderer finds it and the material can be set on the
		// next line.
		menu.ground = Make<Renderer>("Ground", null).transform;
		menu.ground.renderer.material = new Material { name = "Ground" };
		menu.packageName = "com.example.planes";
		menu.publisherName = "Example Publisher";
		menu.audioToggle = Make<Toggle>("AudioToggle", null);
		menu.musicToggle = Make<Toggle>("MusicToggle", null);
		// Not a MainMenu field: Click hands this toggle to any Toggle handler other than the audio
		// and music ones.
		steeringToggle = Make<Toggle>("SteeringToggle", null);
		colourSwatch = Make<Image>("ColourSwatch", null);

		scroller = Make<OffsetMove>("Clouds", null);
		// OffsetMove's renderer is this component; State reads the scroller's _MainTex offset from
		// its material.
		scroller.gameObject.AddComponent<Renderer>().material = new Material { name = "Clouds" };
		scroller.direction = new Vector2(1f, 0f);
		scroller.speed = 0.5f;

		waypoints = Make<SortTargets>("Waypoints", null);
		string[] names = { "A", "B", "C", "D" };
		for (int i = 0; i < names.Length; i++)
		{
			// Children are made A to D, so sibling order is A, B, C, D at positions (0,0,0),
			// (1,0,2), (2,0,4) and (3,0,6).
			Make<Transform>(names[i], waypoints.transform).position = new Vector3(i, 0f, i * 2f);
		}
	}

	static T Make<T>(string name, Transform parent) where T : Component, new()
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		// A new GameObject already holds a Transform, so Make<Transform> returns that one instead
		// of adding a second; other types are added.
		return made.GetComponent<T>() ?? made.AddComponent<T>();
	}

	// A level entry's button, text and star images, made under its panel as the scene holds them.
	static T LevelEntry<T>(Transform panel, string name, Sprite lockLevel) where T : new()
	{
		// Fills each public Image or Text field by reflection; fields of other types keep their
		// defaults.
		T entry = new T();
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			if (field.FieldType == typeof(Image))
			{
				// Each image gets its own object, such as "Level1levelButton" or "Level1Star2",
				// under the panel; only levelButton starts with the lock sprite.
				Image image = Make<Image>(name + field.Name, panel);
				image.sprite = field.Name == "levelButton" ? lockLevel : null;
				field.SetValue(entry, image);
			}
			else if (field.FieldType == typeof(Text))
			{
				// The text object is named from the entry alone, such as "Level1Text".
				field.SetValue(entry, Make<Text>(name + "Text", panel));
			}
		}
		return entry;
	}

	/// <summary>
	/// Awake on every script, then Start on every script, as the engine does when the scene loads.
	/// </summary>
	public void Load()
	{
		// Every Awake finishes before any Start, as on a scene load.
		Send("Awake");
		Send("Start");
	}

	/// <summary>
	/// One frame: time moves on, then every script's Update and OnDrawGizmos run.
	/// </summary>
	public void Frame(float seconds)
	{
		Time.deltaTime = seconds;
		// Time accumulates while deltaTime is the last step: Frame(4) then Frame(6) leaves time 10
		// and deltaTime 6.
		Time.time += seconds;
		Send("Update");
		Send("OnDrawGizmos");
	}

	void Send(string message)
	{
		// Always in this order, so the menu runs before the scroller and the waypoints within a
		// frame.
		foreach (Component script in new Component[] { menu, scroller, waypoints })
		{
			script.gameObject.SendMessage(message);
		}
	}

	/// <summary>
	/// "frame SECONDS", or a MainMenu handler with the argument its button passes: a number, "on"
	/// or "off" for the toggle the scene gives that handler, or r g b a for the colour swatch.
	/// </summary>
	public void Click(string line)
	{
		// Empty entries are dropped, so repeated spaces do not shift the arguments.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words[0] == "frame")
		{
			Frame(Number(words[1]));
			return;
		}
		// Matched by exact public name; an unknown name prints a line and the click is ignored.
		MethodInfo handler = typeof(MainMenu).GetMethod(words[0]);
		if (handler == null)
		{
			Console.WriteLine("No handler " + words[0]);
			return;
		}
		ParameterInfo[] parameters = handler.GetParameters();
		// Only the first parameter's type chooses how the words are read; a handler without
		// parameters gets null arguments.
		Type parameter = parameters.Length == 0 ? null : parameters[0].ParameterType;
		object[] arguments = null;
		if (parameter == typeof(int))
		{
			arguments = new object[] { int.Parse(words[1], CultureInfo.InvariantCulture) };
		}
		else if (parameter == typeof(Toggle))
		{
			// Set before the call so the handler reads the new state; only "on" counts as on, any
			// other word as off.
			Toggle toggle = words[0] == "DisableAudioButton" ? menu.audioToggle : (words[0] == "DisableMusicButton" ? menu.musicToggle : steeringToggle);
			toggle.isOn = words[1] == "on";
			arguments = new object[] { toggle };
		}
		else if (parameter == typeof(Image))
		{
			// "BaclgroundColor 0.1 0.2 0.3 0.4" gives the swatch RGBA(0.1, 0.2, 0.3, 0.4).
			colourSwatch.color = new Color(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
			arguments = new object[] { colourSwatch };
		}
		// A parameter of any other type leaves arguments null.
		handler.Invoke(menu, arguments);
	}

	static float Number(string word)
	{
		// Invariant culture, so "0.1" parses the same in every locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The scene's state, plainly, a line a part.
	/// </summary>
	public string State()
	{
		MainMenu.Panels panels = menu.GamePanels;
		StringBuilder state = new StringBuilder();
		state.Append("panels:");
		// Panels in a fixed order, each as on or off from its game object's active flag.
		foreach (Transform panel in new[] { panels.MainMenu, panels.Options, panels.PlayerChooser, panels.LevelsTimeMode, panels.LevelsCollectMode, panels.LevelsExploreMode, panels.Loading })
		{
			state.Append(" " + panel.name + "=" + OnOff(panel.active));
		}
		state.AppendLine(" downloadCanvas=" + OnOff(menu.downloadCanvas.activeSelf));
		state.AppendLine("mode buttons: " + Colours(menu.ModeButtons));
		state.AppendLine("quality buttons: " + Colours(menu.QualityButtons) + "; quality level " + QualitySettings.GetQualityLevel());
		state.AppendLine("control buttons: " + Colours(new[] { menu.ControlMode[0].GetComponent<Image>(), menu.ControlMode[1].GetComponent<Image>() }));
		for (int i = 0; i < 12; i++)
		{
			MainMenu.TMlevelsButton time = panels.TMlevelsButton[i];
			MainMenu.CMlevelsButton collect = panels.CMlevelsButton[i];
			// Stars print through Colours, so lit and unlit stars show by name, such as "white" or
			// "black".
			state.AppendLine("time level " + (i + 1) + ": text " + OnOff(time.levelText.active) + ", sprite " + time.levelButton.sprite.name + ", stars " + Colours(new[] { time.Star1, time.Star2, time.Star3 })
				+ "; collect level " + (i + 1) + ": text " + OnOff(collect.levelText.active) + ", sprite " + collect.levelButton.sprite.name + ", stars " + Colours(new[] { collect.Star1, collect.Star2, collect.Star3 }));
		}
		state.AppendLine("toggles: audio " + OnOff(menu.audioToggle.isOn) + ", music " + OnOff(menu.musicToggle.isOn) + ", steering " + OnOff(steeringToggle.isOn)
			+ "; volume " + AudioListener.volume.ToString(CultureInfo.InvariantCulture) + "; music mute " + OnOff(menu.audio.mute));
		foreach (MainMenu.planeSetting plane in menu.planeSettings)
		{
			state.AppendLine(plane.Plane.name + ": " + OnOff(plane.Plane.active) + ", colour " + Colours(new[] { plane.PlaneMat.color }));
		}
		state.Append("_Cube:");
		foreach (Material material in menu.Materials)
		{
			// A material without a cubemap gives null, which Object's bool conversion turns into
			// "none".
			Texture cubemap = material.GetTexture("_Cube");
			state.Append(" " + material.name + "=" + (cubemap ? cubemap.name : "none"));
		}
		state.AppendLine();
		state.AppendLine("plane root: position " + menu.planeRoot.position + ", rotation " + menu.planeRoot.eulerAngles);
		state.AppendLine("ground offset " + menu.ground.renderer.material.mainTextureOffset + "; scroller offset " + scroller.renderer.material.GetTextureOffset("_MainTex"));
		state.Append("waypoints:");
		// Children in sibling order, which shows the waypoints' names after the script renamed
		// them.
		foreach (Transform point in waypoints.transform)
		{
			state.Append(" " + point.name);
		}
		state.AppendLine();
		// The raw stored lines, key, type and value, with the tabs turned into spaces.
		if (File.Exists("PlayerPrefs.txt"))
		{
			foreach (string pref in File.ReadAllLines("PlayerPrefs.txt"))
			{
				state.AppendLine("pref " + pref.Replace('\t', ' '));
			}
		}
		// Empty until a handler has asked for a level.
		state.AppendLine("loaded level: " + Application.loadedLevelName);
		return state.ToString();
	}

	static string OnOff(bool on)
	{
		return on ? "on" : "off";
	}

	static string Colours(Image[] images)
	{
		// Compares the images' colours as the Color overload does.
		return Colours(Array.ConvertAll(images, image => image.color));
	}

	// Unity's named colours by name, others as RGBA.
	static string Colours(Color[] colours)
	{
		// names and named must stay aligned: index i of one names index i of the other.
		string[] names = { "red", "green", "blue", "yellow", "magenta", "white", "black" };
		Color[] named = { Color.red, Color.green, Color.blue, Color.yellow, Color.magenta, Color.white, Color.black };
		string[] words = new string[colours.Length];
		for (int i = 0; i < colours.Length; i++)
		{
			// Exact match only: (1, 0.92, 0.016) gives "yellow", while (1, 0.5, 0) prints as
			// RGBA(1.000, 0.500, 0.000, 1.000).
			int found = Array.IndexOf(named, colours[i]);
			words[i] = found < 0 ? colours[i].ToString() : names[found];
		}
		return string.Join(" ", words);
	}
}
