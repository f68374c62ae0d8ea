/*
 * Shows the localized price on the stage-pack purchase button and pulses the button to 1.05 scale
 * in a half-second ping-pong loop while it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPackPurchaseButton : MonoBehaviour {
    public Text priceAndCurrency;

    public void SetPriceAndCurrency(string value) {

        // Only an empty string hides the price label; any other value shows it.
        if (value == string.Empty) {
            priceAndCurrency.gameObject.SetActive(false);
        }
        else {
            priceAndCurrency.gameObject.SetActive(true);
        }
        priceAndCurrency.text = value;
    }

    void OnEnable()
    {
        gameObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        LeanTween.scale(gameObject.GetComponent<RectTransform>(), new Vector3(1.05f,1.05f,1), 0.5f).setLoopPingPong();
    }

    void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }
}
