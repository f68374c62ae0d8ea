/*
 * Pinch gesture on the camera. Pinching in restores the perspective view, field of view and
 * position saved in Start. Spreading switches to an orthographic view at size 12 with the camera
 * moved to z equal to -1.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour
{
	public float perspectiveZoomSpeed = 0.1f;
	private Vector3 defaultPos;
	private float defaultFOV;
	
	// Use this for initialization
	void Start () {
	    defaultPos = GetComponent<Camera>().transform.position;
        defaultFOV = GetComponent<Camera>().fieldOfView;
	}
	
	// Update is called once per frame
	void Update () {
	    if (Input.touchCount == 2)
	    {
	        Touch t1 = Input.GetTouch(0);
	        Touch t2 = Input.GetTouch(1);

	        // Position minus this frame's movement gives each touch's position on the previous
	        // frame.
	        Vector2 halfTouch1 = t1.position - t1.deltaPosition;
	        Vector2 halfTouch2 = t2.position - t2.deltaPosition;

	        float prevTouchDeltaMag = (halfTouch1 - halfTouch2).magnitude;
	        float touchDeltaMag = (t1.position - t2.position).magnitude;

	        // Positive when the fingers moved closer. For example, 200 pixels apart last frame and
	        // 185 now gives 15.
	        float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

	        // The 10-pixel margin keeps small jitter from switching the view.
	        if (deltaMagnitudeDiff > 10)
	        {
                this.GetComponent<Camera>().fieldOfView = defaultFOV;
                this.GetComponent<Camera>().orthographic = false;
                GetComponent<Camera>().transform.position = defaultPos;
            }

	        if (deltaMagnitudeDiff < -10)
	        {
	            Vector3 pos = GetComponent<Camera>().transform.position;
	            pos.z = -1;
                GetComponent<Camera>().transform.position = pos;
                this.GetComponent<Camera>().orthographic = true;
	            this.GetComponent<Camera>().orthographicSize = 12;
	        }

	    }
	}
}
