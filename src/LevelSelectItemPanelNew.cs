/*
 * Makes the new badge flicker without end: alpha goes to 0.4 over 0.3s, then to 0.1 over 1s, then
 * repeats.
 */
using UnityEngine;

public class LevelSelectItemPanelNew : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Animate();
	}

    private void Animate()
    {
        LeanTween.alpha(gameObject.GetComponent<RectTransform>(), 0.4f, 0.3f);
        LeanTween.alpha(gameObject.GetComponent<RectTransform>(), 0.1f, 1f).setDelay(0.3f).setOnComplete(Animate);
    }
}
