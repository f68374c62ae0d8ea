/*
 * Covers the screen with a panel that Show turns on. It fades out when BaseClass reports the first
 * main-menu load or a level exit (over 0.5s) or a level load (at once). After fading, the panel is
 * deactivated and its alpha is restored to 1, so the next Show is opaque.
 */
using UnityEngine;

public class LoadingScreen : BaseClass {

    public GameObject panel;

    public void Show() {
        panel.SetActive(true);
    }

    private void Hide(float fadeTime = 0) {
        LeanTween.alpha(panel.GetComponent<RectTransform>(), 0, fadeTime).setOnComplete(OnHideComplete);
    }

    private void OnHideComplete() {
        panel.SetActive(false);
        LeanTween.alpha(panel.GetComponent<RectTransform>(), 1, 0.01f);
    }

    void Start () {
	}

    // Update is called once per frame
    void Update() {

    }

    public override void OnMainMenuLoadedFirstTime() {
        Hide(0.5f);
        base.OnMainMenuLoadedFirstTime();
    }

    public override void OnLevelExited() {
        Hide(0.5f);
        base.OnLevelExited();
    }

    public override void OnLevelLoaded() {
        Hide();
        base.OnLevelLoaded();
    }
}
