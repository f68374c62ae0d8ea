/*
 * Main menu that shows New when no level has been played yet and Continue otherwise, and asks
 * before quitting. A pointer down on ExitButton opens the confirm dialog and hooks both handlers.
 * Confirming quits the application. Declining removes both handlers, so the next press does not
 * stack another pair.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SmartLocalization;

public class MainMenuPanel : MMPanel, IPointerDownHandler, IPointerUpHandler {

    public GameObject newButton;
    public GameObject continueButton;
    public ConfirmDialog confirmDialog;

    public void Awake() {
        // Subscribed in Awake and removed in OnDestroy; the handler itself does nothing.
        GameManager.Instance.OnStateChange += HandleOnStateChange;
    }

    public void OnDestroy() {
        GameManager.Instance.OnStateChange -= HandleOnStateChange;
    }

	// Use this for initialization
    void Start () {
        // Checked once in Start; a null and an empty uid both count as never played.
        if (string.IsNullOrEmpty(GameController.Instance.SaveData.lastPlayedLevelUid))
        {
            newButton.SetActive(true);
            continueButton.SetActive(false);
        }
        else {
            newButton.SetActive(false);
            continueButton.SetActive(true);
        }
    }

    public void HandleOnStateChange() {
    }

    #region IPointerDownHandler Members
    public void OnPointerDown(PointerEventData eventData)
    {

        switch (eventData.selectedObject.name) {
            // Reacts on pointer down rather than up, unlike the other panels.
            case "ExitButton":
                {
                    // show are you sure prompt
                    confirmDialog.Show(LanguageManager.Instance.GetTextValue("DialogQuestion.Exit"));

                    //hook into buttons
                    confirmDialog.OnConfirm += HandleOnDialogExitConfirm;
                    confirmDialog.OnDecline += HandleOnDialogExitDecline;
                }
                break;
        }
    }
    #endregion

    #region IPointerUpHandler Members
    public void OnPointerUp(PointerEventData eventData)
    {        
    }
    #endregion

    /// <summary>
    /// Does not unhook the handlers; quitting ends the session.
    /// </summary>
    private void HandleOnDialogExitConfirm() {
        Application.Quit();
    }

    private void HandleOnDialogExitDecline() {
        confirmDialog.OnDecline -= HandleOnDialogExitDecline;
        confirmDialog.OnConfirm -= HandleOnDialogExitConfirm;
    }
}
