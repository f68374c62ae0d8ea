/*
 * The start: does Unity's part for the game. It sets the save folder, registers the scenes built in
 * code, opens MainAssets (the scene holding Initialize) and then runs the frame loop from commands
 * typed one a line on standard input. The game's debug output is printed as it happens.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Turns typed lines into input for the game and runs frames after each one, so every command acts
/// on the scene state that the previous command left behind.
/// </summary>
public static class Program
{
	public const string Help =
		"press NAME      pointer down and up on an object (its name or the text of its label)\n" +
		"down|exit NAME  one pointer event on an object\n" +
		"up NAME         the release of the object that took the down, with the exit it sends\n" +
		"touch NAME | touch X Y  a one-finger tap on an object or a screen point\n" +
		"drag NAME NAME  one finger from an object to another\n" +
		"drag2 DX DY     a two-finger drag by DX, DY pixels\n" +
		"pinch D         two fingers moving apart by D pixels (negative: together)\n" +
		"key NAME        a key this frame: space, escape (the Android back key)\n" +
		"wait N          run N seconds of frames\n" +
		"list            the game state and the active objects with their texts\n" +
		"help";

	/// <summary>
	/// Holds the state seen after the last frame. The AfterFrame handler compares against it, so a
	/// state line is printed once for each change rather than on every frame.
	/// </summary>
	static GameState lastState;

	public static void Main(string[] args)
	{
		// A first argument replaces the save folder, so a run can start from an empty save or a
		// prepared one.
		Start(args.Length > 0 ? args[0] : Application.persistentDataPath);
		Console.WriteLine("Type commands, one a line ('help' lists them).");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Execute(line);
		Console.WriteLine("Quit.");
	}

	/// <summary>Opens the first scene as Unity would and runs a second of frames.</summary>
	public static void Start(string dataPath)
	{
		Engine.Reset();
		// The save path is set and its folder created before the scene opens, so the scripts it
		// wakes find both in place.
		Application.persistentDataPath = dataPath;
		Directory.CreateDirectory(dataPath);
		Scenes.Register();
		Engine.OpenScene("MainAssets");
		// Seeded with the state right after opening, so only later changes are printed, for
		// example as [state MAIN_MENU].
		lastState = GameManager.Instance.GameState;
		Engine.AfterFrame += () =>
		{
			if (GameManager.Instance.GameState == lastState) return;
			lastState = GameManager.Instance.GameState;
			Engine.Output("[state " + lastState + "]");
		};
		// A second of frames lets the first scene's scripts finish their start-up before the first
		// command is read.
		Engine.Run(1);
	}

	/// <summary>Runs one typed command and the frames that it takes.</summary>
	public static void Execute(string line)
	{
		// Empty entries are dropped, so extra spaces don't matter. rest joins the words after the
		// command with single spaces, so a label such as 'New game' still matches.
		var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		var rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "press": Pointer(rest, EventSystem.Press); break;
			case "down": Pointer(rest, EventSystem.Down); break;
			case "up": Pointer(rest, EventSystem.Up); break;
			case "exit": Pointer(rest, EventSystem.Exit); break;
			case "touch":
				// Two numbers mean a screen point. Anything else, a single number included, is
				// looked up as an object name or a label.
				if (words.Length == 3 && float.TryParse(words[1], out var x) && float.TryParse(words[2], out var y)) Tap(new Vector2(x, y));
				else if (Find(rest) is GameObject target) Tap(ScreenPoint(target));
				break;
			case "drag":
				if (words.Length == 3 && Find(words[1]) is GameObject from && Find(words[2]) is GameObject to) Drag(ScreenPoint(from), ScreenPoint(to));
				break;
			case "drag2": var by = new Vector2(float.Parse(words[1]), float.Parse(words[2])); Fingers(by, by); break;
			// The fingers start 200 pixels apart and each moves half of D outward along x: 'pinch
			// 100' ends with them 300 apart, and 'pinch -100' ends with them 100 apart.
			case "pinch": Fingers(new Vector2(-float.Parse(words[1]) / 2, 0), new Vector2(float.Parse(words[1]) / 2, 0)); break;
			case "key": Input.PressKey(rest); Engine.Step(); break;
			// Returns before the half second below, so 'wait 2' runs exactly two seconds of
			// frames.
			case "wait": Engine.Run(float.Parse(rest)); return;
			case "list": List(); return;
			case "help": Engine.Output(Help); return;
			default: Engine.Output("Unknown command '" + words[0] + "'; 'help' lists them."); return;
		}
		// Every input command is followed by half a second of frames, so what it starts can settle
		// before the next line is read.
		Engine.Run(0.5f);
	}

	/// <summary>An active object by its name, else the one whose label reads the text.</summary>
	static GameObject Find(string name)
	{
		var active = Engine.SceneObjects.Where(o => o.activeInHierarchy).ToList();
		// An exact name wins. Otherwise the first Text containing the words gives its parent,
		// which for a button built with a label child is the button itself: 'New' finds the label
		// 'New game' and so NewButton. A Text without a parent is passed over.
		var found = active.FirstOrDefault(o => o.name == name)
			?? active.FirstOrDefault(o => o.GetComponent<Text>() is Text t && t.text.Contains(name) && o.transform.parent != null)?.transform.parent.gameObject;
		if (found == null) Engine.Output("No active object '" + name + "'.");
		return found;
	}

	static void Pointer(string name, Func<GameObject, bool> send)
	{
		var go = Find(name);
		// Find has already reported a missing object. A false result from send means the object
		// didn't take the event.
		if (go != null && !send(go)) Engine.Output("'" + name + "' cannot be pressed.");
	}

	static Vector2 ScreenPoint(GameObject go)
	{
		var collider = go.GetComponent<Collider>();
		// When there is a collider, its centre is aimed at, turned into world space, since pieces
		// keep their origin at floor level. For a diamond, this point is 0.5 above the origin.
		var world = collider != null ? go.transform.TransformPoint(collider.center) : go.transform.position;
		var point = Camera.main.WorldToScreenPoint(world);
		return new Vector2(point.x, point.y);
	}

	static Touch Finger(int id, Vector2 position, Vector2 delta, TouchPhase phase) =>
		new Touch { fingerId = id, position = position, deltaPosition = delta, phase = phase, tapCount = 1 };

	/// <summary>
	/// Began and Ended each get a frame of their own, so scripts polling Input see both phases. The
	/// empty call lifts the finger for later frames.
	/// </summary>
	static void Tap(Vector2 point)
	{
		Input.SetTouches(Finger(0, point, Vector2.zero, TouchPhase.Began));
		Engine.Step();
		Input.SetTouches(Finger(0, point, Vector2.zero, TouchPhase.Ended));
		Engine.Step();
		Input.SetTouches();
	}

	const int DragFrames = 10;

	static void Drag(Vector2 from, Vector2 to)
	{
		// The path is cut into ten equal moves. From (0, 0) to (100, 50), each Moved frame
		// advances (10, 5) and reports that as its delta, and the tenth frame reaches the end
		// point.
		var step = (to - from) / DragFrames;
		Input.SetTouches(Finger(0, from, Vector2.zero, TouchPhase.Began));
		Engine.Step();
		for (int i = 1; i <= DragFrames; i++)
		{
			Input.SetTouches(Finger(0, from + step * i, step, TouchPhase.Moved));
			Engine.Step();
		}
		Input.SetTouches(Finger(0, to, Vector2.zero, TouchPhase.Ended));
		Engine.Step();
		Input.SetTouches();
	}

	/// <summary>Two fingers, from either side of the screen's centre, each moving by its own offset.</summary>
	static void Fingers(Vector2 move0, Vector2 move1)
	{
		var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Vector2 start0 = centre - new Vector2(100, 0), start1 = centre + new Vector2(100, 0);
		Input.SetTouches(Finger(0, start0, Vector2.zero, TouchPhase.Began), Finger(1, start1, Vector2.zero, TouchPhase.Began));
		Engine.Step();
		for (int i = 1; i <= DragFrames; i++)
		{
			// Each position adds i tenths of the whole offset, so the tenth frame reaches start
			// plus offset, and each delta is one tenth of the offset.
			Input.SetTouches(Finger(0, start0 + move0 * i / DragFrames, move0 / DragFrames, TouchPhase.Moved),
				Finger(1, start1 + move1 * i / DragFrames, move1 / DragFrames, TouchPhase.Moved));
			Engine.Step();
		}
		Input.SetTouches(Finger(0, start0 + move0, Vector2.zero, TouchPhase.Ended), Finger(1, start1 + move1, Vector2.zero, TouchPhase.Ended));
		Engine.Step();
		Input.SetTouches();
	}

	static void List()
	{
		Engine.Output("GameState " + GameManager.Instance.GameState);
		// Only active roots are listed, and below them only children that are active themselves,
		// so hidden branches stay out.
		foreach (var root in Engine.SceneObjects.Where(o => o.transform.parent == null && o.activeInHierarchy)) List(root.transform, 1);
	}

	static void List(Transform t, int depth)
	{
		var line = new string(' ', depth * 2) + t.name;
		if (t.GetComponent<Text>() is Text text && text.text != "") line += " \"" + text.text + "\"";
		if (t.GetComponent<Selectable>() is Selectable s && !s.interactable) line += " (disabled)";
		if (t.GetComponent<Collider>() != null || t.GetComponent<EntityInteractive>() != null || t.GetComponent<Camera>() != null)
			line += " at (" + t.position.x.ToString("0.#") + ", " + t.position.y.ToString("0.#") + ", " + t.position.z.ToString("0.#") + ") angle " + t.eulerAngles.y.ToString("0");
		// Camera lines add the pitch, the field of view and which effects are on. The blur and
		// glitch components are read as present, as they are on the main camera built in Scenes.
		if (t.GetComponent<Camera>() is Camera camera) line += " tilt " + t.eulerAngles.x.ToString("0") + " field of view " + camera.fieldOfView.ToString("0.#") + (camera.orthographic ? " orthographic" : "")
			+ (t.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled ? " blur" : "") + (t.GetComponent<GlitchEffect>().enabled ? " glitch" : "");
		Engine.Output(line);
		foreach (Transform child in t) if (child.gameObject.activeSelf) List(child, depth + 1);
	}
}
