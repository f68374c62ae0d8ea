/*
 * Drives one player cannon. At start it registers with LaserCannonManager and animates its head
 * into place. On or OnTestShoot spawns a pooled LaserBeamSpawn at the emitter with a lifetime.
 * Beams list themselves through RegisterLaserBeamSpawn, and Off recycles every listed beam. Off
 * then tells the manager, which recomputes whether any cannon is still on by reading each cannon's
 * isOn flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public class LaserCannon : MonoBehaviour
{
	public GameObject head;
	public LaserBeamSpawn laserBeamSpawn;
	public GameObject emitter;
	public GameObject basePrefab;
	private AudioSource audio;
	public AudioClip SFXLaserStart, SFXLaserStop;
	public Light pointLight;

	/// <summary>
	/// Beam lifetime handed to beams spawned by On; OnTestShoot uses 0.8 instead.
	/// </summary>
	public float lifeTime = 2;
	
	/// <summary>
	/// Beams currently tied to this cannon; filled only through RegisterLaserBeamSpawn and emptied
	/// by Off.
	/// </summary>
	private List<LaserBeamSpawn> registeredLasers = new List<LaserBeamSpawn>();

    private bool isOn;
   
    public bool IsOn {
        get { return isOn; }
    }
    
	// Use this for initialization
	void Start ()
	{
		LaserCannonManager.instance.RegisterCannon (this);

        // The head starts two units below its mount so that AnimateIn, one second later, can raise
        // it to the local origin.
        Invoke ("AnimateIn", 1f);
		head.transform.localPosition = new Vector3(0f, -2f, 0f);
		// The mount is placed at the cannon's position but not parented to it.
		GameObject laserMount = Instantiate (basePrefab);
		laserMount.transform.position = transform.position;

		audio = GetComponent<AudioSource> ();
		pointLight.enabled = false;
		pointLight.intensity = 0.08f;
	}

	// Update is called once per frame

	void Update ()
	{
		// The space key fires this cannon directly, bypassing the manager and its turn-on count.
		if (Input.GetKeyDown ("space")) {
			On ();
		}
	}

	public void RegisterLaserBeamSpawn (LaserBeamSpawn laserBeamSpawn)
	{
		registeredLasers.Add (laserBeamSpawn);
	} 

	public void Off ()
	{
        // isOn is cleared first so the CannonTurnedOff recount below already sees this cannon as
        // off.
        isOn = false;
        for (var i = 0; i < registeredLasers.Count; i++) {
			var rl = registeredLasers[i];
			// Pushes the arc's elapsed time up to its lifetime before the beam and its clone go
			// back to the pool.
			if (rl.Arc != null) {
				rl.Arc.elapsedTime = rl.RayInfo.arc.lifetime;			
			}
			rl.clone.Recycle ();
			rl.Recycle ();
		}

        AnimateIdle();

        // Clearing the list lets the next On spawn a fresh beam.
        registeredLasers.Clear ();
		LaserCannonManager.instance.SendMessage ("CannonTurnedOff");
		pointLight.enabled = false;
		audio.Stop ();
		audio.PlayOneShot (SFXLaserStop);
    }

	public void On ()
	{
        isOn = true;


        // Spawns only while no beam is registered, so a second On while a beam is listed only sets
        // isOn.
        if (registeredLasers.Count() == 0) {
			LaserBeamSpawn tmpEmit = ObjectPool.Spawn<LaserBeamSpawn> (laserBeamSpawn);
			tmpEmit.transform.SetParent(emitter.transform);
			tmpEmit.transform.position = emitter.transform.position;
			tmpEmit.transform.rotation = transform.rotation;
			tmpEmit.CannonReference = this;
			tmpEmit.OverridedLifeTime = lifeTime;

			AnimateShoot();

			pointLight.enabled = true;
			audio.PlayOneShot (SFXLaserStart);
		}
    }

	/// <summary>
	/// Same as On except the beam lifetime is fixed at 0.8 seconds instead of lifeTime.
	/// </summary>
	public void OnTestShoot()
    {
		

		isOn = true;
		
		if (registeredLasers.Count() == 0) {
			LaserBeamSpawn tmpEmit = ObjectPool.Spawn<LaserBeamSpawn> (laserBeamSpawn);
			tmpEmit.transform.SetParent(emitter.transform);
			tmpEmit.transform.position = emitter.transform.position;
			tmpEmit.transform.rotation = transform.rotation;
			tmpEmit.CannonReference = this;
			tmpEmit.OverridedLifeTime = 0.8f;

			AnimateShoot();
			
			pointLight.enabled = true;
			audio.PlayOneShot (SFXLaserStart);
		}
	}
		

	//Animation
	void AnimateShoot ()
	{
		// Cancelling first also stops the idle bob loop, which restarts only when Off calls
		// AnimateIdle; the recoil goes back to z -0.2 in 0.1 s, then eases to the origin over 0.2
		// s once the first tween ends.
		LeanTween.cancel (head);
		LeanTween.moveLocal (head, new Vector3 (0, 0, -0.2f), 0.1f);
		LeanTween.moveLocal(head,new Vector3(0, 0, 0), 0.2f).setEase(LeanTweenType.easeOutQuad).setDelay(0.1f);
	}

	void AnimateIdle()
	{
		
		// Dips the head to y -0.2 over 3 s, rises back over 6 s after a 3 s delay, then calls
		// itself, giving a 9 s loop until cancelled.
		LeanTween.moveLocalY(head,-0.2f, 3f).setEase(LeanTweenType.easeInOutSine);
		LeanTween.moveLocalY(head,0, 6f).setEase(LeanTweenType.easeInOutSine).setDelay(3f).setOnComplete(AnimateIdle);
	}

	void AnimateIn()
	{
		Sounds.Instance.Play (Sounds.Instance.SFXEntitySpawnFloor);
		// Moves the head from its start offset to the origin over 3 s with an elastic ease, then
		// starts the idle loop.
		LeanTween.moveLocal(head, new Vector3 (0, 0, 0), 3).setEase(LeanTweenType.easeOutElastic).setOnComplete(AnimateIdle);
	}
}
