/*
 * Scrolls the credits slide to local Y 220 over 17 seconds each time AnimateSlide runs, restarting
 * from the position captured in Awake. On completion it sends CreditsSlideComplete upwards from
 * the parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsPanel : MMPanel {
    public GameObject slide;
    public Button backbutton;

    private Vector3 slideStartPos;

	// Use this for initialization
	void Awake () {
        slideStartPos = slide.transform.localPosition;
	}

    public void AnimateSlide() {
        slide.transform.localPosition = slideStartPos;

        LeanTween.moveLocalY(slide, 220, 17).setOnComplete(OnSlideComplete);
    }

    void OnDisable() {
        // Cancels the scroll on disable, so no completion message is sent for a hidden panel.
        LeanTween.cancel(slide);
    }

    void OnSlideComplete() {
        transform.parent.SendMessageUpwards("CreditsSlideComplete");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
