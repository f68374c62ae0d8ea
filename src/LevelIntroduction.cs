/*
 * Shows an intro overlay with the stage name, the quoted level name and the difficulty icons, and
 * fades it out after the next scene load. Show snaps the stripe to 1.5 height, eases it back to 1,
 * then activates the object and marks it active. OnLevelWasLoaded calls Hide only while active.
 * Hide fades the background, both texts and the difficulty panel in a staggered order and
 * collapses the stripe; completing that calls Reset. Reset deactivates the object, restores full
 * alpha and flattens the stripe so the next Show starts clean. It also runs in Awake and whenever
 * the game enters PAUSED.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelIntroduction : MonoBehaviour {
    public GameObject bg;
    public GameObject stripe;
    public GameObject canvas;


    public Text stageTextfield;
    public Text leveltextfield;
    public LevelDifficulty difficultyPanel;
    private bool active = false;

	// Use this for initialization
	void Awake () {
        GameManager.Instance.OnStateChange += HandleOnStateChange;

        Reset();
	}

    public void HandleOnStateChange()
    {
        if (GameManager.Instance.GameState == GameState.PAUSED)
        {
            Reset();
        }
    }

    public void Show(string stagename, string levelname, int levelNumber, int difficulty) {
        stripe.transform.localScale = new Vector3(1, 1.5f, 1);
        LeanTween.scaleY(stripe.gameObject, 1, 1f).setEase(LeanTweenType.easeOutQuart);

        stageTextfield.text = stagename;
        leveltextfield.text = "\"" + levelname + "\"";

        difficultyPanel.SetAmount(difficulty);

        this.gameObject.SetActive(true);
        active = true;
	}

    private void Hide() {
        LeanTween.alpha(bg.GetComponent<RectTransform>(), 0, 0.3f);

        LeanTween.textAlpha(stageTextfield.GetComponent<RectTransform>(), 0, 0.2f).setDelay(1f);
        LeanTween.textAlpha(leveltextfield.GetComponent<RectTransform>(), 0, 0.2f).setDelay(1.2f);
        // The difficulty icons fade together through their CanvasGroup, starting at 1.3s.
        LeanTween.value(difficultyPanel.gameObject, 1, 0, 0.2f).setDelay(1.3f).setOnUpdate((float alpha) =>
        {
            difficultyPanel.GetComponent<CanvasGroup>().alpha = alpha;
        });

        // This is the last step to finish, at 1.7s, so Reset runs only after every fade is done.
        LeanTween.scaleY(stripe.gameObject, 0, 0.5f).setEase(LeanTweenType.easeInQuart).setDelay(1.2f).setOnComplete(Reset);
    }

    private void Reset() {
        this.gameObject.SetActive(false);

        LeanTween.scaleY(bg.gameObject, 1.1f, 0.1f);
        LeanTween.alpha(bg.GetComponent<RectTransform>(), 1, 0.1f);

        LeanTween.textAlpha(stageTextfield.GetComponent<RectTransform>(), 1, 0.1f);
        LeanTween.textAlpha(leveltextfield.GetComponent<RectTransform>(), 1, 0.1f);
        difficultyPanel.GetComponent<CanvasGroup>().alpha = 1;
        stripe.transform.localScale = new Vector3(1, 0, 1);
        active = false;
    }

    void OnLevelWasLoaded()
    {
        if (active)
            Hide();
    }
}
