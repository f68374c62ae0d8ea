/*
 * Pans the camera with a two-finger drag, following only the second touch. When that finger lifts
 * after a fast last step, the camera coasts on with a short eased tween. PanEnable and PanDisable
 * gate the dragging, and PanDisable also cancels any coast in progress.
 */
using UnityEngine;

public class MainCameraPan : MonoBehaviour
{
	private bool panEnabled;
    private Vector2 lastPositionTouch;
	private Vector2 deltaMouse;
	private Vector3 lastPositionMouse;

    /// <summary>
    /// Previous position minus current position, so the camera moves opposite to the finger.
    /// </summary>
    private Vector3 deltaTouch;
	private float distance;
	/// <summary>
	/// World units per pixel: a 100-pixel drag moves the camera 1.9 units.
	/// </summary>
	float mouseSensitivity = 0.019f;
	
	public void PanEnable ()
	{
		panEnabled = true;
	}
	
	public void PanDisable ()
	{
		LeanTween.cancel (gameObject);
		panEnabled = false;
	}
	
	void Update ()
	{
	    if (panEnabled)
	    {
	        if (Input.touchCount == 2)
	        {
                if (Input.GetTouch(1).phase == TouchPhase.Began)
                {
                    lastPositionTouch = Input.GetTouch(1).position;
                }
	        }

            if (Input.touchCount == 2)
	        {
                if (Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    deltaTouch = lastPositionTouch - Input.GetTouch(1).position;
                    // Translate works in the camera's local space, and screen y maps to local z.
                    transform.Translate(deltaTouch.x * mouseSensitivity, 0, deltaTouch.y * mouseSensitivity);
                    // Holds the pixel length of this frame's step, which later sets the coast
                    // strength.
                    distance = Vector2.Distance(lastPositionTouch, Input.GetTouch(1).position);
                    lastPositionTouch = Input.GetTouch(1).position;
                }
	        }
	    }

	    if (Input.touchCount == 2)
        {
            // Example: a last step of 40 pixels coasts 4 units along the drag direction in 0.5
            // seconds. A step of 20 pixels or less does not coast.
            if (Input.GetTouch(1).phase == TouchPhase.Ended && distance > 20)
            {
                LeanTween.cancel(gameObject);
                LeanTween.moveX(gameObject, gameObject.transform.position.x + deltaTouch.normalized.x * (distance * 0.1f), 0.5f).setEase(LeanTweenType.easeOutQuad);
                LeanTween.moveZ(gameObject, gameObject.transform.position.z + deltaTouch.normalized.y * (distance * 0.1f), 0.5f).setEase(LeanTweenType.easeOutQuad);
                // Cleared so that one release produces only one coast.
                distance = 0;

            }
	    }
	}
}
