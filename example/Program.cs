// The start: does Unity's part and no more. It builds the game's two scenes as objects, as the editor
// would have set them up, loads "main_menu", then plays the commands read from standard input, one a
// line, in frames. X and Y are in the scripts' 1280 x 800 layout, y down.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Height given to every ball and pocket that play_scene places, so all of them stand on one
	/// plane.
	/// </summary>
	const float y = -1.535591f;
	/// <summary>
	/// Kept so that "show" can print the bounciness of the same material handed to Controller. It
	/// is set only when Play is built, which is why "show" reads it only in that level.
	/// </summary>
	static PhysicMaterial metal;

	static void Main()
	{
		Engine.levels["main_menu"] = main_menu_scene;
		Engine.levels["Play"] = play_scene;
		// LoadLevel only records the name. The first Frame runs an empty scene and then calls
		// main_menu_scene at its end. The second runs the new scripts' Start, Update and OnGUI, so
		// the first command already sees a drawn menu.
		Application.LoadLevel("main_menu");
		Engine.Frame();
		Engine.Frame();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// A bad line, such as one with too few words or naming an object that is not found, is
			// printed, and reading goes on with the next line.
			try
			{
				if (line.Trim().Length > 0) run(line.Trim());
			}
			catch (Exception e)
			{
				Console.WriteLine("cannot: " + line + ": " + e.Message);
			}
		}
		if (Engine.quit) Console.WriteLine("quit");
	}

	static void main_menu_scene()
	{
		GameObject menu = new GameObject("menu");
		add<AudioSource>(menu);
		add<main_menu>(menu);
		add<Exit_Controller>(menu);
		add<AdmobController>(new GameObject("ads") { tag = "ads" });
	}

	static void play_scene()
	{
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(-34.3f, 5, 6.15f);
		cam.transform.eulerAngles = new Vector3(20, 90, 0);
		add<Camera>(cam);
		add<AudioSource>(cam);
		Controller controller = add<Controller>(cam);
		controller.lr = add<LineRenderer>(cam);
		controller.top_cam = new GameObject("top_cam");
		controller.top_cam.transform.position = new Vector3(-6.5f, 45, 6.15f);
		controller.top_cam.transform.eulerAngles = new Vector3(90, 90, 0);
		add<Camera>(controller.top_cam);
		controller.danda = new GameObject("danda");
		add<Rigidbody>(controller.danda);
		controller.laal = new GameObject("laal");
		// The reds in a triangle behind the pink, its point toward the baulk end.
		int n = 1;
		// Row r holds r+1 reds, ten in all, named red1 to red10, with x growing 0.61 a row and z
		// centred on 6.15: row 2 gives z 5.45, 6.15 and 6.85.
		for (int row = 0; row < 4; row++)
		{
			for (int i = 0; i <= row; i++)
			{
				GameObject red = table_ball("red" + n++, 5.8f + row * 0.61f, 6.15f + (i - row / 2f) * 0.7f);
				// Under laal, each red's activeInHierarchy follows laal's own flag, and laal's
				// childCount counts the reds.
				red.transform.parent = controller.laal.transform;
			}
		}
		// Corners and middles of the cushions.
		for (int i = 0; i < 6; i++)
		{
			GameObject hole = new GameObject("pocket" + (i + 1));
			// i % 3 picks x -29.5, -6.5 or 16.5, and i < 3 picks the side: pocket5 (i is 4) stands
			// at x -6.5, z 17.65.
			hole.transform.position = new Vector3(-29.5f + (i % 3) * 23, y, i < 3 ? -5.35f : 17.65f);
			add<pocket>(hole);
			// The trigger flag is what the "pot" command looks for.
			add<Collider>(hole).isTrigger = true;
		}
		add<AdmobController>(new GameObject("ads") { tag = "ads" });
		GameObject music = new GameObject("music");
		add<AudioSource>(music);
		add<muyic>(music);

		// Each prefab leaves the scene, so Find and the frame loop skip it. Instantiate gives its
		// copies the name with "(Clone)" added, the form that ball and pocket match on. Components
		// added afterwards, such as ball here, still travel to the copies.
		controller.ball_pre = prefab("manna", -22.3f, 6.15f);
		add<ball>(controller.ball_pre);
		controller.yellow_pre = prefab("yellow", -20.3f, 2.15f);
		controller.green_pre = prefab("green", -20.3f, 10.15f);
		controller.brown_pre = prefab("brown", -20.3f, 6.15f);
		controller.blue_pre = prefab("blue", -6.5f, 6.15f);
		controller.pink_pre = prefab("pink", 5.0f, 6.15f);
		controller.black_pre = prefab("black", 12.3f, 6.15f);
		controller.metal = metal = new PhysicMaterial { name = "metal" };
	}

	static GameObject table_ball(string name, float x, float z)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		add<Rigidbody>(o);
		add<SphereCollider>(o).radius = 0.35f;
		return o;
	}

	static GameObject prefab(string name, float x, float z)
	{
		GameObject o = table_ball(name, x, z);
		Engine.Prefab(o);
		return o;
	}

	// Adds a component and gives each of its public Texture, GUIStyle and AudioClip fields a blank
	// placeholder named after the field, as the editor's assigned art would be.
	static T add<T>(GameObject o) where T : Component, new()
	{
		T c = o.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			if (f.FieldType == typeof(Texture)) f.SetValue(c, new Texture { name = f.Name });
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name });
			if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
			// Such a field must already hold an array sized by the component; only its slots are
			// filled.
			if (f.FieldType == typeof(Texture[]))
			{
				Texture[] textures = (Texture[])f.GetValue(c);
				for (int i = 0; i < textures.Length; i++) textures[i] = new Texture { name = f.Name + "[" + i + "]" };
			}
		}
		return c;
	}

	static void run(string line)
	{
		// w[0] is the command; rest is the line after it, so names and typed text keep their inner
		// spaces.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "tap":
				// The tap lasts for this one frame, which clears it.
				Engine.Tap(screen(w[1], w[2]));
				Engine.Frame();
				break;
			case "drag":
				Vector2 at = screen(w[1], w[2]);
				// The step's y is negated because layout y grows downward and touch y upward. For
				// example, "drag 640 400 10 0 5" begins at screen (640, 400), moves 10 px right in
				// each of five frames and ends at (690, 400).
				Vector2 step = new Vector2(number(w[3]), -number(w[4]));
				Engine.Finger(TouchPhase.Began, at, new Vector2(0, 0));
				Engine.Frame();
				for (int i = 0; i < (int)number(w[5]); i++)
				{
					at = at + step;
					Engine.Finger(TouchPhase.Moved, at, step);
					Engine.Frame();
				}
				// The lift is seen in the next frame.
				Engine.Finger(TouchPhase.Ended, at, new Vector2(0, 0));
				break;
			case "hold":
				Engine.Finger(TouchPhase.Began, screen(w[1], w[2]), new Vector2(0, 0));
				frames(number(w[3]));
				// As with drag, the lift is seen in the frame of the next command.
				Engine.Finger(TouchPhase.Ended, screen(w[1], w[2]), new Vector2(0, 0));
				break;
			case "type":
				Engine.Type(rest);
				Engine.Frame();
				break;
			case "wait":
				frames(number(w[1]));
				break;
			case "hit":
				GameObject a = GameObject.Find(w[1]), b = GameObject.Find(w[2]);
				// Both objects are told of the contact, so the scripts on each side run.
				a.SendMessage("OnCollisionEnter", new Collision(b));
				b.SendMessage("OnCollisionEnter", new Collision(a));
				if (b.rigidbody.constraints != RigidbodyConstraints.FreezeAll) b.rigidbody.velocity = a.rigidbody.velocity;
				Engine.Frame();
				break;
			case "pot":
				GameObject ball = GameObject.Find(rest);
				// The first trigger in scene order takes the ball, and pocket's Destroy removes
				// the ball at the end of the frame below.
				foreach (GameObject o in Engine.scene.ToArray())
				{
					Collider trigger = o.GetComponent<Collider>();
					if (trigger == null || !trigger.isTrigger) continue;
					o.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
					break;
				}
				Engine.Frame();
				break;
			case "stop":
				foreach (GameObject o in Engine.scene)
					if (o.rigidbody != null) o.rigidbody.velocity = Vector3.zero;
				Engine.Frame();
				break;
			case "show":
				Console.WriteLine("level " + Application.loadedLevelName + ", time scale " + Time.timeScale);
				// drawn holds what the last frame's OnGUI calls drew, in order.
				foreach (string d in Engine.drawn) Console.WriteLine(d);
				foreach (GameObject o in Engine.scene)
				{
					LineRenderer lr = o.GetComponent<LineRenderer>();
					if (lr == null) continue;
					string points = "line";
					for (int i = 0; i < lr.positionCount; i++) points += " " + lr.GetPosition(i);
					Console.WriteLine(points);
				}
				if (Application.loadedLevelName == "Play") Console.WriteLine("metal bounciness " + metal.bounciness.ToString("0.##", CultureInfo.InvariantCulture));
				break;
			case "where":
				GameObject it = GameObject.Find(rest);
				Console.WriteLine(rest + " at " + it.transform.position + " turned " + it.transform.eulerAngles + (it.rigidbody != null ? " moving " + it.rigidbody.velocity : ""));
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	// At least one frame.
	static void frames(float seconds)
	{
		// One frame is 0.02 s here: 1 second gives 50 frames, and 0.01 rounds to 0, so the floor
		// of one frame applies.
		int n = Math.Max(1, (int)Math.Round(seconds / 0.02f));
		// Stops early once a script has quit.
		for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame();
	}

	/// <summary>
	/// The invariant culture makes a dot the decimal sign, whatever the machine's locale.
	/// </summary>
	static float number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// The layout point as screen pixels, y up.
	static Vector2 screen(string x, string y)
	{
		// For example, layout (640, 200) on a 1280 x 800 screen gives (640, 600).
		return new Vector2(number(x) * Screen.width / 1280, Screen.height - number(y) * Screen.height / 800);
	}
}
