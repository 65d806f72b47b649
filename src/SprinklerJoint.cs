/*
 * Turns the object about z on each physics step by rotationSpeed degrees per second; clockwise
 * uses a negative angle.
 */
using UnityEngine;

public class SprinklerJoint : MonoBehaviour {

    public bool RotateClockwise = true;

    [Range(0f, 360f)]
    public float rotationSpeed = 20f;

    private void FixedUpdate()
    {
        if (RotateClockwise)
        {
            transform.Rotate(0, 0, -rotationSpeed * Time.deltaTime);
        }
        else
        {
            transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
        }
    }
}
