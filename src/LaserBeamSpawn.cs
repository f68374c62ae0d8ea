/*
 * One laser beam, spawned from the pool by a cannon or a warp-out. On its first Update after being
 * spawned it launches a ray with the overridden lifetime, carrying on the elapsed time inherited
 * through a warp. Setting CannonReference registers the beam with that cannon. When the ray's
 * lifetime runs out while the cannon is still on, the cannon is switched off, which recycles its
 * beams.
 */
using UnityEngine;

public class LaserBeamSpawn : MonoBehaviour
{
	public ArcReactor_Launcher launcher;
	public float OverridedLifeTime = 2;
	public float elapsedTimeInharitage;

	/// <summary>
	/// The launched arc's object, recycled with the beam.
	/// </summary>
	public GameObject clone;

	private LaserCannon cannonReference;
	private RayInfo rayInfo;
	private bool launched;

	public LaserCannon CannonReference
	{
		get { return cannonReference; }
		set
		{
			cannonReference = value;
			cannonReference.RegisterLaserBeamSpawn(this);
		}
	}

	public RayInfo RayInfo
	{
		get { return rayInfo; }
	}

	public ArcReactor_Arc Arc
	{
		get { return rayInfo != null ? rayInfo.arc : null; }
	}

	/// <summary>
	/// Seconds left of the ray's lifetime; 0 once it has ended.
	/// </summary>
	public float LifeTimeLocal
	{
		get { return Arc ? Arc.lifetime - Arc.elapsedTime : 0; }
	}

	void OnEnable()
	{
		launched = false;
		rayInfo = null;
	}

	void OnDisable()
	{
		elapsedTimeInharitage = 0;
		cannonReference = null;
	}

	void Update()
	{
		if (!launched)
		{
			launched = true;
			rayInfo = launcher.LaunchRay(OverridedLifeTime, elapsedTimeInharitage);
			clone = rayInfo.arc.gameObject;
			return;
		}

		if (!Arc && cannonReference && cannonReference.IsOn)
		{
			cannonReference.Off();
		}
	}
}
