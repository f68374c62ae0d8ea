/*
 * Links a beam entering a WarpIn to a new beam leaving a WarpOut. CreateWarp plays the warp sound
 * and finds the object tagged WarpOut. It then has that object spawn the outgoing beam with the
 * incoming direction and elapsed time.
 */
using UnityEngine;

public class Warp
{
	private LaserBeamSpawn laserBeamIn;

	private WarpOut warpOut;

	//Out
	private LaserBeamSpawn laserBeamOut;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void CreateWarp (WarpIn warp, LaserBeamSpawn laser, Vector3 rotation, float elapsedTime)
	{
		Sounds.Instance.Play (Sounds.Instance.SFXWarp);

		laserBeamIn = laser;


		// Only a single object with that tag is used; without one, a warning is logged and no beam
		// is created.
		GameObject warpOutObject = GameObject.FindGameObjectWithTag ("WarpOut");
		warpOut = warpOutObject != null ? warpOutObject.GetComponent<WarpOut>() : null;



		if (warpOut == null) {
			Debug.LogWarning ("There's no Warp out. Or prefab isnt spawned by a prefabcontainer?");
			return;
		}

		//Spawn new laser (The laserbeam on the other side of the warp
		laserBeamOut = warpOut.CreateLaser (rotation, elapsedTime);
		// Copies the cannon reference so the outgoing beam belongs to the cannon that fired the
		// incoming one.
		laserBeamOut.CannonReference = laser.CannonReference;


	}

	// Update is called once per frame
	void Update ()
	{
	}


	void Stop ()
	{
	}
}
