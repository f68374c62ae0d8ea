/*
 * Crosshair marker made of two lines. Show resets them to full length and activates everything.
 * Collapse shrinks both to scale 1 and then hides the lines, while the marker object itself stays
 * active until Hide.
 */
using UnityEngine;

public class PositionMarker : MonoBehaviour {
    public GameObject lineHorisontal;
    public GameObject lineVertical;
    private bool isShowing;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

    public void Show()
    {
        // Cancelling first keeps a collapse that is still running from shrinking the lines again.
        LeanTween.cancel(lineHorisontal);
        // Both lines use x as their length axis, so both are set to 35 in x.
        lineHorisontal.transform.localScale = new Vector3(35, 1, 1);

        LeanTween.cancel(lineVertical);
        lineVertical.transform.localScale = new Vector3(35, 1, 1);
        gameObject.SetActive(true);
        lineHorisontal.SetActive(true);
        lineVertical.SetActive(true);
        isShowing = true;
    }

    public void SetPos(Vector3 pos)
    {
        transform.position = pos;
    }

    public void Collapse()
    {
        LeanTween.cancel(lineHorisontal);
        LeanTween.scaleX(lineHorisontal, 1f, 0.4f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.cancel(lineVertical);
        LeanTween.scaleX(lineVertical, 1f, 0.4f).setEase(LeanTweenType.easeOutQuad).setOnComplete(CollapsedComplete);
    }

    public void CollapsedComplete()
    {
        lineHorisontal.SetActive(false);
        lineVertical.SetActive(false);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        isShowing = false;
    }

    public bool IsShowing
    {
        get { return isShowing; }
    }
}
