/*
 * Base for scene objects that follow the game state. From Awake until OnDestroy it listens to
 * GameManager.OnStateChange and turns each change, read with the previous state, into one of the
 * virtual calls: LEVEL after PAUSED is an unpause and any other LEVEL a level load; PAUSED and
 * LEVEL_CLEARED map to their own calls. MAIN_MENU first gives OnMainMenuLoadedFirstTime the first
 * time this object sees it, or OnLevelExited when coming from a level, and then OnMainMenu. An
 * object destroyed while the game is in LEVEL or PAUSED is being left with its level and gets
 * OnLevelExited as it goes.
 */
using UnityEngine;

public class BaseClass : MonoBehaviour
{
	private bool mainMenuSeen;

	void Awake()
	{
		GameManager.Instance.OnStateChange += HandleOnStateChange;
	}

	void OnDestroy()
	{
		GameManager.Instance.OnStateChange -= HandleOnStateChange;
		if (GameManager.Instance.GameState == GameState.LEVEL || GameManager.Instance.GameState == GameState.PAUSED)
		{
			OnLevelExited();
		}
	}

	private void HandleOnStateChange()
	{
		switch (GameManager.Instance.GameState)
		{
			case GameState.LEVEL:
				if (GameManager.Instance.PreviousGameState == GameState.PAUSED)
				{
					OnLevelUnpaused();
				}
				else
				{
					OnLevelLoaded();
				}
				break;
			case GameState.PAUSED:
				OnLevelPaused();
				break;
			case GameState.LEVEL_CLEARED:
				OnLevelCleared();
				break;
			case GameState.MAIN_MENU:
				if (!mainMenuSeen)
				{
					mainMenuSeen = true;
					OnMainMenuLoadedFirstTime();
				}
				else if (GameManager.Instance.PreviousGameState != GameState.MAIN_MENU)
				{
					OnLevelExited();
				}
				OnMainMenu();
				break;
		}
	}

	public virtual void OnLevelLoaded() { }
	public virtual void OnLevelCleared() { }
	public virtual void OnLevelPaused() { }
	public virtual void OnLevelUnpaused() { }
	public virtual void OnLevelExited() { }
	public virtual void OnMainMenu() { }
	public virtual void OnMainMenuLoadedFirstTime() { }
}
