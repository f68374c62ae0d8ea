/*
 * WarpOut subclass that adds only a private flag and no behaviour.
 */
using UnityEngine;

public class WarpOutMovable : WarpOut {

	private bool mouseIsDownOn;
}
