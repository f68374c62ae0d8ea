/*
 * Lets the player turn a selected entity in 45 degree steps. The angle is the Y angle of the
 * entity's MirrorReflector, kept between 0 and 360; the reflector eases to it.
 */
using UnityEngine;

public class EntityInteractiveRotatable : MonoBehaviour
{
	private MirrorReflector reflector;
	private float angle;

	void Awake()
	{
		reflector = GetComponentInChildren<MirrorReflector>();
		angle = Mathf.Round(reflector.transform.localEulerAngles.y);
	}

	public float Angle()
	{
		return angle;
	}

	public void RotateLeft()
	{
		RotateBy(-45);
	}

	public void RotateRight()
	{
		RotateBy(45);
	}

	private void RotateBy(float value)
	{
		// For example, 0 turned left gives 315.
		angle = Mathf.Repeat(angle + value, 360);
		reflector.RotateTo(angle);
		Sounds.Instance.Play(Sounds.Instance.SFXEnitityRotate, true);
	}
}
