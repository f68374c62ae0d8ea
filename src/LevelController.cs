/*
 * Sequences a level's intro with delayed Invoke calls and handles clearing. When all diamonds are
 * caught, time slows to a fifth and a short timer sets the game state to cleared. That clear is
 * cancelled if a diamond stops counting as caught first, or if the player exits.
 */
using UnityEngine;

public class LevelController : BaseClass 
{
	private static LevelController _instance;

	private bool levelClearedDelayActivated;

	public static bool isActive 
	{ 
		get { return _instance != null; } 
	}
	
	public static LevelController instance 
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(LevelController)) as LevelController;
				if (_instance == null)
				{
					var go = new GameObject("_levelController");
					_instance = go.AddComponent<LevelController>();
				}
			}

			return _instance;
		}
	}

	public void Introduction()
	{
		GameControlsGUI.instance.guiSpawnControls.Hide(false);
	 
	    // Diamonds animate in at 1 s; the laser test and the spawn controls follow at 1.9 s.
	    DiamondManager.instance.Invoke("AnimateIn", 1f);
	    LaserCannonManager.instance.Invoke("TestAllUserLaserCannons", 1.9f);
	    GameControlsGUI.instance.Invoke("ShowControlsSpawn", 1.9f);
	}
	
	public void ExitLevel()
	{
	    // Pending intro invokes are cancelled so none of them fire after the level is left.
	    DiamondManager.instance.CancelInvoke("AnimateIn");
	    LaserCannonManager.instance.CancelInvoke("TestAllUserLaserCannons");
	    GameControlsGUI.instance.CancelInvoke("ShowControlsSpawn");
	    
		if(levelClearedDelayActivated) 
	    { 
	        AbortLevelClearedFinal();
	    }
	        
		GameController.Instance.ExitLevel();
	}

	public void AllDiamondsCaught()
	{
		LevelClearedDelayActivate();
	}

	private void LevelClearedDelayActivate()
	{
	    levelClearedDelayActivated = true;
	    // Invoke delays run on scaled time, so at a timeScale of 0.2 this 0.2 s delay takes about
	    // one real second.
	    Invoke("LevelClearedFinal", 0.2f);
	    
		Time.timeScale = 0.2f;
	}

	private void LevelClearedFinal()
	{
		ResetTimeScale();
	    GameManager.Instance.GameState = GameState.LEVEL_CLEARED;
	}

	private void AbortLevelClearedFinal()
	{
	    levelClearedDelayActivated = false;
	    CancelInvoke("LevelClearedFinal");
	    ResetTimeScale();
	}

	private void ResetTimeScale()
	{
		Time.timeScale = 1f;
	}

	void Start () 
	{
	}

	void Update () 
	{
	    if (Debug.isDebugBuild && Input.GetKeyUp("c"))
	    {
	        // set clear level up here
			LevelClearedFinal();
			AllDiamondsCaught();
	    }
	    
		if(levelClearedDelayActivated)
	    {
	        // A diamond that is no longer caught during the delay cancels the pending clear and
	        // restores normal speed.
	        if(!DiamondManager.instance.AllCatched)
	        {
	            AbortLevelClearedFinal();
	        } 
	    }
	}
}
