/*
 * Exit portal. CreateLaser spawns a pooled beam at the scene object named SpawnLocator and points
 * it along the incoming direction, snapped to the nearest multiple of 22.5 degrees. It also hands
 * on the incoming elapsed time. Laser hits show the dust effect. When they stop, emission ends and
 * the portal rotates back to Y 0 before Reset hides the dust and re-arms emission.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WarpOut : EntityBase {

    public LaserBeamSpawn laserBeamSpawn;




    public ParticleSystem laserdust;

	private List<LaserBeamSpawn> registeredLasers = new List<LaserBeamSpawn>();

    
    // Use this for initialization
    void Start () {
		laserdust.gameObject.SetActive(false);
		laserdust.enableEmission = false;
    }

	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	private void UpdateLayerdust(){
		bool isAnyLaserStillRunning = false;


		foreach (var laserBeamSpawn in registeredLasers.ToList()) {
			if (laserBeamSpawn.LifeTimeLocal > 0) {
				isAnyLaserStillRunning = true;
			} else {
				registeredLasers.Remove (laserBeamSpawn);
			}
				
		}

		if (isAnyLaserStillRunning) {
			laserdust.gameObject.SetActive(true);
		} else {
			laserdust.gameObject.SetActive(false);
		}
	}

	public override void LaserHit (ArcReactorHitInfo hit)
	{
		// Cancels a pending return rotation and Reset from an earlier LaserHitStop.
		LeanTween.cancel (gameObject);

		laserdust.enableEmission = true;

		laserdust.gameObject.SetActive(true);


	}

	protected override void LaserHitStop ()
	{
		laserdust.enableEmission = false;

        LeanTween.rotateY(gameObject, 0, 1).setOnComplete(() => Reset());
	}



	public LaserBeamSpawn CreateLaser(Vector3 hitRotation, float elapsedTime){

        LaserBeamSpawn laser = ObjectPool.Spawn<LaserBeamSpawn>(laserBeamSpawn);

		// The spawn point is found by name on every call.
		laser.transform.position = GameObject.Find ("SpawnLocator").transform.position;

		laser.transform.rotation = Quaternion.LookRotation (hitRotation);

		// Only the Y angle is kept; X and Z are zeroed below, so the beam stays level.
		float valid = SnapLaserYAngleToNearestValidRotation (laser.transform.localEulerAngles.y);


		laser.transform.localEulerAngles = new Vector3 (0, valid, 0);

        laser.elapsedTimeInharitage = elapsedTime;

        return laser;

	}

	//Formats the entered input to the nearest value in the given array.
	float SnapLaserYAngleToNearestValidRotation(float input){

		// Sixteen 22.5-degree steps plus 360, so angles just under 360 snap to 360: 350 gives 360
		// (10 away) rather than 337.5 (12.5 away).
		float[] allRotations = {0, 22.5f, 45, 67.5f, 90, 112.5f, 135, 157.5f, 180, 202.5f, 225, 247.5f, 270, 292.5f, 315, 337.5f, 360};

		// Picks the nearest entry by absolute difference; on a tie the earlier, smaller entry
		// wins, so 11.25 gives 0.
		return allRotations.OrderBy (v => Math.Abs (v - input)).First ();
	}

	public void Reset()
	{
		laserdust.gameObject.SetActive(false);
		laserdust.enableEmission = true;
	}
}
