/*
 * Runs the first tutorial level as a numbered step machine. Update polls the pass check for the
 * current step; when it passes, a chime plays and the next step method sets which tiles, buttons
 * and controls are usable and where the pointer aims. Floor touches arrive through
 * FloorController's event, subscribed on level load and unsubscribed on clear or exit before this
 * component destroys itself. The player picks a mirror, places it on a marked tile, drags it to a
 * target tile, places a second mirror, rotates it and fires the laser.
 */
using UnityEngine;

public class LSIntroduceControls : BaseClass
{
	public FloorTile firstTileToTouch;
	public FloorTile secondTileToTouch;
	public FloorTile firstTileToMoveTo;
	public StageController stageController;
	
	private GameObject buttonCameraPan;
	private GameObject buttonHint;
	
	private GameObject buttonPause;
	
	/// <summary>
	/// Stays 0 until Step1 runs two seconds after load. Update does nothing in step 0 or 9. Pass
	/// checks advance it themselves, and Step methods set it again.
	/// </summary>
	private int step = 0;
	
	/// <summary>
	/// Set on every floor touch, right or wrong; PassStep2 and PassStep5 compare it with the
	/// expected tile.
	/// </summary>
	public FloorTile markedTile;
	
	private EntityInteractive firstMirror;
	private EntityInteractive secondMirror;
	
	/// <summary>
	/// Baseline taken in Step8, so laser activations before that step don't count toward PassStep8.
	/// </summary>
	private int laserTurnedOnAmount;
	
	public override void OnLevelLoaded()
	{
		Sounds.Instance.StopBGM();
		
		// hide
		GameControlsGUI.instance.ButtonFireA.GetComponent<UnityEngine.UI.Image>().enabled = false;
		
		Invoke("Step1", 2f);
		
		FloorController.instance.OnUserTouchedFloor += HandleOnUserTouchedFloor;
	}
	
	public override void OnLevelCleared()
	{
		FloorController.instance.OnUserTouchedFloor -= HandleOnUserTouchedFloor;
		
		gameObject.SetActive(false);
		Destroy(this);
	}

	/// <summary>
	/// Exiting restores the rotate button images that Step6 hides; clearing the level leaves them
	/// as they are.
	/// </summary>
	public override void OnLevelExited()
	{
		GameControlsGUI.instance.ButtonRotateLeft.GetComponent<UnityEngine.UI.Image>().enabled = true;
	    GameControlsGUI.instance.ButtonRotateRight.GetComponent<UnityEngine.UI.Image>().enabled = true;
		
		FloorController.instance.OnUserTouchedFloor -= HandleOnUserTouchedFloor;
		
		gameObject.SetActive(false);
		Destroy(this);
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
		// Each lookup repeats every frame while its field is null, so a button that appears later
		// still gets hidden.
		if(buttonCameraPan == null) 
		{ 
			buttonCameraPan = GameObject.Find("ButtonCameraPan");
			if(buttonCameraPan)
			{
				buttonCameraPan.gameObject.SetActive(false);
			}
		}
		
		if(buttonHint == null) 
		{ 
			buttonHint = GameObject.Find("ButtonHint");
			
			if(buttonHint)
			{
				buttonHint.gameObject.SetActive(false);
			}
		}
		
		if(stageController == null)
		{
			stageController = GameObject.Find("StageController").GetComponent<StageController>();
		}
		switch(step)
		{
			default:	
			break;
			
			case 1:
				if(PassStep1())
				{
                    TutorialPointers.instance.pointerRightSingleTap.Hide();
                    PassedStep();
					// PassStep1 has already moved step to 2, so this branch can't fire again
					// during the half-second wait before Step2.
					Invoke("Step2", 0.5f);
				}
			break;
			
			
			case 2:
				
				if(PassStep2())
				{
					PassedStep();
                    TutorialPointers.instance.pointerRightSingleTap.Hide();
					Invoke("Step3", 0.5f);	
				}
			break;
			
			case 3:
				// Step3 turns floor input off; it comes back on once the first mirror is being
				// dragged.
				if(firstMirror.GetComponent<EntityInteractiveMovable>().isDraging)
				{
					FloorController.instance.interactive = true;
				}
				
				if(PassStep3())
				{
					PassedStep();
                    TutorialPointers.instance.pointerRightMoveLeft.Hide();
					Invoke("Step4", 0.2f);	
				}
			break;
			
			case 4:
				
				if(PassStep4())
				{
					PassedStep();
					Step5();
				}
			break;
			
			// Touch tile to display mirror in right orientation
			case 5:
				if(PassStep5())
				{
					PassedStep();
					Step6();
					Debug.Log("step is 6");
				}
			break;	
			
			// Show mirror rotation controls
			case 6:
				if(PassStep6())
				{
                    TutorialPointers.instance.pointerRightSingleTap.Hide();
					Step7();
				}			
			break;
			
			// Rotate mirror
			case 7:
				if(PassStep7())
				{
					PassedStep();
					Step8();
				}				
			break;
			
			case 8:
				
				// If the second mirror leaves a passing angle, Step7 drops back to step 7, so a
				// later rotation is needed before firing can pass.
				if(!(PassStep7()))
				{
					Step7();
				}
				
				// Turn on the laser cannon
				if(PassStep8())
				{
					PassedStep();
					Step9();
				}
			break;
		}
	}
	
	/// <summary>
	/// In steps 2 and 5, touching any tile other than the expected one logs and vibrates. The tile
	/// is stored either way.
	/// </summary>
	void HandleOnUserTouchedFloor(FloorTile tile)
	{
		switch(step)
		{
			// Touch first mirror tile to preview a mirror in the right orientation
			case 2:
				if(tile != firstTileToTouch) 
				{ 
					Debug.Log("wrong tile!");
					Vibration.Vibrate(100);
				}
			break;	
			
			// Touch second mirror tile to preview a mirror in the right orientation
			case 5:
				if(tile != secondTileToTouch) 
				{ 
					Debug.Log("wrong tile!");
					Vibration.Vibrate(100);
				}
			break;	
		}
		
		markedTile = tile;
	}
	
	void PassedStep()
	{
		Sounds.Instance.Play(Sounds.Instance.SFXTutorialChimeCorrect);
	}
	
	bool PassStep1()
	{
		if(GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem == SelectedSpawnItem.MIRROR_A)
		{
			step = 2; 
			return true;
		}
		
		return false;
	}
	
	bool PassStep2()
	{
		if(markedTile == firstTileToTouch) 
		{
			if(firstMirror == null)
			{
				firstMirror = EntityInteractiveController.instance.Selected.GetComponent<EntityInteractive>();
			}
			
			step = 3; 
			return true;
		}
		
		return false;
	}
	
	bool PassStep3()
	{
		if
		(
			EntityInteractiveController.instance.Selected == null
			&&
			firstMirror == null
		)
		{
			return false;
		}

		
		// Requires an exact position match and a finished drag, so a mirror only passing over the
		// target tile mid-drag doesn't count.
		if(firstMirror.transform.position == firstTileToMoveTo.transform.position && !firstMirror.GetComponent<EntityInteractiveMovable>().isDraging)
		{
			step = 4; 
			return true;
		}
		
		return false;
	}
	
	bool PassStep4()
	{
		if(GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem == SelectedSpawnItem.MIRROR_A)
		{
			step = 5; 
			return true;
		}
		
		return false;
	}
	
	bool PassStep5()
	{
		if(markedTile == secondTileToTouch) 
		{
			secondMirror = EntityInteractiveController.instance.Selected.GetComponent<EntityInteractive>();
			
			step = 6; 
			return true;
		}
		
		return false;
	}

	bool PassStep6()
	{
		// Passes unless both the selection and secondMirror are null. It leaves step unchanged, so
		// Step7 sets it.
		if
		(
			EntityInteractiveController.instance.Selected == null
			&&
			secondMirror == null
		)
		{
			return false;
		}
	
		return true;
	}
	
	bool PassStep7()
	{
		if(secondMirror.GetComponent<EntityInteractiveRotatable>().Angle() == 135 ||
		   secondMirror.GetComponent<EntityInteractiveRotatable>().Angle() == 315) 
		{ 
			step = 8;
			return true;
		}
		
		return false;
	}
	
	bool PassStep8()
	{
		// The count must rise above the Step8 baseline; for example, a baseline of 2 passes at 3.
		if(LaserCannonManager.instance.UserLaserTurnedOnCount() > laserTurnedOnAmount)
		{
			step = 9;
			return true;
		}
		
		return false;
	}
	
	
	void Step1()
	{
		GameControlsGUI.instance.guiSpawnControls.Enable();
		stageController.interactive = false;
		GameControlsGUI.instance.HideBasicControls();

		TutorialPointers.instance.pointerRightSingleTap.Show();
		TutorialPointers.instance.pointerRightSingleTap.TargetTransformUI = GameObject.Find("ButtonMirrorTypeA").transform;
        
		step = 1;
	}
	
	void Step2()
	{
		stageController.interactive = true;
		
		TutorialPointers.instance.gameObject.SetActive(true);
        TutorialPointers.instance.pointerRightSingleTap.Show();
        TutorialPointers.instance.pointerRightSingleTap.TargetTransformWorld = firstTileToTouch.transform;
			
		GameControlsGUI.instance.guiSpawnControls.Disable();
		
		step = 2;
	}
	
	void Step3()
	{
		GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem = SelectedSpawnItem.NULL;
		GameControlsGUI.instance.guiSpawnControls.Disable();
		
		firstTileToMoveTo.interactive = true;
		
		FloorController.instance.interactive = false;
		stageController.interactive = true;
		
		HintManager.instance.ShowHints();
		
        TutorialPointers.instance.pointerRightSingleTap.Hide();
        TutorialPointers.instance.pointerRightMoveLeft.Show();
        TutorialPointers.instance.pointerRightMoveLeft.TargetTransformWorld = firstTileToMoveTo.transform;
			
		step = 3;
	}
	
	void Step4()
	{
		GameControlsGUI.instance.guiSpawnControls.Enable();
		
		FloorController.instance.interactive = false;
		stageController.interactive = false;
	
		TutorialPointers.instance.pointerRightSingleTap.Show();
		TutorialPointers.instance.pointerRightSingleTap.TargetTransformUI = GameObject.Find("ButtonMirrorTypeA").transform;

		step = 4;
	}
	
	void Step5()
	{	
		FloorController.instance.interactive = true;
		stageController.interactive = true;
		
		firstTileToTouch.interactive = false;
		firstTileToMoveTo.interactive = false;
		secondTileToTouch.interactive = true;
		
		// The first mirror is frozen by disabling its move and rotate components and hiding its
		// selection marker.
		firstMirror.GetComponent<EntityInteractiveMovable>().enabled = false;
		firstMirror.GetComponent<EntityInteractiveRotatable>().enabled = false;
		firstMirror.markerUserSelected.gameObject.SetActive(false);
		
	    TutorialPointers.instance.pointerRightSingleTap.Show();
		TutorialPointers.instance.pointerRightSingleTap.TargetTransformWorld = secondTileToTouch.transform;

		step = 5;
	}
	
	void Step6()
	{		
		stageController.interactive = false;
		
	    TutorialPointers.instance.pointerRightSingleTap.Show();
		
		// Only the fire image is shown here; the rotate images stay hidden until Step7 re-enables
		// them.
		GameControlsGUI.instance.ButtonRotateLeft.GetComponent<UnityEngine.UI.Image>().enabled = false;
	    GameControlsGUI.instance.ButtonRotateRight.GetComponent<UnityEngine.UI.Image>().enabled = false;
		GameControlsGUI.instance.ButtonFireA.GetComponent<UnityEngine.UI.Image>().enabled = true;
		
		GameControlsGUI.instance.ShowControlsFire();
		GameControlsGUI.instance.ShowBasicControls();
		
		step = 6;
	}
	
	void Step7()
	{		
	    TutorialPointers.instance.pointerRightSingleTap.Show();
		
		GameControlsGUI.instance.ButtonRotateLeft.GetComponent<UnityEngine.UI.Image>().enabled = true;
	    GameControlsGUI.instance.ButtonRotateRight.GetComponent<UnityEngine.UI.Image>().enabled = true;
		
		GameControlsGUI.instance.ShowControlsRotation();
		TutorialPointers.instance.pointerRightSingleTap.TargetTransformUI = GameControlsGUI.instance.ButtonRotateRight.transform;

		step = 7;
	}
	
	void Step8()
	{		
		laserTurnedOnAmount = LaserCannonManager.instance.UserLaserTurnedOnCount();
		
        TutorialPointers.instance.pointerRightSingleTap.Show();
		TutorialPointers.instance.pointerRightSingleTap.TargetTransformUI = GameObject.Find("ButtonFireA").transform;
		
		step = 8;
	}
	
	void Step9()
	{		
		stageController.interactive = true;
        TutorialPointers.instance.pointerRightSingleTap.Hide();
		step = 9;
	}
}
