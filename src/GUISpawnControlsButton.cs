/*
 * A counter button for the spawn controls that shows a number in its child Text and pulses in
 * scale while selected. Awake caches the label and two colour blocks, and Interactive applies the
 * brighter one, or the plain one when the button is turned off. Setting Amount refreshes the label
 * after calling the increase or decrease hook. Select starts the pulse coroutine, and Deselect
 * clears the flag that keeps it looping.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Spawn controls button.
/// </summary>

public class GUISpawnControlsButton : GUIButton {

	private int amount;
	private Text textfield;
	private ColorBlock colorBlockEnabled;
	private ColorBlock colorBlockDisabled;
	private bool selected;
	private Coroutine pulse;
	
	public bool isSelected{
		get {
			return selected;
		}
	}

	public void Awake(){
		transform.localScale = Vector3.one;
		textfield = GetComponentInChildren<Text>();
		
		// ColorBlock is a struct, so both fields are copies of the Button's colours, and changing
		// their multipliers leaves the Button alone until one is assigned back to it.
		colorBlockEnabled = GetComponent<Button>().colors;
		colorBlockEnabled.colorMultiplier = 2.0f;
		
		colorBlockDisabled = GetComponent<Button>().colors;
		colorBlockDisabled.colorMultiplier = 1.0f;
	}
	
	public int Amount{
		get {
			return amount;
		}
		set {
			// The comparisons run before the assignment, so they compare against the old value.
			// Setting an equal value calls neither hook but still rewrites the label. The label is
			// cached in Awake, so this setter needs Awake to have run first.
			if(value > amount){
				AnimateIncrease();
			}
			
			if(value < amount){
				AnimateDecrease();
			}
			
			amount = value;
			textfield.text = amount.ToString();
		}
	}
	
	public void AnimateIncrease(){
	}
	public void AnimateDecrease(){
	}
	
	public void Interactive(bool value){
		if(value){
			GetComponent<Button>().interactable = true;
			GetComponent<Button>().colors = colorBlockEnabled;
			textfield.color = GetComponent<Button>().colors.normalColor;
		}
		else{
			GetComponent<Button>().interactable = false;
			GetComponent<Button>().colors = colorBlockDisabled;
			textfield.color = GetComponent<Button>().colors.disabledColor;
		}
	}
	
	public void Select(){
		// Returning here keeps a second pulse coroutine from starting while one is already
		// running; one still looping after a Deselect is stopped before the new one starts.
		if(selected){
			return;
		}
		
		selected = true;
		if(pulse != null){
			StopCoroutine(pulse);
		}
		pulse = StartCoroutine(AnimateSelectedIdle());
	}
	public void Deselect(){
		selected = false;
	}
	
	IEnumerator AnimateSelectedIdle() {
		// The button pops to 1.2 and settles to 1.0 over 0.3 s. It then loops 1.0 to 1.1 to 1.0 in
		// 0.4 s cycles, and it checks the selected flag only at the start of each cycle.
		transform.localScale = Vector3.one * 1.2f;
		LeanTween.scale(gameObject, Vector3.one, 0.3f);
		yield return new WaitForSeconds(0.3f);
		while(selected){
			LeanTween.scale(gameObject, Vector3.one*1.1f, 0.2f);
			yield return new WaitForSeconds(0.2f);
			LeanTween.scale(gameObject, Vector3.one, 0.2f);
			yield return new WaitForSeconds(0.2f);
			yield return null;
		}
		yield return null;
	}

}
