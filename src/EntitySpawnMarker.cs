/*
 * Highlight marker placed on the touched floor tile. Collapse shrinks both guide lines to scale 1
 * in 0.4 seconds, then hides them and starts a looping pulse on the idle object. Show activates
 * the object and sets the flag, and Hide deactivates the whole object.
 */
using UnityEngine;

public class EntitySpawnMarker : MonoBehaviour {
    public GameObject lineHorisontal;
    public GameObject lineVertical;
    public GameObject idle;
    private bool isShowing;
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

    public void Show()
    {
        gameObject.SetActive(true);
        isShowing = true;
    }

    public void SetPos(Vector3 pos)
    {
        transform.position = pos;
    }

    public void Collapse()
    {
        LeanTween.cancel(lineHorisontal);
        // The horizontal line shrinks along x and the vertical line along z.
        LeanTween.scaleX(lineHorisontal, 1f, 0.4f).setEase(LeanTweenType.easeOutQuad);
		
        LeanTween.cancel(lineVertical);
        LeanTween.scaleZ(lineVertical, 1f, 0.4f).setEase(LeanTweenType.easeOutQuad).setOnComplete(CollapsedComplete);
    }

    public void CollapsedComplete()
    {
        lineHorisontal.SetActive(false);
        lineVertical.SetActive(false);

        Idle();
    }

    public void Idle()
    {
    LeanTween.cancel(idle);
	// Fades to 0.2 and back to 1 over 1.2 seconds in total, and completion restarts the pulse.
	LeanTween.alpha(idle, 0.2f, 0.6f).setEase(LeanTweenType.easeOutQuad);
	LeanTween.alpha(idle, 1f, 0.6f).setEase(LeanTweenType.easeOutQuad).setDelay(0.6f).setOnComplete(Idle);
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
