/*
 * Plays the level-cleared sequence. On LEVEL_CLEARED it waits 0.2s, picks a headline and a rating
 * from the player's laser count and hint use, resets every animated piece, then runs a staggered
 * tween timeline that ends with a continue prompt. In LEVEL and every other state the object is
 * deactivated. Prepare's last tween is a 0.01s scale whose completion calls ShowText, which
 * activates the object and times every animation from that moment. Releasing on ContinueButton
 * hands control to GameController.LevelClearedContinue and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelCleared : BaseClass, IPointerDownHandler, IPointerUpHandler {
    public Text levelClearedTextfield;
    public Text resultTextField;
    public GameObject textBG;
    public GameObject barUp1;
    public GameObject barUp2;
    public GameObject barDown1;
    public GameObject barDown2;
    public LevelClearedContinueText continueText;

    // Use this for initialization
    void Awake () {
        GameManager.Instance.OnStateChange += HandleOnStateChange;
        // Applies the current state at once, because the subscription only reports later changes.
        HandleOnStateChange();
	}

    public void HandleOnStateChange()
    {
        switch (GameManager.Instance.GameState) {
            case GameState.LEVEL_CLEARED:
                // Invoke calls Prepare by its name string, so renaming that method silently stops
                // the sequence.
                Invoke("Prepare", 0.2f);
                break;

            case GameState.LEVEL:
                gameObject.SetActive(false);
                break;

            default:
                gameObject.SetActive(false);
                break;
        }
    }

    void Prepare()
    {
        // Set the text
        string uid = GameController.Instance.SaveData.lastPlayedLevelUid;
        // Stage 0, level 0 gets its own tutorial headline; every other level uses the general one.
        if (LevelData.LevelInfo(uid).levelNumber == 0 && LevelData.LevelInfo(uid).stageNumber == 0)
        {
            levelClearedTextfield.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Game.LevelCleared.Tutorial1");
        }
        else {
            levelClearedTextfield.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Game.LevelCleared");
        }

        // The rating checks run in order and each later match overwrites the text: 1 laser gives
        // Perfect, 2 to 10 Great, 11 to 20 Good, and over 20 or any hint shown gives Ok. For
        // example, 15 passes the Great and Good checks and ends as Good. A count of 0 with no hint
        // sets nothing and leaves the previous text.
        if (LaserCannonManager.instance.UserLaserTurnedOnCount() == 1)
        {
            resultTextField.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Game.LevelCleared.Result.Perfect");
        }

        if (LaserCannonManager.instance.UserLaserTurnedOnCount() > 1)
        {
            resultTextField.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Game.LevelCleared.Result.Great");
        }

        if (LaserCannonManager.instance.UserLaserTurnedOnCount() > 10)
        {
            resultTextField.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Game.LevelCleared.Result.Good");
        }

        if (LaserCannonManager.instance.UserLaserTurnedOnCount() > 20 || HintManager.instance.HintShown)
        {
            resultTextField.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Game.LevelCleared.Result.Ok");
        }

        // Returns every piece to its start state: rating visible at normal size, headline hidden,
        // background and bars flattened, upper bars at -511 and lower bars at 569.21 so they can
        // slide to the centre.
        resultTextField.gameObject.GetComponent<CanvasGroup>().alpha = 1;
        LeanTween.scale(resultTextField.GetComponent<RectTransform>(), new Vector3(1, 1, 1), 0.01f);
        levelClearedTextfield.gameObject.GetComponent<CanvasGroup>().alpha = 0;
        textBG.transform.localScale = new Vector3(1, 0, 1);
        barUp1.transform.localScale = new Vector3(1, 0, 1);
        barUp2.transform.localScale = new Vector3(1, 0, 1);
        barDown1.transform.localScale = new Vector3(1, 0, 1);
        barDown2.transform.localScale = new Vector3(1, 0, 1);
        barUp1.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -511f, 0);
        barUp2.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -511f, 0);
        barDown1.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 569.21f, 0);
        barDown2.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 569.21f, 0);

        continueText.gameObject.SetActive(false);

        // Snaps the headline to 1.5 scale in 0.01s; the completion callback is what starts
        // ShowText.
        LeanTween.scale(levelClearedTextfield.GetComponent<RectTransform>(), new Vector3(1.5f, 1.5f, 1.5f), 0.01f).setOnComplete(ShowText);
    }

    /// <summary>
    /// All delays below count from this call, so they form one timeline of about 4 seconds.
    /// </summary>
    void ShowText()
    {
        this.gameObject.SetActive(true);

        // At 2.5s the pulsing continue prompt appears, just after the headline starts fading in.
        Invoke("ShowContinueText", 2.5f);

        // Within each pair, the second bar starts 0.5s after the first.
        AnimateBar(barUp1, 0);
        AnimateBar(barUp2, 0.5f);
        AnimateBar(barDown1, 0);
        AnimateBar(barDown2, 0.5f);

        LeanTween.scaleY(textBG.gameObject, 1, 0.5f).setEase(LeanTweenType.easeOutQuart);

        // The rating grows to 1.5 over 2s and fades out between 1.5s and 1.9s.
        LeanTween.scale(resultTextField.GetComponent<RectTransform>(), new Vector3(1.5f, 1.5f, 1.5f), 2f).setEase(LeanTweenType.easeOutQuart);
        LeanTween.value(resultTextField.gameObject, 1, 0, 0.4f).setDelay(1.5f).setOnUpdate((float alpha) =>
        {
            //change alpha of our texts color
            resultTextField.GetComponent<CanvasGroup>().alpha = alpha;
        });

        // From 2s the headline shrinks from 1.5 to 1 while fading in over 0.4s; from 3s it fades
        // out again.
        LeanTween.scale(levelClearedTextfield.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.8f).setDelay(2f).setEase(LeanTweenType.easeOutQuart);
        LeanTween.value(levelClearedTextfield.gameObject, 0, 1, 0.4f).setDelay(2f).setOnUpdate((float alpha) =>
        {
            //change alpha of our texts color
            levelClearedTextfield.GetComponent<CanvasGroup>().alpha = alpha;
        });
        LeanTween.value(levelClearedTextfield.gameObject, 1, 0, 0.4f).setDelay(3f).setOnUpdate((float alpha) =>
        {
            //change alpha of our texts color
            levelClearedTextfield.GetComponent<CanvasGroup>().alpha = alpha;
        });

        // The background collapses last, from 3.4s, after the headline has faded out.
        LeanTween.scaleY(textBG.gameObject, 0, 0.5f).setEase(LeanTweenType.easeInQuart).setDelay(3.4f);
    }

    /// <summary>
    /// Each bar grows to full height over 1.5s after the delay and starts sliding to anchored
    /// position zero 0.5s later, so the two motions overlap.
    /// </summary>
    private void AnimateBar(GameObject bar, float delay) {
        LeanTween.scaleY(bar.gameObject, 1, 1.5f).setEase(LeanTweenType.easeOutQuart).setDelay(delay);
        LeanTween.move(bar.gameObject.GetComponent<RectTransform>(), new Vector3(0, 0, 0), 1.5f).setEase(LeanTweenType.easeOutQuart).setDelay(delay + 0.5f);
    }

    void ShowContinueText()
    {
        continueText.gameObject.SetActive(true);
    }

    #region IPointerDownHandler Members
    public void OnPointerDown(PointerEventData eventData)
    {

    }
    #endregion

    #region IPointerUpHandler Members
    public void OnPointerUp(PointerEventData eventData)
    {
        // Only ContinueButton acts; any other released object only logs.
        switch (eventData.selectedObject.name)
        {
            case "ContinueButton":
                // Move on to the next level. Reload all state ( UI, output nodes, nodes, grid)


                GameController.Instance.LevelClearedContinue();


                this.gameObject.SetActive(false);
                break;
            default:
                Debug.Log("Default case");
                break;
        }
    }
    #endregion


    void Start () {
	}

    // Update is called once per frame
    void Update() {

    }
}
