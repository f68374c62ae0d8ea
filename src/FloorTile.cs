/*
 * Tile component carrying an interactive flag, which is true by default.
 */
using UnityEngine;

public class FloorTile : MonoBehaviour {

    public bool interactive = true;
}
