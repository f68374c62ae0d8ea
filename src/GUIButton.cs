/*
 * Base of the game's GUI buttons; it adds no behaviour of its own.
 */
using UnityEngine;

public class GUIButton : MonoBehaviour
{
}
