using UnityEngine;

/// <summary>
/// Shuttles between its start and end_flag at planeSpeed, like Cropduster. The flag is only a
/// placement marker.
/// </summary>
public class Tractor : MonoBehaviour
{

    // enter at pos_start and exit at pos_end
    Vector2 pos_start;
    Vector2 pos_end;
    public GameObject end_flag;
    public float planeSpeed = 5f;
    public Vector2 direction;
    Vector2 target;

    // Start is called before the first frame update
    void Start()
    {
        pos_start = GetComponent<Rigidbody2D>().position;
        pos_end = end_flag.GetComponent<Rigidbody2D>().position;
        // The position is copied first. After this the flag is gone and only pos_end holds the
        // route end.
        Destroy(end_flag);
        target = pos_end;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 position = GetComponent<Rigidbody2D>().position;
        direction = (target - position).normalized;
        GetComponent<Rigidbody2D>().velocity = planeSpeed * direction;
        // without this velocity moves orthogonal to facing
        float angle = Vector2.SignedAngle(Vector2.right, direction);
        // The -90 points transform.up along the motion.
        Vector3 rotation = new Vector3(0, 0, angle - 90);
        transform.eulerAngles = rotation;

        // reverse direction at ends
        if (position.x > target.x - 0.5f && position.x < target.x + 0.5f && position.y > target.y - 0.5f && position.y < target.y + 0.5f)
        {
            // Reached once inside ±0.5 of the target per axis. Exact comparison works since target
            // only holds pos_end or pos_start.
            if (target == pos_end)
            {
                target = pos_start;
            }
            else
            {
                target = pos_end;
            }

        }
    }
}
