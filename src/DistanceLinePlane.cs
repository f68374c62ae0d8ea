/*
 * Each frame with a selection, centres this plane under the camera, 0.1 below the selected object.
 */
using UnityEngine;

public class DistanceLinePlane : MonoBehaviour
{
	void Update ()
	{
		if (EntityInteractiveController.instance.Selected) {
		transform.position = new Vector3 (Camera.main.transform.position.x, EntityInteractiveController.instance.Selected.transform.position.y - 0.1f, Camera.main.transform.position.z);
		}
	}
}
