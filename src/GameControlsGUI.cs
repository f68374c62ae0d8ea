/*
 * Runs the in-level HUD canvas and its buttons. The level lifecycle overrides show, fade or hide
 * the canvas and reset the spawn controls. Pointer presses are routed by the pressed object's name
 * to the stage controller, the laser cannon manager, the spawn controls, the game state or the
 * hint flow. The hint flow subscribes to the confirm dialog and shows a rewarded ad when the
 * player confirms. Hints appear and the handlers are removed only when the ad finishes. Other
 * gameplay objects call the small Show and Hide helpers to toggle individual button groups.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Game controls GUI.
/// </summary>
/// 
public class GameControlsGUI : BaseClass, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

	private static GameControlsGUI _instance;
	public Canvas canvas;
	
	public Button ButtonRotateLeft;
	public Button ButtonRotateRight;
	
	public Button ButtonMirrorTypeA;
	public Button ButtonMirrorTypeB;
	
	public Button ButtonFireA;
	public Button ButtonFireB;
	
	public Button ButtonPause;
	public Button ButtonHint;
	
	public ButtonCameraPan buttonCameraPan;
	
	public StageController stageController;
	
	public GameObject basicControls;
	
	public GUISpawnControls guiSpawnControls;
	
	/// <summary>
	/// _instance is assigned only inside the instance getter, so this reports false until that
	/// getter has run at least once.
	/// </summary>
	public static bool isActive{
		get {
			return _instance != null;
		}
	}
	
	/// <summary>
	/// The getter finds an existing component in the scene first, and it creates a bare GameObject
	/// with a new component only when none is found.
	/// </summary>
	public static GameControlsGUI instance{
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(GameControlsGUI)) as GameControlsGUI;
				
				if (_instance == null) {
					GameObject go = new GameObject("_gamecontrolsgui"); 
					_instance = go.AddComponent<GameControlsGUI>();
				}
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// The canvas and the hint button start hidden, so nothing appears until OnLevelLoaded fades
	/// the HUD in.
	/// </summary>
	void OnEnable(){
		Hide();
		ButtonHint.gameObject.SetActive(false);
	}
	
	void Start () {
	}
	
	public override void OnLevelLoaded() {
		HideControlsRotation();
		
		ShowControlsFire();		
		
		// The two-second delay holds the fade back, so the controls become fully visible 2.4 s
		// after the level loads.
		Show(2.0f);
		ButtonRotateLeft.GetComponent<Image>().enabled = true;
		ButtonRotateRight.GetComponent<Image>().enabled = true;
		ButtonFireA.GetComponent<Image>().enabled = true;
		ShowButtonHint();
	}
	
	public override void OnLevelCleared() {
		guiSpawnControls.Hide(true);
		guiSpawnControls.Reset();
		Hide();
		ButtonHint.gameObject.SetActive(false);
	}
	public override void OnLevelUnpaused() {
		Show(0);
	}
	public override void OnLevelPaused() {
		Hide();
	}
	
	public override void OnLevelExited() {
		guiSpawnControls.Reset();
		ButtonHint.gameObject.SetActive(false);
	}
	
	public void Hide(){
		canvas.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// This needs a CanvasGroup on the canvas. Alpha is zeroed first and then tweened to 1 over 0.4
	/// s after the delay, so Show(0), used on unpause, takes 0.4 s.
	/// </summary>
	public void Show(float delay){
		canvas.gameObject.SetActive(true);
		
		canvas.GetComponent<CanvasGroup>().alpha = 0.0f;
		
		LeanTween.value(gameObject, 0f, 1f, 0.4f).setDelay(delay).setOnUpdate((float alpha) => {canvas.GetComponent<CanvasGroup>().alpha = alpha; });
	}
	
	public void HideBasicControls(){
		basicControls.gameObject.SetActive(false);
	}
	public void ShowBasicControls(){
		basicControls.gameObject.SetActive(true);
	}
	
	public void OnPointerDown(PointerEventData eventData) {
		// The switch matches on the GameObject's name, so the scene objects must carry exactly
		// these names. A press on any other name does nothing.
		switch(eventData.selectedObject.name){
			case "ButtonCameraPan" :
				
				stageController.CameraPanEnable();
				break;
			case "ButtonCameraView" :
				stageController.cameraController.Toggle();
				break;
			case "ButtonHint":
				Sounds.Instance.Play(Sounds.Instance.SFXButtonGUI, false);
				
				// These handlers are added on every hint press, after any left from an earlier press
				// are taken off. They are removed on decline or after a finished ad.
				ConfirmDialog.instance.OnDecline -= HandleOnDialogHintDecline;
				ConfirmDialog.instance.OnConfirm -= HandleOnDialogHintConfirm;
				ConfirmDialog.instance.OnDecline += HandleOnDialogHintDecline;
				ConfirmDialog.instance.OnConfirm += HandleOnDialogHintConfirm;
				ConfirmDialog.instance.Show(SmartLocalization.LanguageManager.Instance.GetTextValue("DialogQuestion.Hint"));
				
				break;
			case "ButtonMirrorTypeA":
				guiSpawnControls.selectedSpawnItem = SelectedSpawnItem.MIRROR_A;
				Sounds.Instance.Play(Sounds.Instance.SFXButtonGUI, false);
				break;
			case "ButtonMirrorTypeB":
				guiSpawnControls.selectedSpawnItem = SelectedSpawnItem.MIRROR_B;
				Sounds.Instance.Play(Sounds.Instance.SFXButtonGUI, false);
				break;
			case "ButtonWarpInMovable":
				// A piece is spawned only while the floor's spawn marker is visible. Otherwise the
				// spawn controls play their disabled animation.
				if(stageController.floorController.spawnMarker.IsShowing){
					stageController.SpawnWarpInMovable();
					OnGUISpawnButtonDown();
					LaserCannonManager.instance.StopAllUserLaserCannons();
					ControlsSpawnDisable();
				}
				else{
					guiSpawnControls.AnimateDisabled();
				}
				break;
			case "ButtonWarpOutMovable":
				if(stageController.floorController.spawnMarker.IsShowing){
					stageController.SpawnWarpOutMovable();
					OnGUISpawnButtonDown();
					ControlsSpawnDisable();
				}
				else{
					guiSpawnControls.AnimateDisabled();
				}
				break;
			case "ButtonRotateLeft" :

				stageController.EntityInteractiveRotateLeft();
				break;
			case "ButtonRotateRight" :

				stageController.EntityInteractiveRotateRight();
				break;
			case "ButtonPause":
				GameManager.Instance.GameState = GameState.PAUSED;
				break;
			case "ButtonFireA" :
				LaserCannonManager.instance.ToggleAllUserLaserCannons();
				break;
		}
	}
	
	private void HandleOnDialogHintDecline(){
		ConfirmDialog.instance.OnDecline -= HandleOnDialogHintDecline;
		ConfirmDialog.instance.OnConfirm -= HandleOnDialogHintConfirm;
	}
	
	private void HandleOnDialogHintConfirm(){
		// If no rewarded video is ready, confirming shows nothing and the dialog handlers stay
		// subscribed.
		if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
		{
			var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
			UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
		}
	}
	
	private void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
	{
		switch (result)
		{
		// Only a finished ad hides the hint button and shows hints. A skipped or failed ad only
		// logs.
		case UnityEngine.Advertisements.ShowResult.Finished:
			ButtonHint.gameObject.SetActive(false);
			
			ConfirmDialog.instance.OnDecline -= HandleOnDialogHintDecline;
			ConfirmDialog.instance.OnConfirm -= HandleOnDialogHintConfirm;
			HintManager.instance.ShowHints();
			break;
		case UnityEngine.Advertisements.ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case UnityEngine.Advertisements.ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
	
	private void OnGUISpawnButtonDown(){
		LaserCannonManager.instance.StopAllUserLaserCannons();
		// The spawn controls are hidden once the inventory total reaches zero, but only after
		// hints have been shown.
		if(InventoryManager.instance.AmountTotal() == 0 && HintManager.instance.HintShown){
			instance.HideControlsSpawn();
		}
	}
	
	public void OnPointerUp(PointerEventData eventData) {
		switch(eventData.selectedObject.name){
			
		}
    }
	
	public void OnPointerExit(PointerEventData eventData) {
		// Exit reads lastPress rather than selectedObject, so dragging off the pan button turns
		// camera panning off.
		switch(eventData.lastPress.name){
			case "ButtonCameraPan" :
				stageController.CameraPanDisable();
				break;
		}
		
    }

	public void LaserFired(){
	}
	public void LaserStoped(){
	}
	
	public void MirrorSelected(){
		ShowControlsRotation();
	}
	public void AllMirrorsDeselected(){
		HideControlsRotation();
	}
	
	public void HideControlsRotation(){
		ButtonRotateLeft.gameObject.SetActive(false);
		ButtonRotateRight.gameObject.SetActive(false);
	}
	
	public void ShowControlsRotation(){
		ButtonRotateLeft.gameObject.SetActive(true);
		ButtonRotateRight.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// This hides both fire buttons, whereas ShowControlsFire restores only ButtonFireA.
	/// </summary>
	public void HideControlsFire(){
		Debug.Log("HideControlsFire");
		ButtonFireA.gameObject.SetActive(false);
		ButtonFireB.gameObject.SetActive(false);
	}
	
	public void ShowControlsFire(){
		ButtonFireA.gameObject.SetActive(true);
	}
	
	public void ShowControlsSpawn(){
		guiSpawnControls.Show(true);
	}
	
	public void HideControlsSpawn(){
		
		guiSpawnControls.Hide(true);
	}
	
	public void ControlsSpawnEnable(){
		guiSpawnControls.Enable();
	}
	
	public void ControlsSpawnDisable(){
	}
	
	public void ShowControlsPause(){
		ButtonPause.gameObject.SetActive(true);
	}
	
	public void HideControlsPause(){
		ButtonPause.gameObject.SetActive(false);
	}
	
	public void ShowButtonHint(){
		ButtonHint.gameObject.SetActive(true);
	}
	
	public void HideButtonHint(){
		ButtonHint.gameObject.SetActive(false);
	}
	
}
