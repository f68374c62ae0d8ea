/*
 * Snaps a point to the nearest even x and z, leaving y unchanged.
 */
using UnityEngine;

public class Floor : MonoBehaviour {
    
    public Vector3 PositionInGrid(Vector3 position)
    {
        // For example, x equal to 3.2 gives 1.6, which rounds to 2, so x becomes 4.
        return new Vector3(Mathf.Round(position.x / 2) * 2, position.y, Mathf.Round(position.z / 2) * 2);
		}
}
