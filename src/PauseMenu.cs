/*
 * The pause menu, loaded by GameManager the first time the game pauses. It shows while paused.
 * Resume returns to the level; exit asks through the confirm dialog and then leaves the level.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SmartLocalization;

public class PauseMenu : BaseClass, IPointerUpHandler
{
	public GameObject canvas;

	public override void OnLevelPaused()
	{
		canvas.SetActive(true);
	}

	public override void OnLevelUnpaused()
	{
		canvas.SetActive(false);
	}

	public override void OnMainMenu()
	{
		canvas.SetActive(false);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		switch (eventData.selectedObject.name)
		{
			case "ResumeButton":
				GameManager.Instance.GameState = GameState.LEVEL;
				break;
			case "ExitLevelButton":
				ConfirmDialog.instance.OnConfirm += HandleOnDialogExitConfirm;
				ConfirmDialog.instance.OnDecline += HandleOnDialogExitDecline;
				ConfirmDialog.instance.Show(LanguageManager.Instance.GetTextValue("DialogQuestion.ExitLevel"));
				break;
		}
	}

	private void HandleOnDialogExitDecline()
	{
		ConfirmDialog.instance.OnConfirm -= HandleOnDialogExitConfirm;
		ConfirmDialog.instance.OnDecline -= HandleOnDialogExitDecline;
	}

	private void HandleOnDialogExitConfirm()
	{
		HandleOnDialogExitDecline();
		canvas.SetActive(false);
		LevelController.instance.ExitLevel();
	}
}
