/*
 * Base for per-level managers. It registers with LevelManager on Awake and runs Reset when enabled
 * or when the game state changes to the main menu, until it is destroyed.
 */
using UnityEngine;

public class Manager : MonoBehaviour 
{		
	void OnEnable()
	{
		HandleOnStateChange();
	}
		
	void Awake()
	{	
		LevelManager.instance.RegisterManager(this);
		GameManager.Instance.OnStateChange += HandleOnStateChange;
		HandleOnStateChange();
	}
	
	void OnDestroy()
	{
		GameManager.Instance.OnStateChange -= HandleOnStateChange;
	}
	
	private void HandleOnStateChange ()
	{
		if(GameManager.Instance.GameState == GameState.MAIN_MENU)
		{
			Reset();
		}
	}
	
	public virtual void Reset()
	{

	}
	
}
