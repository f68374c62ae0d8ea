/*
 * A mirror entity. When a hint index is set, it places a hint at its position on start. On each
 * laser hit it spawns pooled sparks at the hit point and plays the mirror sound at a slightly
 * random pitch.
 */
using UnityEngine;

public class Mirror : EntityBase {
	public int hintIndex;
	public Hint hintPrefab;

    public ParticleSystem FXSparksMirrorHitPrefab;


	int angleIndex = 0;
	float angle = 0;

	bool mouseIsDownOnMirror;



	// Use this for initialization
	protected void Start () {
		// Any hintIndex of 0 or more creates the hint; the field is then replaced by the spawned
		// instance.
		if (hintIndex >= 0) {
			hintPrefab = Instantiate (hintPrefab);
			hintPrefab.transform.position = transform.position;
		}
	}

    public override void LaserHit(ArcReactorHitInfo hit)
    {
        ParticleSystem fx = FXSparksMirrorHitPrefab.Spawn(hit.raycastHit.point);
        // Sparks face opposite the hit collider: its Y angle plus 180 degrees, so 30 gives 210.
        fx.transform.localEulerAngles = hit.raycastHit.collider.transform.eulerAngles;
        fx.transform.rotation = Quaternion.AngleAxis(fx.transform.localEulerAngles.y + 180, Vector3.up);

		Sounds.Instance.Play (Sounds.Instance.SFXMirrorHit, true);
    }
}
