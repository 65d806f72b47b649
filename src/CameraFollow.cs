/*
 * Keeps this object over the Dog's x/y position every frame, clamped to the rectangle between two
 * marker objects, and keeps its own z.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    // The target we are following
    private Dog dog;

    // Clamps object between points
    public GameObject bottomLeft;
    public GameObject topRight;
    float xMin;
    float xMax;
    float yMin;
    float yMax;

    private void Start()
    {
        dog = (Dog)FindObjectOfType(typeof(Dog));

        // The bounds are read once here, so moving the markers later has no effect.
        xMin = bottomLeft.transform.position.x;
        yMin = bottomLeft.transform.position.y;
        xMax = topRight.transform.position.x;
        yMax = topRight.transform.position.y;
    }

    void Update()
    {
        Vector2 dog_pos = new Vector2(dog.transform.position.x, dog.transform.position.y);


        // Each axis is clamped on its own: with xMax 10, a dog at x 12 holds the camera at x 10
        // while y still follows.
        if (dog_pos.x > xMax) { dog_pos.x = xMax; }
        if (dog_pos.x < xMin) { dog_pos.x = xMin; }
        if (dog_pos.y > yMax) { dog_pos.y = yMax; }
        if (dog_pos.y < yMin) { dog_pos.y = yMin; }


        transform.position = new Vector3(dog_pos.x, dog_pos.y, transform.position.z);
    }
    
    }
