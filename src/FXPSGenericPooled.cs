/*
 * Recycles its object once the attached particle system and its children have finished playing.
 */
using UnityEngine;

public class FXPSGenericPooled : MonoBehaviour {
	ParticleSystem ps;
	// Use this for initialization
	void Start ()
	{
		ps = GetComponent<ParticleSystem> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The null check covers objects that have no ParticleSystem.
		if (ps && !ps.IsAlive () ) {
            this.Recycle();
		}
	}
	
	void onEnable ()
	{

	}
}
