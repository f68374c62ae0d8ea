/*
 * Base of the level blocks; it adds no behaviour of its own.
 */
using UnityEngine;

public class Block : MonoBehaviour
{
}
