/*
 * At start, asks the assigned spawner to spawn at this object's position.
 */
using UnityEngine;

public class test : MonoBehaviour {

    public EntitySpawner spawner;
	// Use this for initialization
	void Start () {
        spawner.Spawn(transform.position);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
