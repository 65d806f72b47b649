using UnityEngine;

/// <summary>
/// Shuttles between its start position and end_flag at planeSpeed. It turns round once inside a 1
/// by 1 box (±0.5 per axis) around the target.
/// </summary>
public class Cropduster : MonoBehaviour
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
        // end_flag needs a Rigidbody2D; it is only read here and left in the scene.
        pos_end = end_flag.GetComponent<Rigidbody2D>().position;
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
            // Exact comparison is reliable because target is only ever assigned pos_end or
            // pos_start.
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
