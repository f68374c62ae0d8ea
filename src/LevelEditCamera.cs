/*
 * Switches its own object off in Awake, so it is inactive once play starts.
 */
using UnityEngine;

public class LevelEditCamera : MonoBehaviour
{
	private void Awake ()
	{
        gameObject.SetActive(false);
	}
	
	private void Update ()
	{
	}
}
