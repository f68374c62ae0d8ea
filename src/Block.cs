/*
 * A block in a level. Its collider stops the laser; it adds no behaviour of its own.
 */
using UnityEngine;

public class Block : MonoBehaviour
{
}
