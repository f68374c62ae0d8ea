/*
 * Marks the camera pan button of the game controls; the press itself is handled by GameControlsGUI.
 */
using UnityEngine;

public class ButtonCameraPan : MonoBehaviour
{
}
