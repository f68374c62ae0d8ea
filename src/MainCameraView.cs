/*
 * Moves the camera between two target transforms by blending position and rotation, and saves the
 * chosen 2D or 3D view in GameController's save data. The ready flag makes Toggle ignore calls
 * while a transition runs. Setting zoom replays the saved view at once, without animation, with
 * both target positions scaled by the zoom.
 */
using System.Collections;
using UnityEngine;

public class MainCameraView : MonoBehaviour
{
	public Transform target2D;
	public Transform target3D;
	private float transitionDuration = 0.5f;
	private bool perspective = true;
	/// <summary>
	/// Multiplies both target positions, so they scale from the world origin. A zoom of 2 doubles
	/// their distance from it.
	/// </summary>
	private float _zoom = 1.0f;
	private bool ready = true;
	
	public float zoom {
	    get { return _zoom; }
	    // Reapplies the view at once so the new zoom takes effect.
	    set { _zoom = value; SetCameraPosition();  }
	}
	
	// Initialization
	public void Awake ()
	{
	}

	private void SetCameraPosition()
    {
        if (GameController.Instance.SaveData.settings.cameraView == GameController.CameraView.View2D)
        {
            StartCoroutine(Transition2D(false));
        }
        else
        {
            StartCoroutine(Transition3D(false));
        }
    }

	public void Toggle ()
	{
		if (!ready) {
			return;
		}
		// The perspective flag reflects the last finished transition, not the saved setting.
		if (perspective) {
			PerspectiveTopCamera();
		} else {
			PerspectiveCamera();
		}
	}
	
	public void PerspectiveCamera ()
	{
		GameController.Instance.SaveData.settings.cameraView = GameController.CameraView.View3D;
		GameController.Instance.Save();
		StartCoroutine(Transition3D());
	}
	
	public void PerspectiveTopCamera ()
	{
		GameController.Instance.SaveData.settings.cameraView = GameController.CameraView.View2D;
		GameController.Instance.Save();
		StartCoroutine(Transition2D());
	}

	private IEnumerator Transition2D (bool animate = true)
	{
		ready = false;
		float t = 0.0f;
		// Starting t past the end makes the loop run once. Lerp clamps t above 1, so the camera
		// snaps straight to the 2D target.
		if (!animate) {
			t = 1.0f;
		}
		while (t <= 1.0f) {
			// At timeScale 1 the blend takes 0.5 seconds. At timeScale 0, t never advances and the
			// loop does not end.
			t += Time.deltaTime * (Time.timeScale / transitionDuration);
			transform.position = Vector3.Lerp (target3D.position * _zoom, target2D.position * _zoom, t);
			transform.rotation = Quaternion.Lerp (target3D.rotation, target2D.rotation, t);
			yield return 0;
		}
		// Acts on Camera.main, which need not be this object's camera.
		Camera.main.orthographicSize = 10.5f;
		perspective = false;
		ready = true;
	}

    private IEnumerator Transition3D(bool animate = true)
    {
		ready = false;
		// Switched to perspective before the move starts, so the blend renders in perspective.
		Camera.main.orthographic = false;
		float t = 1.0f;
		if (!animate) {
			// t starts at 0 and drops below it after one pass, which clamps to the 3D target.
			t = 0.0f;
		}
		while (t >= 0.0f) {
			t -= Time.deltaTime * (Time.timeScale / transitionDuration);
			transform.position = Vector3.Lerp (target3D.position * _zoom, target2D.position * _zoom, t);
			transform.rotation = Quaternion.Lerp (target3D.rotation, target2D.rotation, t);
			yield return 0;
		}
		Camera.main.orthographicSize = 10.5f;
		perspective = true;
		ready = true;
	}
}
