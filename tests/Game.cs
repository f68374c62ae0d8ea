/*
 * Starts the game as the example does, in a fresh save folder, with the statics of a fresh process,
 * and drives it with the example's typed commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
	public readonly List<string> Output = new List<string>();
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "mirrorgame-test-" + Guid.NewGuid());

	public Game(string save = null)
	{
		// Every type in the game's assembly is scanned, and each static field named _instance,
		// pauseMenuLoaded, storeController or storeExtensionProvider is reset: bool fields become
		// false and all others become null. Without this, singletons and flags left by an earlier
		// Game in the same process would carry into this one.
		foreach (var type in typeof(GameManager).Assembly.GetTypes())
			foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
				if (f.Name == "_instance" || f.Name == "pauseMenuLoaded" || f.Name == "storeController" || f.Name == "storeExtensionProvider") f.SetValue(null, f.FieldType == typeof(bool) ? (object)false : null);
		Directory.CreateDirectory(Folder);
		// With no save string no file is written, so Start finds no save at all. With one, the
		// file is in place before Start reads it.
		if (save != null) File.WriteAllText(Path.Combine(Folder, "laserixSaveData.dat"), save);
		// Engine output now goes only to this Game's list, so lines from an earlier Game never
		// appear here.
		Engine.Output = Output.Add;
		Program.Start(Folder);
	}

	/// <summary>
	/// The file is read again on every access, so it shows whatever the game has written since the
	/// last command.
	/// </summary>
	public string Save => File.ReadAllText(Path.Combine(Folder, "laserixSaveData.dat"));

	/// <summary>
	/// Lines run one at a time and in order, and this Game is returned so further calls can be
	/// chained.
	/// </summary>
	public Game Do(params string[] lines)
	{
		foreach (var line in lines) Program.Execute(line);
		return this;
	}

	/// <summary>
	/// Only objects active in the hierarchy count, so a hidden panel makes Shows false. Text needs
	/// the object to be shown.
	/// </summary>
	public GameObject Find(string name) => Engine.SceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	public bool Shows(string name) => Find(name) != null;
	public string Text(string name) => Find(name).GetComponentInChildren<UnityEngine.UI.Text>().text;
	public GameState State => GameManager.Instance.GameState;

	/// <summary>The save after the first tutorial level, with the given stage levels opened too.</summary>
	public static string SaveWith(string unlocked = "", string completed = "") =>
		"{\"language\":\"en\",\"lastPlayedLevelUid\":\"tutorial-01\",\"purchasedStagePacks\":[],\"unlockedLevels\":[\"tutorial-01\"" + unlocked +
		"],\"completedLevels\":[\"tutorial-01\"" + completed + "],\"completedStages\":[],\"clickedStages\":[],\"settings\":{\"graphicsQuality\":1,\"screenResolution\":1,\"bloom\":2,\"textureQuality\":2,\"soundFX\":1,\"soundBGM\":1,\"soundVibration\":1,\"cameraView\":1},\"firstRun\":false}";

	/// <summary>
	/// This is the sequence that clears Corner: a mirror on tile 4,0 turned right twice. Without
	/// the two turns the beam misses, as the missed-beam test shows.
	/// </summary>
	public static readonly string[] SolveCorner = { "touch Tile_4_0", "press ButtonMirrorTypeA", "press ButtonRotateRight", "press ButtonRotateRight" };
}
