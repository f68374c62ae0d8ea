/*
 * Keeps the list of cannons that register themselves and switches them all on, off or into test
 * shots. The static cannonsAreOn flag tracks whether any cannon is firing. Start and test set it
 * and stop clears it. CannonTurnedOff, sent by each cannon's Off, recomputes it from every
 * cannon's IsOn. Reset empties the list and the counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaserCannonManager : Manager
{
    public static bool cannonsAreOn;

    private List<LaserCannon> laserCannons = new List<LaserCannon> ();
	private static LaserCannonManager _instance = null;
	/// <summary>
	/// Counts StartAllUserLaserCannons calls; test shots and direct cannon firing do not raise it.
	/// </summary>
	private int userLaserTurnedOnCount;


	public void RegisterCannon (LaserCannon value)
	{
		laserCannons.Add (value);
	}

	/// <summary>
	/// True only once the instance has been resolved; reading this does not create one.
	/// </summary>
	public static bool isActive {
		get {
			return _instance != null;
		}
	}

	public static LaserCannonManager instance {
		get {
			// Finds an existing manager in the scene, or creates one on a new GameObject, on first
			// access.
			if (_instance == null) {
				_instance = FindObjectOfType (typeof(LaserCannonManager)) as LaserCannonManager;
				if (_instance == null) {
					GameObject go = new GameObject ("_lasercannonmanager");
					_instance = go.AddComponent<LaserCannonManager> ();
				}   
			}
			return _instance;   
		}
	}

	public override void Reset ()
	{
		laserCannons.Clear ();
		cannonsAreOn = false;
		userLaserTurnedOnCount = 0;
	}

	public int UserLaserTurnedOnCount ()
	{
		return userLaserTurnedOnCount;
	}


    public void ToggleAllUserLaserCannons()
    {
		
		if (cannonsAreOn) {
			StopAllUserLaserCannons ();
		} else {
			StartAllUserLaserCannons ();
		}
    }

	public void TestAllUserLaserCannons ()
	{
		foreach (LaserCannon laserCannon in laserCannons) {
			laserCannon.OnTestShoot ();
		}
		cannonsAreOn = true;
	}

    public void StartAllUserLaserCannons()
    {

		
		foreach (LaserCannon lasercannon in laserCannons) {

			lasercannon.On ();

		}
		userLaserTurnedOnCount++; 

		
        cannonsAreOn = true;

    }

    public void StopAllUserLaserCannons()
    {
        // Nothing to stop when no cannon is on, so the cannons' Off sounds are not played.
        if (!cannonsAreOn) {
            return;
        }

        foreach (LaserCannon laserCannon in laserCannons)
        {
            laserCannon.Off();
        }

        cannonsAreOn = false;
    }

	public void CannonTurnedOff() {
		// Assume off, then set true if any cannon still reports IsOn.
		cannonsAreOn = false;
		foreach (LaserCannon laserCannon in laserCannons) {
			if (laserCannon.IsOn) {
				cannonsAreOn = true;
			}
		}
	}
}
