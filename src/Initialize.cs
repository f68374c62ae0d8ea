/*
 * During start-up, polls each frame until GameController.Instance has save data, then starts
 * loading MainMenu once.
 */
using UnityEngine;

/// <summary>
/// Initialize.
/// </summary>
/// 
public class Initialize : MonoBehaviour {
	
	private bool checkForSaveData = true;

	void Continue(){
		Application.LoadLevelAsync("MainMenu");
	}
	
	void Update(){
		if(checkForSaveData){
			if(GameController.Instance.SaveData != null){
				checkForSaveData = false;
				Continue();
			}
		}
	}
	
}
