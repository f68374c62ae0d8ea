/*
 * Holds the tutorial's pointing hands: a single tap and a move to the left.
 */
using UnityEngine;

public class TutorialPointers : MonoBehaviour
{
	private static TutorialPointers _instance;

	public TutorialPointer pointerRightSingleTap;
	public TutorialPointer pointerRightMoveLeft;

	public static TutorialPointers instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(TutorialPointers)) as TutorialPointers;
			}
			return _instance;
		}
	}
}
