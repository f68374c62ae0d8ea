/*
 * Forwards ArcReactorHit from this collider to its parent object via SendMessage.
 */
using UnityEngine;

public class WarpInLaserCollider : MonoBehaviour{


	void Start(){
		
	}

	void Update () {
	
	}

 
	public void ArcReactorHit (ArcReactorHitInfo hit) {
		gameObject.transform.parent.SendMessage("ArcReactorHit", hit);
	}
		
}
