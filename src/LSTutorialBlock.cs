/*
 * Waits three seconds, shows hints, then after one more second points at the mirror A button. It
 * then polls each frame until any spawn item is selected, chimes and hides the pointer. Update
 * meanwhile hides the hint button once it exists.
 */
using UnityEngine;
using System.Collections;

public class LSTutorialBlock : MonoBehaviour 
{	
	private GameObject buttonHint;
	
	void Start ()
	{
		StartCoroutine(BeginCoroutine());
	}
	
	private IEnumerator BeginCoroutine()
	{
		yield return new WaitForSeconds(3f);
		
		// Show hints
		HintManager.instance.ShowHints();
		
		yield return new WaitForSeconds(1f);
		
		// Wait for mirror A or B to be spawned
		TutorialPointers.instance.pointerRightSingleTap.Show();
		TutorialPointers.instance.pointerRightSingleTap.TargetTransformUI = GameObject.Find("ButtonMirrorTypeA").transform;
        
		
		// Any selection other than NULL ends the wait, mirror B included.
		while(GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem == SelectedSpawnItem.NULL)
		{
			yield return null;
		}
		
		Sounds.Instance.Play(Sounds.Instance.SFXTutorialChimeCorrect);
		TutorialPointers.instance.pointerRightSingleTap.Hide();
		
		yield return null;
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
