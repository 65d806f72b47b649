/*
 * Copies the tracker's x/y onto this object every physics step and keeps this object's own z.
 */
using UnityEngine;

public class CameraFollowObject : MonoBehaviour {
    public GameObject tracker;

	private void FixedUpdate()
    {
        Vector2 position = tracker.transform.position;
        transform.position = new Vector3(position.x, position.y,
        transform.position.z);
    }
}
