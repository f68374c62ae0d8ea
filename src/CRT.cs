/*
 * CRT screen effect on the main camera, switched on and off through enabled; nothing is rendered here.
 */
using UnityEngine;

public class CRT : MonoBehaviour
{
}
