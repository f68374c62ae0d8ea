/*
 * One test for each thing the game does, each started as the example starts the game and driven
 * by its commands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test builds its own Game, but Engine.SceneObjects, Time and the singletons are static.
/// That is why the assembly turns off parallel test runs.
/// </summary>
public class GameTests
{
	[Fact]
	public void StartCreatesTheSaveAndShowsNewThenContinue()
	{
		// With no save file, Start writes a new one that contains firstRun.
		var game = new Game();
		Assert.Contains("\"firstRun\"", game.Save);
		Assert.True(game.Shows("NewButton"));
		Assert.False(game.Shows("ContinueButton"));

		// Changing soundFX from 1 to 2 is expected to mute sound effects at start, which the "sfx
		// OFF" output line confirms.
		game = new Game(Game.SaveWith().Replace("\"soundFX\":1", "\"soundFX\":2"));
		Assert.True(game.Shows("ContinueButton"));
		Assert.False(game.Shows("NewButton"));
		Assert.Contains("sfx OFF", game.Output);
	}

	[Fact]
	public void MainMenuSettingsCreditsExitAndBackKey()
	{
		var game = new Game(Game.SaveWith());
		// Each press changes one setting and writes it to the save straight away; the expected
		// values are soundFX 2, cameraView 2 and language de.
		game.Do("press AdvancedButton", "press SoundFXButton", "press CameraViewButton", "press LanguageButton");
		Assert.Equal("OFF", game.Text("SoundFXButton"));
		Assert.Contains("\"soundFX\":2", game.Save);
		Assert.Contains("\"cameraView\":2", game.Save);
		Assert.Contains("\"language\":\"de\"", game.Save);
		game.Do("key escape", "press CreditsButton");
		Assert.True(game.Shows("CreditsPanel"));
		// Pressing No closes the dialog canvas without quitting. Only Yes sets QuitRequested.
		game.Do("press CreditsBackButton", "press ExitButton", "press NoButton");
		Assert.False(game.Shows("DialogCanvas"));
		Assert.False(Engine.QuitRequested);
		game.Do("press ExitButton");
		// The title is in German because the LanguageButton press earlier switched the language to
		// de.
		Assert.Equal("Wirklich beenden?", game.Text("Title"));
		game.Do("press YesButton");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void LevelSelectShowsCompletedNewAndLockedAndALockedLevelDoesNotOpen()
	{
		var game = new Game(Game.SaveWith());
		game.Do("press ContinueButton", "press Stage0");
		// Stage0 lists five items. The first is completed, the second is marked new and the third
		// is locked.
		var items = Engine.SceneObjects.Where(o => o.name == "LevelSelectItem(Clone)" && o.activeInHierarchy).ToList();
		Assert.Equal(5, items.Count);
		Assert.True(items[0].transform.Find("PanelCompleted").gameObject.activeSelf);
		Assert.True(items[1].transform.Find("PanelNew").gameObject.activeSelf);
		Assert.True(items[2].transform.Find("PanelLocked").gameObject.activeSelf);
		// The locked level leaves the state at MAIN_MENU even after 2 seconds, while the level
		// marked new opens.
		game.Do("press The Cannon", "wait 2");
		Assert.Equal(GameState.MAIN_MENU, game.State);
		game.Do("press Stepping Stones", "wait 2");
		Assert.Equal(GameState.LEVEL, game.State);
	}

	[Fact]
	public void APackStaysLockedWhenTheBillingAnswersUnpaid()
	{
		var game = new Game(Game.SaveWith());
		// The billing answers with a failure, logged with the OnPurchaseFailed prefix. The pack
		// stays locked, its purchase button stays shown and no pack is saved.
		game.Do("press ContinueButton", "press Stage2", "press LevelPackPurchaseButton", "wait 1");
		Assert.Contains(game.Output, l => l.StartsWith("OnPurchaseFailed"));
		Assert.True(game.Shows("PanelLocked"));
		Assert.True(game.Shows("LevelPackPurchaseButton"));
		Assert.Contains("\"purchasedStagePacks\":[]", game.Save);
		// Both press and release on a level in the unbought pack still load nothing.
		game.Do("press Double Corner", "up Double Corner", "wait 2");
		Assert.Equal(GameState.MAIN_MENU, game.State);
	}

	[Fact]
	public void LoadingALevelShowsItsIntroductionAndTheNextLevelStartsWithItsOwnCounts()
	{
		var game = new Game(Game.SaveWith(",\"reflections-01\""));
		game.Do("press ContinueButton", "press Stage1", "press Corner");
		Assert.Equal(GameState.LEVEL, game.State);
		// While the introduction shows, StageText carries the stage name. The counts are read
		// after the 3 second wait.
		Assert.Equal("Reflections", game.Text("StageText"));
		game.Do("wait 3");
		Assert.Equal("0/1", game.Text("Diamonds"));
		Assert.Equal("1", game.Text("ButtonMirrorTypeA"));
		Assert.True(game.Shows("LaserCannon"));
		// Sounds holds several AudioSources. The first clip whose name contains Music must be
		// LevelMusic.
		Assert.Equal("LevelMusic", GameObject.Find("Sounds").GetComponents<AudioSource>().Select(s => s.clip?.name).First(n => n != null && n.Contains("Music")));
		game.Do(Game.SolveCorner);
		// After the clear, Continue loads the next level with its own inventory of one A and zero
		// B mirrors. The save records both the last played level and the completion.
		game.Do("press ButtonFireA", "wait 4", "press ContinueButton", "wait 3");
		Assert.Equal(GameState.LEVEL, game.State);
		Assert.Equal("0/1", game.Text("Diamonds"));
		Assert.Equal("1", game.Text("ButtonMirrorTypeA"));
		Assert.Equal("0", game.Text("ButtonMirrorTypeB"));
		Assert.Contains("\"lastPlayedLevelUid\":\"reflections-02\"", game.Save);
		Assert.Contains("\"completedLevels\":[\"tutorial-01\",\"reflections-01\"]", game.Save);
		// Leaving through pause and coming back shows Corner, the first item of Stage1, as
		// completed.
		game.Do("press ButtonPause", "press ExitLevelButton", "press YesButton", "wait 3", "press ContinueButton", "press Stage1");
		var corner = Engine.SceneObjects.First(o => o.name == "LevelSelectItem(Clone)" && o.activeInHierarchy);
		Assert.True(corner.transform.Find("PanelCompleted").gameObject.activeSelf);
	}

	[Fact]
	public void PlacingRotatingAndMovingAMirror()
	{
		var game = new Game(Game.SaveWith());
		// Touching an empty tile shows the spawn marker. The next inventory press places the piece
		// there, at the tile's position 4,0,0.
		game.Do("press ContinueButton", "press Stage1", "press Corner", "wait 3", "touch Tile_4_0");
		Assert.True(game.Shows("EntitySpawnMarker"));
		game.Do("press ButtonMirrorTypeA");
		var mirror = game.Find("MirrorA_1");
		Assert.Equal(new Vector3(4, 0, 0), mirror.transform.position);
		// With its one mirror used, the A button is no longer interactable.
		Assert.False(game.Find("ButtonMirrorTypeA").GetComponent<UnityEngine.UI.Button>().interactable);
		// Touching the placed mirror selects it, and rotate then acts on that selection.
		game.Do("touch MirrorA_1", "press ButtonRotateLeft");
		Assert.Equal(0, mirror.GetComponent<EntityInteractiveRotatable>().Angle());
		game.Do("drag MirrorA_1 Tile_2_0");
		Assert.Equal(new Vector3(2, 0, 0), mirror.transform.position);
		// Touching an empty tile clears the selection.
		game.Do("touch Tile_4_4");
		Assert.Null(EntityInteractiveController.instance.Selected);
	}

	[Fact]
	public void FiringCatchesTheDiamondAndClearsTheLevelThenTheStageEnds()
	{
		// Wormhole is reachable because reflections-01 is completed and reflections-02 is
		// unlocked.
		var game = new Game(Game.SaveWith(",\"reflections-01\",\"reflections-02\"", ",\"reflections-01\""));
		game.Do("press ContinueButton", "press Stage1", "press Wormhole", "wait 3");
		// This level places the camera at height 16.8, checked to three decimals.
		Assert.Equal(16.8f, Camera.main.transform.position.y, 3);
		game.Do("touch Tile_4_0", "press ButtonMirrorTypeA", "press ButtonRotateRight", "press ButtonRotateRight", "press ButtonFireA", "wait 1");
		Assert.Equal(GameState.LEVEL_CLEARED, game.State);
		Assert.True(game.Find("Diamond").GetComponent<Diamond>().meshGlow.activeSelf);
		// Continuing after this level returns to the main menu and saves stage-reflections as
		// completed, so Wormhole ends the stage.
		game.Do("wait 3", "press ContinueButton", "wait 3");
		Assert.Equal(GameState.MAIN_MENU, game.State);
		Assert.Contains("\"completedStages\":[\"stage-reflections\"]", game.Save);
	}

	[Fact]
	public void MovableWarpsArePlacedFromTheSpawnControlsAndCarryTheBeam()
	{
		var game = new Game(Game.SaveWith());
		// Each warp is placed like a mirror, first by touching a tile and then by pressing its
		// button. The in-warp count falls to 0 once it is used.
		game.Do("press ContinueButton", "press Stage1", "press Corner", "wait 3", "touch Tile_2_0", "press ButtonWarpInMovable", "wait 1", "touch Tile_2_4", "press ButtonWarpOutMovable", "wait 1");
		Assert.Equal("0", game.Text("ButtonWarpInMovable"));
		Assert.Equal(new Vector3(2, 0, 4), game.Find("WarpOutMovable").transform.position);
		// The level clears with no mirror placed, so the beam has to pass through the warps to
		// reach the diamond.
		game.Do("press ButtonFireA", "wait 2");
		Assert.Equal(GameState.LEVEL_CLEARED, game.State);
		Assert.False(game.Shows("MirrorA_1"));
	}

	[Fact]
	public void PauseResumeAndExitToTheMainMenu()
	{
		var game = new Game(Game.SaveWith());
		// Pausing sets PAUSED and turns on the blur component on the main camera.
		game.Do("press ContinueButton", "press Stage1", "press Corner", "wait 3", "press ButtonPause");
		Assert.Equal(GameState.PAUSED, game.State);
		Assert.True(Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled);
		game.Do("press ResumeButton");
		Assert.Equal(GameState.LEVEL, game.State);
		// The escape key opens the same pause menu as ButtonPause.
		game.Do("key escape", "press ExitLevelButton", "press YesButton", "wait 3");
		Assert.Equal(GameState.MAIN_MENU, game.State);
		// After leaving the level, the menu camera stands at 4,14,-8.
		Assert.True(Engine.SceneObjects.First(o => o.name == "MainCamera").transform.position == new Vector3(4, 14, -8));
	}

	[Fact]
	public void TheHintButtonAsksWatchesTheAdAndShowsTheHints()
	{
		var game = new Game(Game.SaveWith());
		// ButtonHint is pressed twice, and both presses open the same confirm dialog.
		game.Do("press ContinueButton", "press Stage1", "press Corner", "wait 3", "press ButtonHint", "press ButtonHint");
		Assert.Equal("Watch a video to reveal the hints?", game.Text("Title"));
		var onConfirm = typeof(ConfirmDialog).GetField("OnConfirm", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		// The private OnConfirm delegate is read through reflection. It must hold exactly one
		// handler, so the second press must not subscribe again, or Yes would run the hint twice.
		Assert.Single(((System.Delegate)onConfirm.GetValue(ConfirmDialog.instance)).GetInvocationList());
		// Answering Yes and waiting 1 second shows the hint pieces and hides the hint button.
		game.Do("press YesButton", "wait 1");
		Assert.True(HintManager.instance.HintShown);
		Assert.True(game.Shows("Hint_MirrorA_1(Clone)"));
		Assert.False(game.Shows("ButtonHint"));
	}

	[Fact]
	public void CameraViewIsSavedAndPanAndPinchMoveIt()
	{
		var game = new Game(Game.SaveWith());
		game.Do("press ContinueButton", "press Stage1", "press Corner", "wait 3", "press ButtonCameraView", "wait 1");
		// The camera view button turns the camera to look straight down, at 90 degrees on x, and
		// saves cameraView 2.
		Assert.Equal(90, Mathf.Round(Camera.main.transform.eulerAngles.x));
		Assert.Contains("\"cameraView\":2", game.Save);
		var x = Camera.main.transform.position.x;
		// The drag2 command moves by 100 on x while the pan button is held, and the camera x must
		// decrease.
		game.Do("down ButtonCameraPan", "drag2 100 0", "up ButtonCameraPan");
		Assert.True(Camera.main.transform.position.x < x);
		// Tile touches still select after panning.
		game.Do("touch Tile_2_0");
		Assert.True(game.Shows("EntitySpawnMarker"));
		// Pinching by +200 switches the camera to orthographic, and pinching by -200 switches it
		// back.
		game.Do("pinch 200");
		Assert.True(Camera.main.orthographic);
		game.Do("pinch -200");
		Assert.False(Camera.main.orthographic);
	}

	[Fact]
	public void TheFirstTutorialStepsThroughToTheClear()
	{
		// With no save, New starts the first tutorial, and its pointer guides each step in turn.
		var game = new Game();
		game.Do("press NewButton", "wait 3", "press ButtonMirrorTypeA", "wait 1");
		Assert.True(game.Shows("PointerRightSingleTap"));
		game.Do("touch Tile_2_2", "wait 1", "drag MirrorA_2 Tile_4_0", "wait 1", "press ButtonMirrorTypeA", "wait 1", "touch Tile_4_-4", "wait 1",
			"press ButtonRotateRight", "press ButtonRotateRight", "wait 1", "press ButtonFireA", "wait 3");
		Assert.Equal(GameState.LEVEL_CLEARED, game.State);
		Assert.True(game.Shows("Level"));
		// The completed list stays at a single tutorial-01, with no duplicate entry after the
		// clear.
		Assert.Contains("\"completedLevels\":[\"tutorial-01\"]", game.Save);
	}

	[Fact]
	public void TheOtherTutorialsRevealTheirHints()
	{
		var game = new Game(Game.SaveWith(",\"tutorial-02\",\"tutorial-03\",\"tutorial-04\",\"tutorial-05\""));
		// Later tutorials reveal their hints on load, with no ad dialog and no hint button.
		game.Do("press ContinueButton", "press Stage0", "press Stepping Stones", "wait 5");
		Assert.True(game.Shows("Hint_MirrorA_1(Clone)"));
		Assert.False(game.Shows("ButtonHint"));
		Assert.True(game.Shows("PointerRightSingleTap"));
		game.Do("touch Tile_4_0", "press ButtonMirrorTypeA", "wait 1");
		// Placing the guided mirror hides the pointer.
		Assert.False(game.Shows("PointerRightSingleTap"));
		game.Do("press ButtonPause", "press ExitLevelButton", "press YesButton", "wait 3", "press ContinueButton", "press Stage0", "press One Way", "wait 5");
		Assert.True(game.Shows("Hint_MirrorA_1(Clone)"));
	}

	[Fact]
	public void AMirrorIsPlacedOnAOneWayBlockAndATriggerRelaysItsEntryAndExit()
	{
		var game = new Game(Game.SaveWith(",\"tutorial-02\",\"tutorial-03\",\"tutorial-04\",\"tutorial-05\""));
		game.Do("press ContinueButton", "press Stage0", "press One Way", "wait 3", "touch Tile_4_0", "press ButtonMirrorTypeA");
		// The tile under the mirror keeps its BlockDirection tag. Its detail texture offset on y
		// is above zero.
		Assert.Equal("BlockDirection", game.Find("Tile_4_0").tag);
		Assert.True(game.Find("Tile_4_0").GetComponent<BlocksOneDirection>().material.GetTextureOffset("_DetailAlbedoMap").y > 0);
		Assert.Equal(new Vector3(4, 0, 0), game.Find("MirrorA_1").transform.position);
		// The test adds its own receiver to the trigger's receivers list. Moving the mirror away
		// and back must then reach it as Enter followed by Exit.
		var receiver = new GameObject("Receiver").AddComponent<TriggerReceiver>();
		game.Find("Trigger").GetComponent<Trigger>().receivers.Add(receiver.gameObject);
		game.Do("touch MirrorA_1", "drag MirrorA_1 Tile_4_2", "wait 1", "drag MirrorA_1 Tile_4_0", "wait 1");
		Assert.Equal(new[] { TriggerInfo.Type.Enter, TriggerInfo.Type.Exit }, receiver.received.Select(i => i.type));
		// The first event, Enter, carries a triggerCount of 1.
		Assert.Equal(1, receiver.received[0].triggerCount);
	}

	[Fact]
	public void AMalformedSaveIsReplacedByANewOne()
	{
		// A save that cannot be parsed is overwritten with a new one, and the game starts as on a
		// first run.
		var game = new Game("{not json");
		Assert.Contains("\"firstRun\"", game.Save);
		Assert.True(game.Shows("NewButton"));
	}

	[Fact]
	public void DecliningTheExitDialogLeavesTheNextDialogsYesAlone()
	{
		var game = new Game();
		// Declining the exit dialog must drop its Yes handler. Otherwise the later Yes in the
		// level exit dialog would also quit the game.
		game.Do("press ExitButton", "press NoButton", "press NewButton", "wait 3", "key escape", "press ExitLevelButton", "press YesButton", "wait 2");
		Assert.False(Engine.QuitRequested);
		Assert.Equal(GameState.MAIN_MENU, game.State);
	}

	[Fact]
	public void LeavingTheFirstTutorialPartWayDropsItsFloorHandler()
	{
		var game = new Game(Game.SaveWith());
		// Leaving the first tutorial part way must remove its pointer and its floor touch handler.
		// The next level must then never log "wrong tile!".
		game.Do("press ContinueButton", "press Stage0", "press First Light", "wait 3", "press ButtonMirrorTypeA", "wait 1", "key escape", "press ExitLevelButton", "press YesButton");
		Assert.False(game.Shows("PointerRightSingleTap"));
		game.Do("press ContinueButton", "press Stage1", "press Corner", "wait 3", "touch Tile_2_0");
		Assert.DoesNotContain("wrong tile!", game.Output);
	}

	[Fact]
	public void APieceChosenForATakenTileStaysInTheInventory()
	{
		var game = new Game(Game.SaveWith());
		// The point 50,50 is touched to move away from the mirror. Tile 4,0 is then touched while
		// it is taken, and mirror B is pressed.
		game.Do("press ContinueButton", "press Stage1", "press Corner", "wait 3", "touch Tile_4_0", "press ButtonMirrorTypeA", "press ButtonRotateLeft", "wait 1",
			"touch 50 50", "touch Tile_4_0", "press ButtonMirrorTypeB");
		// B's count stays at 1, because nothing was placed on the taken tile.
		Assert.Equal("1", game.Text("ButtonMirrorTypeB"));
		// A later touch on a free tile then places the B mirror there.
		game.Do("touch Tile_2_0");
		Assert.Equal(new Vector3(2, 0, 0), game.Find("MirrorB_1").transform.position);
	}

	[Fact]
	public void ABeamThatMissesTheDiamondDoesNotClearUntilTheMirrorTurns()
	{
		var game = new Game(Game.SaveWith(",\"reflections-01\""));
		// With no rotation the beam misses the diamond, so after 0.5 seconds the level is still
		// running.
		game.Do("press ContinueButton", "press Stage1", "press Corner", "wait 3", "touch Tile_4_0", "press ButtonMirrorTypeA", "press ButtonFireA", "wait 0.5");
		Assert.Equal(GameState.LEVEL, game.State);
		Assert.Equal("0/1", game.Text("Diamonds"));
		// Turning the mirror while the laser fires is enough to clear the level, with no need to
		// fire again.
		game.Do("press ButtonRotateRight", "press ButtonRotateRight", "wait 2");
		Assert.Equal(GameState.LEVEL_CLEARED, game.State);
	}

	[Fact]
	public void StoppingTheLaserDuringTheClearDelayCancelsTheClear()
	{
		var game = new Game(Game.SaveWith(",\"reflections-01\""));
		game.Do("press ContinueButton", "press Stage1", "press Corner", "wait 3");
		game.Do(Game.SolveCorner);
		game.Do("press ButtonFireA", "wait 0.1");
		// A hit on the diamond slows time to 0.2 for the clear delay.
		Assert.Equal(0.2f, Time.timeScale);
		// Firing again during that delay stops the laser and cancels the clear. Time scale goes
		// back to 1 and the diamond stays uncounted.
		game.Do("press ButtonFireA", "wait 2");
		Assert.Equal(GameState.LEVEL, game.State);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("0/1", game.Text("Diamonds"));
	}
}

/// <summary>
/// Every TriggerInfo passed to RecievedTrigger is kept in arrival order, so the test can check the
/// sequence of events.
/// </summary>
public class TriggerReceiver : MonoBehaviour
{
	public readonly System.Collections.Generic.List<TriggerInfo> received = new System.Collections.Generic.List<TriggerInfo>();
	void RecievedTrigger(TriggerInfo info) { received.Add(info); }
}
