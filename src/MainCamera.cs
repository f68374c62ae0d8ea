/*
 * Drives camera effects and visibility from the game state. The blur is on while paused, and the
 * camera is hidden and returned to its start position in the main menu. It subscribes to
 * GameManager state changes in Awake and unsubscribes in OnDestroy. AnimateGlitch plays a short
 * glitch burst that switches itself off when it ends.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class MainCamera : MonoBehaviour
{
	private BlurOptimized blur;
	private Vector3 defaultStartPos;
	
	// Initialization
	private void Awake ()
	{
		blur = GetComponent<BlurOptimized>();

		defaultStartPos = transform.position;
		GameManager.Instance.OnStateChange += HandleOnStateChange;
		// Applies the state already in effect, not only later changes.
		HandleOnStateChange ();
	}

	/// <summary>
	/// Every enable starts with the glitch and CRT effects off, whatever was left running.
	/// </summary>
	private void OnEnable ()
	{
		HandleOnStateChange ();
		GlitchEffectComplete ();
		CRTEffectComplete();
	}

	private void GlitchEffectComplete ()
	{
		gameObject.GetComponent<GlitchEffect>().enabled = false; 
	}

	private void CRTEffectComplete () { 
	  gameObject.GetComponent<CRT>().enabled = false;	
	}	

	public void AnimateGlitch ()
	{
		var glitch = gameObject.GetComponent<GlitchEffect>();
		glitch.enabled = true;
        // Cancels earlier tweens on this object, so a repeat call restarts the burst instead of
        // running two.
        LeanTween.cancel (gameObject);
		// Intensity falls from 1.5 to 0.5 over 1.8 seconds, then the glitch component is disabled.
		LeanTween.value (gameObject, 1.5f, 0.5f, 1.8f).setOnUpdate ((float value) => {
			glitch.intensity = value;
		}).setOnComplete (GlitchEffectComplete);
	}

	// Gets called when the game state changes
	public void HandleOnStateChange ()
	{
		if (GameManager.Instance.GameState == GameState.PAUSED) {
			blur.enabled = true;
            // Pausing also stops a glitch burst that is still running.
            GlitchEffect glitch = gameObject.GetComponent<GlitchEffect>();
            glitch.enabled = false;
		} else {
			blur.enabled = false;
		}
		
		if (GameManager.Instance.GameState == GameState.MAIN_MENU) {
			gameObject.SetActive(false);
			transform.position = defaultStartPos;
		} else {
			gameObject.SetActive(true);
		}
	}

	public void OnDestroy ()
	{
		GameManager.Instance.OnStateChange -= HandleOnStateChange;
	}

	public void RecievedTrigger (TriggerInfo info)
	{
		if (info.type == TriggerType.DEATH) {
			Debug.Log ("RecievedTrigger");
		}
	}
	
}
