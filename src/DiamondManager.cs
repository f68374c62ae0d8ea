/*
 * Singleton that tracks how many diamonds are registered and caught in the level and keeps a combo
 * count. It refreshes the GUI counter on every change and tells LevelController when the caught
 * count reaches the registered count.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DiamondManager : Manager
{
	private List<Diamond> diamondsCatched = new List<Diamond>();
	private List<Diamond> diamondsRegistered = new List<Diamond>();
	private static DiamondManager _instance;
	public GUIDiamonds guiDiamonds;
	private int combo = 0;
    private float comboTimeLeft;
	/// <summary>
	/// A catch within 0.5 seconds of the previous one extends the combo.
	/// </summary>
	private float comboWithinSeconds = 0.5f;
    private float comboTimerStartTime;
	private bool inCombo;
    private LTDescr leanTweenComboTimer;

	public static bool isActive {
		get {
			return _instance != null;
		}
	}
	
	public static DiamondManager instance {
		get {
			if (_instance == null) {
				// Searches the scene first and creates a new object only if none exists. isActive
				// never creates one.
				_instance = FindObjectOfType (typeof(DiamondManager)) as DiamondManager;				
				if (_instance == null) {
					GameObject manager = new GameObject ("_diamondmanager");					
					_instance = manager.AddComponent<DiamondManager> ();
				}
			}		   
			return _instance;
		}
	}

	public int CatchedDiamonds {
		get { return diamondsCatched.Count(); }
	}

	public int RegisteredDiamonds {
		get { return diamondsRegistered.Count();}
	}

	public bool AllCatched {
		get { 
			// Also true when both counts are 0.
			if (CatchedDiamonds == RegisteredDiamonds)
				return true;
			return false;
		}
	}

    public void AnimateIn()
	{

		int index = 0;

		foreach (var item in diamondsRegistered) {
            // Staggers the entrance by 0.2 seconds per diamond, so the third starts at 0.4
            // seconds.
            item.Invoke("AnimateIn", 0.2f * index);
		   index++;
		}
	}

    public override void Reset()
    {
        diamondsRegistered.Clear();
        diamondsCatched.Clear();
		combo = 0;
		guiDiamonds.UpdateGUI(diamondsCatched.Count, combo);

    }

	public void RegisterDiamond (Diamond value)
	{
		diamondsRegistered.Add (value);
		guiDiamonds.Invalidate(diamondsRegistered.Count);
	}

	public void AddCaughtDiamond (Diamond value)
	{
		// The combo is bumped before the GUI update, so the count shown already includes this
		// catch.
		StartCombo ();
		diamondsCatched.Add (value);
		guiDiamonds.UpdateGUI (diamondsCatched.Count, combo);
		// Fires only at exact equality, at the moment the last diamond is added.
		if (diamondsCatched.Count == diamondsRegistered.Count) {
            LevelController.instance.AllDiamondsCaught();
		}

	}

	void StartCombo ()
	{
        combo += 1;
        inCombo = true;
        if (leanTweenComboTimer != null)
        {
            LeanTween.cancel(leanTweenComboTimer.uniqueId);
        }
        leanTweenComboTimer = LeanTween.delayedCall(comboWithinSeconds, StopCombo);
	}

    void StopCombo()
    {
        combo = 0;
		inCombo = false;
    }

	public void removeLostDiamond(Diamond value)
	{
	    // Does nothing if the diamond is not in the list.
	    diamondsCatched.Remove(value);
        guiDiamonds.UpdateGUI(diamondsCatched.Count, combo);
    }
}
