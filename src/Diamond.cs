/*
 * A diamond on the floor that the laser can catch. Start hides the mesh at zero scale and
 * registers the diamond with DiamondManager, and the mesh stays hidden until AnimateIn grows it. A
 * laser hit marks the diamond caught, lights it and plays a pop animation. When the hit stops, the
 * diamond is removed from the caught list and goes back to its looping idle motion.
 */
using UnityEngine;

public class Diamond : EntityBase 
{
    public GameObject mesh;
    public GameObject meshGlow;
	public Collider collider;
	public ParticleSystem RayFXFirstHit;
    public ParticleSystem RayFXIdle;

	/// <summary>
	/// Cleared at the start of each frame, before the base update runs.
	/// </summary>
	bool Diamondhit;
	
	// Use this for initialization
	void Start () {
		mesh.transform.localScale = new Vector3(0,0,0);
		// A diamond counts toward the level total only once its Start has run.
		DiamondManager.instance.RegisterDiamond(this);
		RayFXFirstHit.gameObject.SetActive(false);
	}

    protected override void Update()
    {
		Diamondhit = false;
        base.Update();
    }

    public override void LaserHit(ArcReactorHitInfo hit)
    {
        Sounds.Instance.Play(Sounds.Instance.SFXDiamondCatch);
        meshGlow.SetActive(true);  
        // The manager may end the level inside this call if this was the last uncaught diamond.
        DiamondManager.instance.AddCaughtDiamond(this);
        RayFXFirstHit.gameObject.SetActive(true);       
		RayFXFirstHit.Play();		
		RayFXIdle.Play();
        base.LaserHit(hit);
        // Cancels the idle loop first, so its tweens don't fight the pop.
        LeanTween.cancel(mesh);
		// The pop tilts to 20 degrees in 0.1 seconds and then springs back. It rises to 1.5,
		// settles at 1.2, and scales to 1.2 before springing back to 1.
		LeanTween.rotateX(mesh, 20, 0.1f);
        LeanTween.rotateX(mesh, 0, 2f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
		LeanTween.moveLocalY(mesh, 1.5f, 0.2f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.moveLocalY(mesh, 1.2f, 1.2f).setEase(LeanTweenType.easeOutElastic).setDelay(0.21f);
        LeanTween.scale(mesh, new Vector3(1.2f, 1.2f, 1.2f), 0.1f);
        LeanTween.scale(mesh, new Vector3(1.0f, 1.0f, 1.0f), 1.4f).setEase(LeanTweenType.easeOutElastic).setDelay(0.11f);
    }

    protected override void LaserHitStop()
    {
        LeanTween.cancel(mesh);
        // Scale is forced back to 1, since the cancelled pop may have stopped partway.
        mesh.transform.localScale = new Vector3(1, 1, 1);
        meshGlow.SetActive(false);
		RayFXFirstHit.Stop();
		RayFXIdle.Stop();
        DiamondManager.instance.removeLostDiamond(this);
        base.LaserHitStop();
        IdleAnimation();
    }

    void IdleAnimation()
    {
		RayFXIdle.Play();
        // Cancelling first keeps restarts from stacking two idle loops.
        LeanTween.cancel(mesh);
        LeanTween.moveLocalY(mesh, 1.2f, 4).setEase(LeanTweenType.easeOutQuad);
        LeanTween.moveLocalY(mesh, 1f, 5).setEase(LeanTweenType.easeOutQuad).setDelay(5.01f);
        LeanTween.rotateY(mesh, 180, 10).setDelay(0.01f);
        // One cycle lasts about 20 seconds: a 4-second rise, a fall after 5 seconds, then two
        // 10-second half turns. Completion restarts the cycle.
        LeanTween.rotateY(mesh, 360, 10).setDelay(10.02f).setOnComplete(IdleAnimation);
    }

    /// <summary>
    /// Called by name through Invoke from DiamondManager, so renaming it breaks the stagger.
    /// </summary>
    public void AnimateIn()
    {
		RayFXIdle.Play();
        LeanTween.cancel(mesh);
        LeanTween.rotateX(mesh, 20, 0.1f);
        LeanTween.rotateX(mesh, 0, 2f).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
        LeanTween.moveLocalY(mesh, 1.5f, 0.2f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.moveLocalY(mesh, 1.2f, 1.2f).setEase(LeanTweenType.easeOutElastic).setDelay(0.21f);
        LeanTween.scale(mesh, new Vector3(1.2f, 1.2f, 1.2f), 0.4f);
        LeanTween.scale(mesh, new Vector3(1.0f, 1.0f, 1.0f), 1.4f).setEase(LeanTweenType.easeOutElastic).setDelay(0.41f).setOnComplete(IdleAnimation);
    }
}
