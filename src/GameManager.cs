/*
 * A plain singleton, not a component, that holds the current and previous GameState. Its first
 * access creates it and loads the MainAssets scene additively unless MainAssets is the loaded
 * scene. Setting the state records the previous value, sets Time.timeScale to 0 for pause and 1
 * for level or main menu, and loads PauseMenu additively the first time the game pauses. It then
 * raises OnStateChange.
 */
using UnityEngine;

/// <summary>
/// Game manager.
/// </summary>
/// 
public class GameManager {
	
	private static GameManager _instance = null;
	public static bool pauseMenuLoaded = false;

	public event OnStateChangeHandler OnStateChange;
	
	
	public static GameManager Instance{
		get{
			if(_instance == null){
                _instance = new GameManager();
                if(Application.loadedLevelName != "MainAssets"){ 
					Application.LoadLevelAdditive("MainAssets");
				}
				
			}
			return _instance;
		}
	}
	
	protected GameManager(){}
	
	private GameState gameState;
	private GameState previousGameState;
	
	public GameState GameState{
		get{
			return gameState;
		}
		set{
			
			previousGameState = gameState;
			
			gameState = value;
			
			switch(value){

				case GameState.PAUSED :
					
					if(!pauseMenuLoaded){
						Application.LoadLevelAdditive("PauseMenu");
						pauseMenuLoaded = true;
					}
					
					Time.timeScale = 0;
					break;
				case GameState.LEVEL :
					
					Time.timeScale = 1;
					break;
				case GameState.MAIN_MENU :

					Time.timeScale = 1;
					break;
			}
			
			// Listeners run after timeScale is set. Assigning the same state again still fires and
			// makes previousGameState equal to the current state.
			if(OnStateChange != null) OnStateChange.Invoke();
		}
	}
	
	public GameState PreviousGameState{
		get{
			return previousGameState;
		}
	}
	
	
	
}
