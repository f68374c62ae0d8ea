/*
 * Forwards ArcReactorTouch from this collider to its parent object; the method is virtual for
 * subclasses.
 */
using UnityEngine;

public class WarpOutLaserCollider : MonoBehaviour{


	void Start(){
	}

	void Update () {
		
	}

	public virtual void ArcReactorTouch (ArcReactorHitInfo hit) {
        gameObject.transform.parent.SendMessage("ArcReactorTouch", hit);
	}
}
