/*
 * The scenes, built in code in place of Unity's scene files: for each scene that the game opens by
 * name, the plainest layout of named objects, with the public fields that the scripts read. Art and
 * sound are blank placeholders. MainAssets holds the Initialize object and everything that lives
 * across scenes; MainMenu, PauseMenu and each level of Levels.xml have their own builder.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Each builder runs when Engine opens its scene and creates objects in it. Level builders share
/// the static level root, which is set anew for each level scene, and place tiles and pieces in
/// board coordinates, with tiles 2 units apart on x and z.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Only maps names to builders; nothing is built until a scene is opened by that name. MainMenu
	/// reads LevelData.levels while it builds, so it depends on that data being loaded by then.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("MainAssets", MainAssets);
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("PauseMenu", PauseMenuScene);
		Level("Level_IntroduceControls", () =>
		{
			// Three columns by four rows give twelve tiles, from (0, -4) to (4, 2). The cannon at
			// the origin faces +x, toward the mirror spot at (4, 0).
			Tiles(new[] { 0, 2, 4 }, new[] { -4, -2, 0, 2 });
			Cannon(0, 0);
			Diamond(0, -4);
			Mirror("MirrorA_1", 4, 0);
			Mirror("MirrorA_2", 4, -4);
			Pointers();
			var tutorial = Go("Tutorial", level).AddComponent<LSIntroduceControls>();
			// Tile returns the grid tile already built under that name, so the tutorial points at
			// the same objects as the grid.
			tutorial.firstTileToTouch = Tile(2, 2);
			tutorial.firstTileToMoveTo = Tile(4, 0);
			tutorial.secondTileToTouch = Tile(4, -4);
		});
		Level("Level_TutorialBlock", () =>
		{
			Corner(true);
			Pointers();
			level.gameObject.AddComponent<LSTutorialBlock>();
		});
		Level("Level_TutorialCannon", () =>
		{
			Corner(false);
			level.gameObject.AddComponent<LSTutorialCannon>();
		});
		// DoubleCorner returns the mirror at (4, 0), the first turn, which becomes the mirror the
		// tutorial hints.
		Level("Level_TutorialFour", () => level.gameObject.AddComponent<LSTutorialFour>().mirrorToAutoHint = DoubleCorner());
		Level("Level_DoubleCorner", () => DoubleCorner());
		Level("Level_TutorialOneWay", () =>
		{
			var mirror = Corner(true);
			// (4, 2) is already a one-way block tile from Corner(true), between the turn at (4, 0)
			// and the diamond at (4, 4). Trigger adds a box over it, not a new tile.
			Trigger(4, 2);
			level.gameObject.AddComponent<LSTutorialOneWay>().mirrorToAutoHint = mirror;
		});
		Level("Level_Corner", () =>
		{
			Corner(false);
			// MirrorB_1 at (2, 4) lies off Corner's five tiles, from (0, 0) to (4, 4); its own
			// tile is laid just below.
			Mirror("MirrorB_1", 2, 4, true).hintIndex = -1;
			// Another way: a movable warp-in for the beam's path and a warp-out for the tile beside the diamond.
			Tile(2, 4);
			// Movable warps get no tiles; these positions only place their inventory placeholders.
			WarpIn(0, -2, true);
			WarpOut(0, -4, true);
		});
		Level("Level_Warp", () =>
		{
			// Tiles run from (0, 0) to (4, 0), up x 4 to (4, 4), and along x 8 from (8, 0) to (8,
			// 4). Column x 6 has no tiles.
			Tiles(new[] { 0, 2, 4 }, new[] { 0 });
			Tiles(new[] { 4 }, new[] { 2, 4 });
			Tiles(new[] { 8 }, new[] { 0, 2, 4 });
			Cannon(0, 0);
			Mirror("MirrorA_1", 4, 0);
			// Fixed warps call Tile for their spot, which here returns the tiles already laid at
			// (4, 4) and (8, 0).
			WarpIn(4, 4);
			WarpOut(8, 0);
			Diamond(8, 4);
		}, 1.2f);
	}

	/// <summary>
	/// Root of the level being built. It is set before each level's content runs, so the level
	/// helpers work only inside a Level builder.
	/// </summary>
	static Transform level;

	// ---- helpers ----

	static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Keep(GameObject go)
	{
		// DontDestroyOnLoad takes a root together with its children, so Keep is applied to top
		// objects only.
		UnityEngine.Object.DontDestroyOnLoad(go);
		return go;
	}

	static GameObject Ui(string name, Transform parent = null)
	{
		var go = Go(name, parent);
		// UI components and layout expect a RectTransform in place of the plain Transform.
		go.AddComponent<RectTransform>();
		return go;
	}

	static Text Txt(string name, Transform parent, string text = "")
	{
		var t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Button Btn(string name, Transform parent, string label = null)
	{
		var go = Ui(name, parent);
		go.AddComponent<Image>();
		var button = go.AddComponent<Button>();
		// The label is a child Text named Label. Program's Find reaches buttons through such
		// labels and their parent.
		if (label != null) Txt("Label", go.transform, label);
		return button;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static LevelDifficulty Difficulty(Transform parent)
	{
		var go = Ui("Difficulty", parent);
		go.AddComponent<CanvasGroup>();
		// Five images, Icon1 to Icon5, sit under one CanvasGroup.
		for (int i = 1; i <= 5; i++) Ui("Icon" + i, go.transform).AddComponent<Image>();
		return go.AddComponent<LevelDifficulty>();
	}

	// ---- MainAssets: the first scene, and the objects that live across scenes ----

	static void MainAssets()
	{
		// Initialize is left to this scene alone; the objects below it are kept for the scenes to
		// come.
		Go("Initialize").AddComponent<Initialize>();

		var mixer = new AudioMixer { name = "Mixer" };
		var sfx = new AudioMixerGroup { name = "SFX", audioMixer = mixer };
		var bgm = new AudioMixerGroup { name = "BGM", audioMixer = mixer };
		var sounds = Keep(Go("Sounds")).AddComponent<Sounds>();
		sounds.SFXAudioMixer = sfx;
		sounds.BGMAudioMixer = bgm;
		// Every public AudioClip field of Sounds gets a blank clip named after the field, so a new
		// sound field is filled with no change here.
		foreach (var f in typeof(Sounds).GetFields().Where(f => f.FieldType == typeof(AudioClip))) f.SetValue(sounds, Clip(f.Name));

		// Levels.xml is read from the running program's folder. If the file is missing,
		// ReadAllText throws and the scene stops building here.
		Keep(Go("LevelData")).AddComponent<LevelData>().xmlFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Levels.xml")));
		Keep(Go("AndroidSettings")).AddComponent<AndroidSettings>();

		// Controllers
		var controllers = Keep(Go("Controllers"));
		// The controllers are children of one kept root, so they go with it across loads.
		var stage = Go("StageController", controllers.transform).AddComponent<StageController>();
		Go("EntityInteractiveController", controllers.transform).AddComponent<EntityInteractiveController>();
		var floor = Go("FloorController", controllers.transform).AddComponent<FloorController>();
		Go("LevelController", controllers.transform).AddComponent<LevelController>();
		// Prefab fields take a factory wrapped by Engine.Prefab rather than an asset.
		floor.ES = Engine.Prefab(() => new GameObject("EntitySpawnerInstant").AddComponent<EntitySpawnerInstant>());
		var markerObject = Keep(Go("EntitySpawnMarker"));
		var marker = markerObject.AddComponent<EntitySpawnMarker>();
		marker.lineHorisontal = Go("LineHorisontal", markerObject.transform);
		marker.lineVertical = Go("LineVertical", markerObject.transform);
		marker.idle = Go("Idle", markerObject.transform);
		floor.spawnMarker = marker;
		// Its parts are set while it is active, and then the marker is left inactive at load.
		markerObject.SetActive(false);
		var line = Keep(Go("DistanceLine"));
		line.AddComponent<DistanceLine>().line = Go("Line", line.transform);

		// Camera
		var target3D = Keep(Go("CameraTarget3D", null, 4, 14, -8));
		// The 3D view looks down at 50 degrees from (4, 14, -8), and the 2D view looks straight
		// down from (4, 20, 0), both over x 4.
		target3D.transform.rotation = Quaternion.Euler(50, 0, 0);
		var target2D = Keep(Go("CameraTarget2D", null, 4, 20, 0));
		target2D.transform.rotation = Quaternion.Euler(90, 0, 0);
		var cam = Keep(Go("MainCamera"));
		// Camera.main and Trigger's lookup find the camera by this tag. The camera then starts at
		// the 3D target's pose.
		cam.tag = "MainCamera";
		cam.transform.position = target3D.transform.position;
		cam.transform.rotation = target3D.transform.rotation;
		cam.AddComponent<Camera>();
		// Program's List reads BlurOptimized and GlitchEffect from the camera it prints, so these
		// components must stay on it.
		cam.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
		cam.AddComponent<GlitchEffect>();
		cam.AddComponent<CRT>();
		var view = cam.AddComponent<MainCameraView>();
		view.target2D = target2D.transform;
		view.target3D = target3D.transform;
		stage.cameraController = view;
		stage.cameraPan = cam.AddComponent<MainCameraPan>();
		stage.floorController = floor;
		cam.AddComponent<PinchZoom>();
		cam.AddComponent<MainCamera>();

		// In-level controls; the buttons come first so that they wake before the canvas is hidden.
		var guiObject = Keep(Go("GameControlsGUI"));
		var canvas = Ui("GameGUICanvas", guiObject.transform);
		canvas.AddComponent<CanvasGroup>();
		var basic = Ui("BasicControls", canvas.transform);
		var buttonPause = Btn("ButtonPause", basic.transform, "II");
		var buttonHint = Btn("ButtonHint", basic.transform, "?");
		var buttonPan = Btn("ButtonCameraPan", basic.transform, "Pan").gameObject.AddComponent<ButtonCameraPan>();
		Btn("ButtonCameraView", basic.transform, "2D/3D");
		var spawnObject = Ui("SpawnControls", canvas.transform);
		// Each spawn button's label starts at 0.
		Func<string, GUISpawnControlsButton> spawnButton = name => Btn(name, spawnObject.transform, "0").gameObject.AddComponent<GUISpawnControlsButton>();
		var spawnA = spawnButton("ButtonMirrorTypeA");
		var spawnB = spawnButton("ButtonMirrorTypeB");
		var spawnIn = spawnButton("ButtonWarpInMovable");
		var spawnOut = spawnButton("ButtonWarpOutMovable");
		var spawnControls = spawnObject.AddComponent<GUISpawnControls>();
		spawnControls.buttonMirrorA = spawnA;
		spawnControls.buttonMirrorB = spawnB;
		spawnControls.buttonWarpIn = spawnIn;
		spawnControls.buttonWarpOut = spawnOut;
		var diamonds = Ui("Diamonds", canvas.transform).AddComponent<GUIDiamonds>();
		diamonds.textfield = Txt("Count", diamonds.transform, "0/0");
		var gui = guiObject.AddComponent<GameControlsGUI>();
		gui.canvas = canvas.AddComponent<Canvas>();
		gui.ButtonRotateLeft = Btn("ButtonRotateLeft", canvas.transform, "<");
		gui.ButtonRotateRight = Btn("ButtonRotateRight", canvas.transform, ">");
		// The spawn buttons also serve as the GUI's mirror buttons, so one Button is reached from
		// both components.
		gui.ButtonMirrorTypeA = spawnA.GetComponent<Button>();
		gui.ButtonMirrorTypeB = spawnB.GetComponent<Button>();
		gui.ButtonFireA = Btn("ButtonFireA", canvas.transform, "Fire");
		gui.ButtonFireB = Btn("ButtonFireB", canvas.transform, "Fire B");
		gui.ButtonPause = buttonPause;
		gui.ButtonHint = buttonHint;
		gui.buttonCameraPan = buttonPan;
		gui.stageController = stage;
		gui.basicControls = basic;
		gui.guiSpawnControls = spawnControls;

		// Managers
		var managers = Keep(Go("Managers"));
		managers.AddComponent<LevelManager>();
		// All managers share one kept object, and two of them get GUI parts built above.
		managers.AddComponent<DiamondManager>().guiDiamonds = diamonds;
		managers.AddComponent<LaserCannonManager>();
		managers.AddComponent<InventoryManager>().guiSpawnControls = spawnControls;
		managers.AddComponent<HintManager>();

		// Screens and dialogs
		var cleared = Keep(Ui("LevelCleared"));
		var levelCleared = cleared.AddComponent<LevelCleared>();
		levelCleared.levelClearedTextfield = Txt("LevelClearedText", cleared.transform);
		levelCleared.levelClearedTextfield.gameObject.AddComponent<CanvasGroup>();
		levelCleared.resultTextField = Txt("ResultText", cleared.transform);
		levelCleared.resultTextField.gameObject.AddComponent<CanvasGroup>();
		levelCleared.textBG = Ui("TextBG", cleared.transform);
		levelCleared.barUp1 = Ui("BarUp1", cleared.transform);
		levelCleared.barUp2 = Ui("BarUp2", cleared.transform);
		levelCleared.barDown1 = Ui("BarDown1", cleared.transform);
		levelCleared.barDown2 = Ui("BarDown2", cleared.transform);
		var continueText = Txt("ContinueText", cleared.transform, "Tap to continue");
		levelCleared.continueText = continueText.gameObject.AddComponent<LevelClearedContinueText>();
		Btn("ContinueButton", cleared.transform, "Continue");

		var intro = Keep(Ui("LevelIntroduction"));
		var introduction = intro.AddComponent<LevelIntroduction>();
		introduction.bg = Ui("BG", intro.transform);
		introduction.bg.AddComponent<Image>();
		introduction.stripe = Ui("Stripe", intro.transform);
		introduction.canvas = intro;
		introduction.stageTextfield = Txt("StageText", intro.transform);
		introduction.leveltextfield = Txt("LevelText", intro.transform);
		introduction.difficultyPanel = Difficulty(intro.transform);

		var loading = Keep(Go("LoadingScreen")).AddComponent<LoadingScreen>();
		loading.panel = Ui("LoadingPanel", loading.transform);
		loading.panel.AddComponent<Image>();

		var dialog = Keep(Go("ConfirmDialog")).AddComponent<ConfirmDialog>();
		dialog.canvas = Ui("DialogCanvas", dialog.transform);
		dialog.TitleTextfield = Txt("Title", dialog.canvas.transform);
		dialog.blackbar1 = Ui("BlackBar1", dialog.canvas.transform);
		dialog.blackbar2 = Ui("BlackBar2", dialog.canvas.transform);
		Btn("YesButton", dialog.canvas.transform, "Yes");
		Btn("NoButton", dialog.canvas.transform, "No");

		// The left side runs first, so ApplicationGUI already exists when GameObject.Find looks it
		// up as the button's parent.
		Keep(Go("ApplicationGUI")).AddComponent<ApplicationGUI>().buttonMinimize = Btn("ButtonMinimize", GameObject.Find("ApplicationGUI").transform, "_");

		// Built last, after every object it is given.
		var game = Keep(Go("GameController")).AddComponent<GameController>();
		game.audioMixerSFX = sfx;
		game.audioMixerBGM = bgm;
		game.controllers = controllers;
		game.stageController = stage;
		game.loadingScreen = loading;
		game.levelIntroduction = introduction;
	}

	// ---- MainMenu ----

	static void MainMenu()
	{
		var root = Go("MainMenu");
		var menu = root.AddComponent<MenuController>();

		var main = Ui("MainMenuPanel", root.transform);
		var newButton = Btn("NewButton", main.transform, "New game");
		var continueButton = Btn("ContinueButton", main.transform, "Continue");
		Btn("CreditsButton", main.transform, "Credits");
		Btn("AdvancedButton", main.transform, "Settings");
		Btn("ExitButton", main.transform, "Exit");
		menu.mainMenuPanel = main.AddComponent<MainMenuPanel>();
		menu.mainMenuPanel.newButton = newButton.gameObject;
		menu.mainMenuPanel.continueButton = continueButton.gameObject;
		// Read from the dialog's static instance, since the dialog belongs to MainAssets and not
		// to this scene.
		menu.mainMenuPanel.confirmDialog = ConfirmDialog.instance;

		var stages = Ui("StageSelectPanel", root.transform);
		// One button per stage, from Stage0 upward, labelled with the stage's name. With zero
		// stages, only the back button is left.
		for (int i = 0; i < LevelData.levels.StageXD.Count; i++) Btn("Stage" + i, stages.transform, LevelData.levels.StageXD[i].Name);
		Btn("StageSelectBackButton", stages.transform, "Back");
		menu.stageSelectPanel = stages.AddComponent<MMPanel>();

		var select = Ui("LevelSelectPanel", root.transform);
		var levelSelect = select.AddComponent<LevelSelectPanel>();
		levelSelect.title = Txt("Title", select.transform);
		var scroll = Ui("ScrollView", select.transform);
		var scrollRect = scroll.AddComponent<ScrollRect>();
		scrollRect.content = (RectTransform)Ui("Content", scroll.transform).transform;
		levelSelect.scrollableList = scroll.AddComponent<ScrollableList>();
		// The list and the ScrollRect share one Content transform.
		levelSelect.scrollableList.content = scrollRect.content;
		var buy = Btn("LevelPackPurchaseButton", select.transform, "Buy pack").gameObject.AddComponent<LevelPackPurchaseButton>();
		buy.priceAndCurrency = Txt("Price", buy.transform);
		levelSelect.levelPackPurchaseButton = buy;
		Btn("LevelSelectBackButton", select.transform, "Back");
		// Each level entry is built from this factory: a button with a name, state panels,
		// difficulty icons and a thumbnail.
		levelSelect.levelSelectItemPrefab = Engine.Prefab(() =>
		{
			var item = Btn("LevelSelectItem", null).gameObject.AddComponent<LevelSelectItem>();
			item.levelNameTextfield = Txt("Name", item.transform);
			// Locked, new and completed are plain labelled children; only new and completed get
			// their own scripts.
			item.panelLocked = Txt("PanelLocked", item.transform, "locked").gameObject;
			item.panelNew = Txt("PanelNew", item.transform, "new").gameObject;
			item.panelNew.AddComponent<LevelSelectItemPanelNew>();
			item.panelCompleted = Txt("PanelCompleted", item.transform, "completed").gameObject;
			item.panelCompleted.AddComponent<LevelSelectItemPanelCompleted>();
			item.difficultyPanel = Difficulty(item.transform);
			item.thumbnail = Ui("Thumbnail", item.transform);
			return item;
		});
		menu.levelSelectPanel = levelSelect;

		var credits = Ui("CreditsPanel", root.transform);
		var creditsPanel = credits.AddComponent<CreditsPanel>();
		creditsPanel.slide = Txt("Slide", credits.transform, "A puzzle of light and mirrors").gameObject;
		creditsPanel.backbutton = Btn("CreditsBackButton", credits.transform, "Back");
		menu.creditsPanel = creditsPanel;

		var advanced = Ui("AdvancedPanel", root.transform);
		// Each settings button is built with an empty label, and the menu keeps that Text to write
		// into.
		Func<string, Text> setting = name => Btn(name, advanced.transform, "").GetComponentInChildren<Text>();
		menu.soundFXText = setting("SoundFXButton");
		menu.soundBGMText = setting("SoundBGMButton");
		menu.vibrationText = setting("VibrationButton");
		menu.qualityText = setting("QualityButton");
		menu.languageText = setting("LanguageButton");
		menu.cameraViewText = setting("CameraViewButton");
		Btn("AdvancedBackButton", advanced.transform, "Back");
		menu.advancedPanel = advanced.AddComponent<AdvancedPanel>();
		menu.advancedPanel.restorePurchasesButton = Btn("RestorePurchasesButton", advanced.transform, "Restore purchases");

		var scene = Go("Scene").AddComponent<Scene>();
		// The Scene object gives the game this scene's state and music; level scenes add the same
		// object with LEVEL.
		scene.gamestate = GameState.MAIN_MENU;
		scene.music = Clip("MenuMusic");
	}

	// ---- PauseMenu: loaded once, kept across scenes ----

	static void PauseMenuScene()
	{
		// Its canvas and buttons are children, so Keep carries them too.
		var pause = Keep(Go("PauseMenu")).AddComponent<PauseMenu>();
		pause.canvas = Ui("PauseCanvas", pause.transform);
		Btn("ResumeButton", pause.canvas.transform, "Resume");
		Btn("ExitLevelButton", pause.canvas.transform, "Exit level");
	}

	// ---- levels ----

	static void Level(string sceneName, Action content, float zoom = 1)
	{
		Engine.RegisterScene(sceneName, () =>
		{
			// level is reset first, so content places everything under this scene's own root.
			level = Go("Level").transform;
			content();
			// The Scene object is added after content, with the level music and this level's zoom.
			var scene = Go("Scene").AddComponent<Scene>();
			scene.gamestate = GameState.LEVEL;
			scene.music = Clip("LevelMusic");
			scene.cameraZoom = zoom;
		});
	}

	/// <summary>A cannon facing +x, a mirror to turn it to +z and a diamond there; on block tiles if asked.</summary>
	static Mirror Corner(bool blocks)
	{
		Tiles(new[] { 0, 2 }, new[] { 0 });
		// With blocks set, the turn tile (4, 0) and the tile (4, 2) are one-way blocks. The tile
		// (4, 4) under the diamond is always plain.
		Tile(4, 0, blocks);
		Tile(4, 2, blocks);
		Tile(4, 4);
		Cannon(0, 0);
		Diamond(4, 4);
		// Returned so that callers can hand it to a tutorial as the mirror to hint.
		return Mirror("MirrorA_1", 4, 0);
	}

	/// <summary>Two turns: +x to +z at (4, 0), then +z to -x at (4, 4).</summary>
	static Mirror DoubleCorner()
	{
		// A full three by three grid: nine tiles from (0, 0) to (4, 4).
		Tiles(new[] { 0, 2, 4 }, new[] { 0, 2, 4 });
		Cannon(0, 0);
		Diamond(0, 4);
		Mirror("MirrorB_1", 4, 4, true);
		return Mirror("MirrorA_1", 4, 0);
	}

	/// <summary>The tutorial's pointing hands, hidden until a step shows them; they go with their level.</summary>
	static void Pointers()
	{
		var pointers = Ui("TutorialPointers", level).AddComponent<TutorialPointers>();
		pointers.pointerRightSingleTap = Ui("PointerRightSingleTap", pointers.transform).AddComponent<TutorialPointer>();
		pointers.pointerRightMoveLeft = Ui("PointerRightMoveLeft", pointers.transform).AddComponent<TutorialPointer>();
		pointers.pointerRightSingleTap.gameObject.SetActive(false);
		pointers.pointerRightMoveLeft.gameObject.SetActive(false);
	}

	static void Tiles(int[] xs, int[] zs)
	{
		// Pairs every x with every z: {0, 2} with {0} gives (0, 0) and (2, 0).
		foreach (var x in xs) foreach (var z in zs) Tile(x, z);
	}

	static FloorTile Tile(int x, int z, bool oneWayBlock = false)
	{
		// Tiles are named by coordinates, so a repeat call returns the first tile and keeps its
		// kind: Tile(4, 0, true) after a plain Tile(4, 0) stays plain.
		var name = "Tile_" + x + "_" + z;
		var existing = level.Find(name);
		if (existing != null) return existing.GetComponent<FloorTile>();
		var go = Go(name, level, x, 0, z);
		// Footprints of 2 by 2 on a 2-unit grid meet edge to edge. The collider is 0.2 high,
		// spanning y from -0.1 to 0.1.
		go.AddComponent<BoxCollider>().size = new Vector3(2, 0.2f, 2);
		if (oneWayBlock)
		{
			// A one-way block is tagged BlockDirection instead of FloorTile and still gets its
			// FloorTile component below.
			go.tag = "BlockDirection";
			go.AddComponent<BlockDirection>();
			go.AddComponent<BlocksOneDirection>().material = new Material();
		}
		else
		{
			go.tag = "FloorTile";
		}
		return go.AddComponent<FloorTile>();
	}

	static ArcReactor_Launcher Launcher(GameObject beam)
	{
		var launcher = beam.AddComponent<ArcReactor_Launcher>();
		// The beam reflects off objects tagged Mirror, the tag that every mirror gets below.
		launcher.reflectTags.Add("Mirror");
		return launcher;
	}

	/// <summary>
	/// Each call makes a new factory; cannons and warp-outs, fixed or movable, each get one.
	/// </summary>
	static LaserBeamSpawn BeamPrefab() => Engine.Prefab(() =>
	{
		var beam = new GameObject("LaserBeam");
		var launcher = Launcher(beam);
		var spawn = beam.AddComponent<LaserBeamSpawn>();
		spawn.launcher = launcher;
		return spawn;
	});

	static void Cannon(int x, int z)
	{
		var go = Go("LaserCannon", level, x, 0, z);
		// Yaw 90 turns the cannon's forward from +z to +x.
		go.transform.rotation = Quaternion.Euler(0, 90, 0);
		go.AddComponent<AudioSource>();
		var cannon = go.AddComponent<LaserCannon>();
		cannon.head = Go("Head", go.transform);
		// The emitter sits 0.5 up, the height of the mirror and warp collider centres.
		cannon.emitter = Go("Emitter", go.transform, 0, 0.5f, 0);
		cannon.pointLight = Go("PointLight", go.transform).AddComponent<Light>();
		cannon.basePrefab = Engine.Prefab(() => new GameObject("LaserMount"));
		cannon.laserBeamSpawn = BeamPrefab();
		cannon.SFXLaserStart = Clip("LaserStart");
		cannon.SFXLaserStop = Clip("LaserStop");
	}

	static void Diamond(int x, int z)
	{
		var go = Go("Diamond", level, x, 0, z);
		var collider = go.AddComponent<SphereCollider>();
		// Raised 0.5, to the emitter's height.
		collider.center = new Vector3(0, 0.5f, 0);
		var diamond = go.AddComponent<Diamond>();
		diamond.collider = collider;
		diamond.mesh = Go("Mesh", go.transform);
		diamond.meshGlow = Go("MeshGlow", go.transform);
		diamond.meshGlow.SetActive(false);
		diamond.RayFXFirstHit = Go("RayFXFirstHit", go.transform).AddComponent<ParticleSystem>();
		diamond.RayFXIdle = Go("RayFXIdle", go.transform).AddComponent<ParticleSystem>();
	}

	/// <summary>
	/// A mirror placed where it belongs (its hint goes there) and handed to the inventory by an
	/// EntitySpawn placeholder. Its reflecting plane starts at 45 degrees.
	/// </summary>
	static Mirror Mirror(string name, int x, int z, bool typeB = false)
	{
		var go = Go(name, level, x, 0, z);
		go.transform.rotation = Quaternion.Euler(0, 45, 0);
		// The cast gives both branches the Mirror type.
		Mirror mirror = typeB ? (Mirror)go.AddComponent<MirrorB>() : go.AddComponent<MirrorA>();
		mirror.hintPrefab = Engine.Prefab(() => new GameObject("Hint_" + name).AddComponent<Hint>());
		mirror.FXSparksMirrorHitPrefab = Engine.Prefab(() =>
		{
			var sparks = new GameObject("FXSparks").AddComponent<ParticleSystem>();
			sparks.gameObject.AddComponent<FXPSGenericPooled>();
			return sparks;
		});
		go.AddComponent<MirrorReflector>();
		var collider = go.AddComponent<BoxCollider>();
		// A panel 2 wide and 0.1 thin, centred 0.5 up, so it spans y from 0 to 1 and covers the
		// emitter's height.
		collider.size = new Vector3(2, 1, 0.1f);
		collider.center = new Vector3(0, 0.5f, 0);
		go.tag = "Mirror";
		// From here on, the mirror sits under its EntitySpawn placeholder instead of directly
		// under level.
		Movable(go);
		go.AddComponent<EntityInteractiveRotatable>();
		return mirror;
	}

	/// <summary>Hands the object to the inventory through an EntitySpawn placeholder at its place.</summary>
	static void ToInventory(GameObject go)
	{
		// The placeholder takes the object's x and z at floor height. SetParent keeps the world
		// position, so the object doesn't move.
		var placeholder = Go("EntitySpawn", level, go.transform.position.x, 0, go.transform.position.z);
		go.transform.SetParent(placeholder.transform);
		var spawn = placeholder.AddComponent<EntitySpawn>();
		spawn.prefabToSpawn = go;
		// createdPrefab is not public and is set by reflection, so the placeholder holds the built
		// object as both prefab and spawned instance. Without such a field, GetField gives null
		// and this line throws.
		typeof(EntitySpawn).GetField("createdPrefab", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(spawn, go);
	}

	/// <summary>A movable piece, handed to the inventory for the user to place.</summary>
	static void Movable(GameObject go)
	{
		// The selection marker is a child of the piece, so it moves with the piece.
		go.AddComponent<EntityInteractive>().markerUserSelected = Go("SelectedMarker", go.transform);
		go.AddComponent<EntityInteractiveMovable>();
		ToInventory(go);
	}

	/// <summary>A warp-in on a tile, or a movable one in the inventory.</summary>
	static void WarpIn(int x, int z, bool movable = false)
	{
		var warpIn = Go(movable ? "WarpInMovable" : "WarpIn", level, x, 0, z);
		var inCollider = Go("WarpInCollider", warpIn.transform);
		inCollider.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
		inCollider.AddComponent<WarpInLaserCollider>();
		var warp = movable ? warpIn.AddComponent<WarpInMovable>() : warpIn.AddComponent<WarpIn>();
		warp.laserdust = Go("LaserDust", warpIn.transform).AddComponent<ParticleSystem>();
		// A fixed warp gets a tile at its spot, or reuses the tile already there. A movable warp
		// goes to the inventory and has no tile.
		if (movable) Movable(warpIn); else Tile(x, z);
	}

	static void WarpOut(int x, int z, bool movable = false)
	{
		var warpOut = Go(movable ? "WarpOutMovable" : "WarpOut", level, x, 0, z);
		warpOut.tag = "WarpOut";
		// The locator sits 0.5 up, matching the cannon emitter's height.
		Go("SpawnLocator", warpOut.transform, 0, 0.5f, 0);
		var outCollider = Go("WarpOutCollider", warpOut.transform);
		outCollider.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
		outCollider.AddComponent<WarpOutLaserCollider>();
		var exit = movable ? warpOut.AddComponent<WarpOutMovable>() : warpOut.AddComponent<WarpOut>();
		exit.laserdust = Go("LaserDust", warpOut.transform).AddComponent<ParticleSystem>();
		// Warp-outs launch their own beam, from a separate factory like the cannon's.
		exit.laserBeamSpawn = BeamPrefab();
		if (movable) Movable(warpOut); else Tile(x, z);
	}

	/// <summary>A trigger over a tile that relays what enters it to the main camera.</summary>
	static void Trigger(int x, int z)
	{
		var go = Go("Trigger", level, x, 0, z);
		var box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		// Above the floor tile, so that only what stands on the tile enters.
		box.size = new Vector3(2, 0.8f, 2);
		// A height of 0.8 centred at 0.5 spans y from 0.1 to 0.9, starting where the tile collider
		// ends at 0.1.
		box.center = new Vector3(0, 0.5f, 0);
		// The receiver is the object tagged MainCamera, the camera kept from MainAssets. First
		// throws if no object has the tag.
		go.AddComponent<Trigger>().receivers.Add(Engine.SceneObjects.First(o => o.tag == "MainCamera"));
	}
}
