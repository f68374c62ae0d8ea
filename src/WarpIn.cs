/*
 * Entry portal. Each laser hit works out the beam's direction from its last two shape points. It
 * then creates a Warp that spawns a matching beam at the WarpOut, and shows the dust effect. When
 * hits stop, emission ends, the warps are let go, and the portal rotates back to Y 0 over one
 * second before hiding the dust.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarpIn : EntityBase {
    
    public ParticleSystem laserdust;

	/// <summary>
	/// Es kann mehre Warps gleichzeitig geben. 
	/// </summary>
	private List<Warp> warps = new List<Warp>();

    
	// Use this for initialization
    void Start () {

		// Dust stays hidden until the first laser hit.
		laserdust.gameObject.SetActive(false);
    }

	public override void ArcReactorHit (ArcReactorHitInfo hit)
	{
		base.ArcReactorHit (hit);
	}


	public override void LaserHit (ArcReactorHitInfo hit)
	{
		//Get Direction of hitted arc
		Transform lastPoint = hit.rayInfo.shape[hit.rayInfo.shape.Length-1];
		// Needs at least two points in the ray shape; the direction points from the second-last
		// point to the last.
		Transform pointBeforeLastPoint = hit.rayInfo.shape[hit.rayInfo.shape.Length-2];

		Vector3 lastPointPosition = lastPoint.position;
		Vector3 pointBeforeLastPointPosition = pointBeforeLastPoint.position;

		Vector3 direction = (lastPointPosition - pointBeforeLastPointPosition).normalized;


		//Get the laser
		LaserBeamSpawn laser = hit.launcher.gameObject.GetComponentInParent<LaserBeamSpawn> ();

		//Get the elapsedTime
		float elapsedTime = hit.rayInfo.arc.elapsedTime;


		Warp warp = new Warp ();
		warps.Add (warp);
		warp.CreateWarp (this, laser, direction, elapsedTime);


		// Cancels a pending return rotation and its Reset from LaserHitStop, so a new hit keeps
		// the dust visible.
		LeanTween.cancel (gameObject);

		if (!laserdust.enableEmission) {
			laserdust.enableEmission = true;
		}
			
		laserdust.gameObject.SetActive(true);
    }

	protected override void LaserHitStop ()
	{
		laserdust.enableEmission = false;
		warps.Clear();
		LeanTween.rotateY (gameObject, 0, 1).setOnComplete(() => Reset());


	}

	public void Reset()
	{

		laserdust.gameObject.SetActive(false);
		// Emission is re-enabled while hidden so the dust emits at once when next shown.
		laserdust.enableEmission = true;

    }

}
