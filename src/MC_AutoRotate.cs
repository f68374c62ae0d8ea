/*
 * Spins the object each frame by the rotation vector, read as degrees per second on each axis.
 */
using UnityEngine;

public class MC_AutoRotate : MonoBehaviour

{
    public Vector3 rotation;

    private void Update()
    {
        transform.Rotate(rotation * Time.deltaTime);
    }
}
