/*
 * A tutorial pointing hand. It follows its target each frame: a GUI object at its own position, or
 * a world object at the object's screen point. Show brings it in with a pulse; Hide hides it.
 */
using UnityEngine;

public class TutorialPointer : MonoBehaviour
{
	private Transform targetUI;
	private Transform targetWorld;

	public Transform TargetTransformUI
	{
		set { targetUI = value; targetWorld = null; Follow(); }
	}

	public Transform TargetTransformWorld
	{
		set { targetWorld = value; targetUI = null; Follow(); }
	}

	public void Show()
	{
		gameObject.SetActive(true);
		LeanTween.cancel(gameObject);
		transform.localScale = Vector3.one;
		LeanTween.scale(gameObject, Vector3.one * 1.2f, 0.5f).setLoopPingPong();
	}

	public void Hide()
	{
		LeanTween.cancel(gameObject);
		gameObject.SetActive(false);
	}

	void Update()
	{
		Follow();
	}

	private void Follow()
	{
		if (targetUI != null)
		{
			transform.position = targetUI.position;
		}
		else if (targetWorld != null)
		{
			transform.position = Camera.main.WorldToScreenPoint(targetWorld.position);
		}
	}
}
