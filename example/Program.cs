// The example host: does the engine's part. It builds the game's two scenes with the real components, their
// fields set as a designer would in the inspector (blank placeholder textures and clips), registers them with
// the stand-in engine, starts in selectyourteam and runs typed commands, one a line, until its input ends.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// The scene is built before any input is read, so the first command already acts on
	/// selectyourteam.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	/// <summary>
	/// Scene indices follow this array, so 0 is selectyourteam and 1 is race; Load clears every
	/// object and coroutine before building, so calling Start again gives a fresh menu.
	/// </summary>
	public static void Start()
	{
		Engine.scenes = new (string, Action)[] { ("selectyourteam", SelectYourTeam), ("race", Race) };
		Engine.Load(0);
	}

	public static void Run(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		// A missing word, a bad number or an unknown object throws; the catch prints one line and
		// the loop goes on.
		try
		{
			switch (w[0])
			{
				case "frame":
					// With no count one frame runs; a count of zero or below runs none.
					for (int n = w.Length > 1 ? int.Parse(w[1]) : 1; n > 0; n--)
						Engine.Frame();
					return;
				case "send":
					var receiver = Find(w[1]);
					// The message is the frame's input, so it arrives after Start and before
					// Update of that same frame.
					Engine.Frame(() => receiver.SendMessage(w[2]));
					return;
				// Other phases fail the guard and end at unknown command; the touch lasts one
				// frame because the engine empties the touches at each frame's end.
				case "touch" when w[1] == "began" || w[1] == "ended":
					var phase = w[1] == "began" ? TouchPhase.Began : TouchPhase.Ended;
					Input.touches = new[] { new Touch { phase = phase, position = new Vector2(Number(w[2]), Number(w[3])) } };
					Engine.Frame();
					return;
				case "key" when w[1] == "escape":
					Input.keysUp.Add(KeyCode.Escape);
					Engine.Frame();
					return;
				case "platform" when w[1] == "android" || w[1] == "desktop":
					Application.platform = w[1] == "android" ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
					return;
				case "move":
					Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
					return;
				case "set":
					// GetField finds only public fields; the text is converted to that field's
					// type, so false becomes a bool and 3 an int.
					var component = Find(w[1]).components.First(c => c.GetType().GetField(w[2]) != null);
					var field = component.GetType().GetField(w[2]);
					field.SetValue(component, Convert.ChangeType(w[3], field.FieldType, CultureInfo.InvariantCulture));
					return;
				case "pref":
					PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
					return;
			}
			Console.WriteLine("unknown command: " + line);
		}
		catch (Exception e)
		{
			// Reflection wraps a script's exception, so the inner message is the one shown.
			Console.WriteLine("cannot run \"" + line + "\": " + (e.InnerException ?? e).Message);
		}
	}

	/// <summary>
	/// GameObject.Find takes parent/child paths and skips inactive objects, so an inactive object
	/// counts as missing here.
	/// </summary>
	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static GameObject Make(string name, GameObject parent = null)
	{
		var made = new GameObject(name);
		// Object converts to bool as not null, so without a parent the object stays at the root.
		if (parent)
			made.transform.parent = parent.transform;
		return made;
	}

	/// <summary>
	/// Only the name is set; it is what the tests read back through GUITexture.texture.
	/// </summary>
	static Texture2D Blank(string name) => new Texture2D { name = name };

	static void Music(bool stage1)
	{
		var music = Make("music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicController>().is_stage_1_sound = stage1;
	}

	/// <summary>Level 0. The menu buttons' screen rectangles: play (600, 40), back (40, 40), adsfree (320, 40)
	/// and settings_back (600, 380), each 160 by 60 pixels from the bottom left of an 800 by 480 screen.</summary>
	static void SelectYourTeam()
	{
		// The two flag textures are children of selectionmenu and are found as
		// selectionmenu/player and selectionmenu/opponent.
		var menu = Make("selectionmenu");
		GUITexture Side(string name)
		{
			var side = Make(name, menu);
			side.AddComponent<Animation>();
			return side.AddComponent<GUITexture>();
		}
		var player = Side("player");
		var opponent = Side("opponent");
		Make("flag");
		// Ten flags, flag0 to flag9, so the team numbers the selectors step through run from 0 to
		// 9.
		var flags = Enumerable.Range(0, 10).Select(i => Blank("flag" + i)).ToArray();
		var click = new AudioClip { name = "click" };
		var swipe = new AudioClip { name = "swipe" };
		foreach (var (name, type) in new[] { ("p_up", click_statess.PlayerUp), ("p_down", click_statess.p_down),
			("op_up", click_statess.OpponentUp), ("op_down", click_statess.op_down) })
		{
			var button = Make(name);
			button.AddComponent<AudioSource>();
			var selector = button.AddComponent<TeamFlagSelector>();
			selector.BtnType = type;
			selector.flages_texture2d = flags;
			selector.click_BtnSound = click;
			selector.swipeSound = swipe;
			selector.playerflages_guitexture = player;
			selector.oppontflages_guitexture = opponent;
		}
		var loading = Make("loading");
		// Starting inactive prints loading: active False; pressing play switches it on.
		loading.active = false;
		var settings = Make("settings");
		// Each rectangle runs from x to x plus 160 and from y to y plus 60, far ends excluded:
		// play covers 600 to 760 by 40 to 100, so a touch at 650, 70 hits it and 10, 10 misses all
		// four.
		foreach (var (name, type, x, y) in new[] { ("play", MenuButton.Play, 600, 40), ("back", MenuButton.Back, 40, 40),
			("adsfree", MenuButton.Adsfree, 320, 40), ("settings_back", MenuButton.Setting_back, 600, 380) })
		{
			var button = Make(name);
			button.AddComponent<AudioSource>();
			var texture = button.AddComponent<GUITexture>();
			texture.pixelInset = new Rect(x, y, 160, 60);
			var menuButton = button.AddComponent<menu_play_back>();
			menuButton.BtnType = type;
			menuButton.level_guitexture = texture;
			menuButton.level_tex2d = new[] { Blank(name), Blank(name + "_pressed") };
			menuButton.click_BtnSound = click;
			menuButton.loading = loading;
			menuButton.Setting_window = settings;
		}
		Music(true);
		// The advert request is printed while this scene is built, before any frame runs.
		Make("ads").AddComponent<AdmobInterstitial>();
	}

	/// <summary>Level 1: the car with its cameras and wrong-way warning, on a path of four waypoints that
	/// loops.</summary>
	static void Race()
	{
		var car = Make("car");
		Camera Cam(string name) => Make(name, car).AddComponent<Camera>();
		var cameras = car.AddComponent<CarCameras>();
		cameras.showFixedCams = true;
		// With -1 every fixed camera starts off; in the tests each Next turns on the next one, and
		// one past the last turns them all off.
		cameras.startupFixedCam = -1;
		cameras.FixedCameras = new[] { Cam("fixed0"), Cam("fixed1"), Cam("fixed2") };
		cameras.MirrorLeft = Cam("mirror_left");
		cameras.MirrorRight = Cam("mirror_right");
		cameras.MirrorRear = Cam("mirror_rear");
		// CamFreeView sits on the driver camera's object, which is found as car/driver.
		var driver = Cam("driver").gameObject;
		driver.AddComponent<CamFreeView>();
		cameras.DriverFront = driver.transform;
		var path = Make("path");
		// Child order is path order: in the tests, reaching 0, 0, 50 sets the waypoint index to 1
		// and reaching 50, 0, 50 wraps it to 0.
		foreach (var (x, z) in new[] { (0, 50), (0, 100), (50, 100), (50, 50) })
			Make("waypoint", path).transform.position = new Vector3(x, 0, z);
		var wrongPath = car.AddComponent<WrongPath_Script>();
		wrongPath.pathGroup = path.transform;
		wrongPath.wrongPathStyle = new GUIStyle();
		Music(false);
	}
}
