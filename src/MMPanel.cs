/*
 * A main menu panel. AnimateIn shows it growing into place and calls OnAnimateIn for the panel's
 * own setup; AnimateOut hides it.
 */
using UnityEngine;

public class MMPanel : MonoBehaviour
{
	public void AnimateIn()
	{
		gameObject.SetActive(true);
		transform.localScale = Vector3.one * 0.9f;
		LeanTween.scale(gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutQuad);
		OnAnimateIn();
	}

	public void AnimateOut()
	{
		gameObject.SetActive(false);
	}

	protected virtual void OnAnimateIn()
	{
	}
}
