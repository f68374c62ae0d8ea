/*
 * Shows a yes/no question with two animated black bars and raises OnConfirm or OnDecline when the
 * player releases on YesButton or NoButton. Show sets the text, collapses both bars to zero height
 * and eases them back to full height over 0.5s with estimated time, so the tween is timed
 * independently of Time.timeScale, then enables the canvas. Any release on the dialog hides the
 * canvas after raising the matching event. The events are never cleared here, so subscribers must
 * detach themselves. The canvas is also hidden when the game state becomes LEVEL_CLEARED.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SmartLocalization;


public delegate void OnConfirmHandler();

public class ConfirmDialog : BaseClass, IPointerDownHandler, IPointerUpHandler {



    public event OnConfirmHandler OnConfirm;
    public event OnConfirmHandler OnDecline;

    public Text TitleTextfield;
    public GameObject canvas;
    public GameObject blackbar1;
    public GameObject blackbar2;



    //Singleton 
    private static ConfirmDialog _instance;
    /// <summary>
    /// True only once the instance getter has stored a reference, since nothing else here assigns
    /// _instance.
    /// </summary>
    public static bool isActive
    {
        get
        {
            return _instance != null;
        }
    }
    /// <summary>
    /// Lazily finds a ConfirmDialog already in the scene; when none exists it creates an empty
    /// "_confirmdialog" object and adds one.
    /// </summary>
    public static ConfirmDialog instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(ConfirmDialog)) as ConfirmDialog;

                if (_instance == null)
                {
                    GameObject container = new GameObject("_confirmdialog");
                    _instance = container.AddComponent<ConfirmDialog>();
                }
            }
            return _instance;
        }
    }


	// Use this for initialization
	void Awake () {
        canvas.gameObject.SetActive(false);

        GameManager.Instance.OnStateChange += HandleOnStateChange;
        // Applies the current state at once, because the subscription only reports later changes.
        HandleOnStateChange();
	}


    public void HandleOnStateChange() {
        switch (GameManager.Instance.GameState) {
            case GameState.LEVEL_CLEARED:
                canvas.gameObject.SetActive(false);
                break;
            default :
                break;
        }
    }

    public void Show(string question) {
        TitleTextfield.text = question;

        blackbar1.transform.localScale = new Vector3(1, 0, 1);
        blackbar2.transform.localScale = new Vector3(1, 0, 1);

        LeanTween.scaleY(blackbar1.gameObject, 1, 0.5f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutQuart);
        LeanTween.scaleY(blackbar2.gameObject, 1, 0.5f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutQuart);

        canvas.gameObject.SetActive(true);
    }


    #region IPointerDownHandler Members
    public void OnPointerDown(PointerEventData eventData)
    {

    }
    #endregion

    #region IPointerUpHandler Members
    public void OnPointerUp(PointerEventData eventData)
    {
        // YesButton and NoButton each raise their event only when it has subscribers; any other
        // released object raises nothing.
        switch (eventData.selectedObject.name) {
            case "YesButton":
                if (OnConfirm != null)
                    OnConfirm();
                break;
            case "NoButton":
                if (OnDecline != null)
                    OnDecline();
                break;
        }

        // Runs for every release, so the dialog closes even on a release that matched neither
        // button.
        canvas.gameObject.SetActive(false);
    }
    #endregion
}
