/*
 * Three seconds after start, shows the hint for the one mirror assigned in the inspector through
 * HintManager.
 */
using UnityEngine;
using System.Collections;

public class LSTutorialFour : MonoBehaviour 
{
	public Mirror mirrorToAutoHint;

	void Start ()
	{
		StartCoroutine(ShowHints());

	}
	
	IEnumerator ShowHints ()
	{
		yield return new WaitForSeconds(3f);
		
		// Show hints
		HintManager.instance.ShowHint(mirrorToAutoHint);
		
		yield return null;
	}
}
