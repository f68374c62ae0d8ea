/*
 * Pulses the continue prompt between scale 1 and 1.2 in a half-second ping-pong loop while
 * enabled, and cancels its tweens on disable.
 */
using UnityEngine;

public class LevelClearedContinueText : MonoBehaviour {


    void Start()
    {

    }

    void OnEnable()
    {
        gameObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        LeanTween.scale(gameObject.GetComponent<RectTransform>(), new Vector3(1.2f,1.2f,1.2f), 0.5f).setLoopPingPong();
    }

    void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }

}
