/*
 * Base of everything the laser can hit. The beam sends ArcReactorHit every frame that it touches
 * the entity: the first of a run calls LaserHit, and an Update that finds no hit since the last
 * Update calls LaserHitStop.
 */
using UnityEngine;

public class EntityBase : MonoBehaviour
{
	private bool laserHitting;
	private bool hitSinceLastUpdate;

	public virtual void ArcReactorHit(ArcReactorHitInfo hit)
	{
		hitSinceLastUpdate = true;
		if (!laserHitting)
		{
			laserHitting = true;
			LaserHit(hit);
		}
	}

	public virtual void LaserHit(ArcReactorHitInfo hit)
	{
	}

	protected virtual void LaserHitStop()
	{
	}

	protected virtual void Update()
	{
		if (laserHitting && !hitSinceLastUpdate)
		{
			laserHitting = false;
			LaserHitStop();
		}
		hitSinceLastUpdate = false;
	}
}
