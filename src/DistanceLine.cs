/*
 * Shows a single guide line between two points, stretched along its Z axis to their distance and
 * hidden when they are two units apart or closer.
 */
using UnityEngine;

public class DistanceLine : MonoBehaviour
{
	public GameObject line;

	void Awake ()
	{
		line.SetActive (false);
	}


    private static DistanceLine _instance = null;
    public static DistanceLine Instance
    {
        get
        {
			// Looks the component up in the scene on every access, creating a new object only when
			// none exists.
			_instance = FindObjectOfType (typeof(DistanceLine)) as DistanceLine;
			if (_instance == null) {
                
				GameObject go = new GameObject("DistanceLine");
				_instance = go.AddComponent<DistanceLine>();
			}
			return _instance;
        }
    }
  
    public void SetPosition(Vector3 position1, Vector3 position2)
    {
		float distance = Vector3.Distance (position1, position2);

		// Example: points 5 apart give Z scale 5, with the line placed at position1 and facing
		// position2.
		if (distance > 2) {
			line.transform.localScale = new Vector3 (1, 1, distance);
			line.transform.position = position1;
			line.transform.LookAt (position2);
			line.SetActive (true);
		} else {
			line.SetActive (false);		
		}

    }

	public void Clear()
	{
		line.SetActive (false);
	}

}
