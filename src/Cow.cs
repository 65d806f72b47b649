/*
 * Makes a cow bolt when it hits an object tagged DogObstacles, by setting its Rigidbody2D velocity
 * and facing directly instead of applying forces.
 */
using UnityEngine;

public class Cow : MonoBehaviour
{
    [Range(0.99f, 1)]
    public float decelleration = 0.99f; // reduce if collider sizes decrease

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "DogObstacles")
        {
            // The flee target is one unit back along the cow's local up axis, so it runs opposite
            // the way that axis points.
            Vector3 runfrom = new Vector2(transform.up.x, transform.up.y);
            RunToPosition(transform.position - runfrom);
        }
    }
    public void RunToPosition(Vector2 target)
    {
        float distance = 10 + (target - GetComponent<Rigidbody2D>().position).magnitude;
        float speed = 2;
        // Farther targets give faster launches: a target 4 units away with decelleration 0.99
        // gives (10+4)/0.99/2 ≈ 7.07.
        float force = (1 / decelleration) * distance / speed;

        Vector2 direction = (target - GetComponent<Rigidbody2D>().position).normalized;

        GetComponent<Rigidbody2D>().velocity = direction * force;

        float angle = Vector2.SignedAngle(Vector2.right, direction);
        Vector3 rotation = new Vector3(0, 0, angle + 180);
        transform.eulerAngles = rotation;
    }

}
