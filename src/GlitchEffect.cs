/*
 * Glitch effect on the main camera. MainCamera switches it on and tweens its intensity.
 */
using UnityEngine;

public class GlitchEffect : MonoBehaviour
{
	public float intensity;
}
