/*
 * Each frame, looks up the objects named GameGUICanvas and FPSCounter and hides them. It only
 * searches again while a field is still null.
 */
using UnityEngine;

public class CameraScreenshot : MonoBehaviour {
	private GameObject gui;
	private GameObject fpscounter;

	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
		 if (gui == null) {
			gui = GameObject.Find("GameGUICanvas");
			if (gui) gui.gameObject.SetActive(false);
		}
		 
		 if(fpscounter == null) {
		  fpscounter = GameObject.Find("FPSCounter");
		  if (fpscounter) fpscounter.gameObject.SetActive(false);
		 }
	}
}
