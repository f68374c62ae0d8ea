/*
 * Sets a 60 fps target and keeps the screen awake, then handles the back key (Escape) each frame.
 * In a level it pauses. In the main menu it asks the menu to step back, and when there is nothing
 * to step back to it sends the app to the background through the Android activity. Other states
 * ignore the key.
 */
using UnityEngine;

public class AndroidSettings : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (GameManager.Instance.GameState == GameState.LEVEL) {
				GameManager.Instance.GameState = GameState.PAUSED;
				
			}else{
				if (GameManager.Instance.GameState == GameState.MAIN_MENU) {

					if (!MenuController.Instance.TransitionToStateBack ()) {
						

						AndroidJavaClass jcActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
						AndroidJavaObject joActivity = jcActivity.GetStatic<AndroidJavaObject>("currentActivity");
						// moveTaskToBack(true) backgrounds the app rather than quitting it.
						joActivity.Call<bool>("moveTaskToBack", true);
					}
				}
			}	
			
		}


	}
}
