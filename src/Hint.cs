/*
 * The hint of one mirror, placed where the mirror belongs. It registers with HintManager and stays
 * hidden until shown.
 */
using UnityEngine;

public class Hint : MonoBehaviour
{
	void Awake()
	{
		HintManager.instance.RegisterHint(this);
		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
		transform.localScale = Vector3.zero;
		LeanTween.scale(gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutElastic);
	}
}
