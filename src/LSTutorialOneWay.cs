/*
 * Once three seconds have passed after start, shows the hint for the assigned mirror through
 * HintManager.
 */
using UnityEngine;
using System.Collections;

public class LSTutorialOneWay : MonoBehaviour 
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
