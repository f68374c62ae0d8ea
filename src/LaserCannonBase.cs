/*
 * Every frame, even in the editor, sets this base's Y rotation from the linked cannon's rotation.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LaserCannonBase : MonoBehaviour {
	public GameObject cannon;


	void Update () {
	
		if (cannon != null) {
			gameObject.transform.rotation = Quaternion.Euler (0, Mathf.Round(-cannon.transform.eulerAngles.y), 0);
		}
	}
}
