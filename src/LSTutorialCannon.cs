/*
 * Asks HintManager to show hints after three seconds and hides the hint button as soon as it can
 * be found.
 */
using UnityEngine;

public class LSTutorialCannon : MonoBehaviour 
{
	private GameObject buttonHint;
	
	void Start () 
	{
		HintManager.instance.Invoke("ShowHints", 3f);
	
	}

	void Update () 
	{
		if(buttonHint == null)
		{
			buttonHint = GameObject.Find("ButtonHint");
			
			if(buttonHint)
			{
				buttonHint.gameObject.SetActive(false);
			}
		}
	}
}
