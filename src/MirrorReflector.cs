/*
 * RotateTo cancels running tweens, then eases this object's Y angle over 0.3 seconds.
 */
using UnityEngine;

public class MirrorReflector : MonoBehaviour
{
	public void RotateTo (float value)
	{
		LeanTween.cancel (gameObject);
		LeanTween.rotateY (gameObject, value, 0.3f).setEase (LeanTweenType.easeOutQuad);
	}
}
