/*
 * When an object tagged Sheep hits this collider, that sheep runs away from this bumper's
 * position.
 */
using UnityEngine;

public class Bumper : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        GameObject other = collision.gameObject;
        if (other.tag == "Sheep")
        {
            other.GetComponent<Sheep>().RunFromPlane(this.transform.position);
        }
    }
}
