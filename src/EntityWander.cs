using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wanders by picking a new heading every setChangeDirectionTimer to twice that many seconds. It
/// sets velocity along transform.up and lets it decay in between.
/// </summary>
public class EntityWander : MonoBehaviour
{

    public float constSpeed = 1;
    [Range(0, 4)]
    public float rotateSpeed = 20f;
    [Range(0, 1)]
    public float deceleration = 0.998f;

    public float setChangeDirectionTimer = 5f;

    private Rigidbody2D rb;
    /// <summary>
    /// True while a RandomizeDirection coroutine is pending; FixedUpdate starts a new one whenever
    /// it is false.
    /// </summary>
    private bool rotating;
    private Quaternion targetRotation;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rotating = true; // to start wander
        StartCoroutine("RandomizeDirection");
    }

    void FixedUpdate()
    {
        // Each step keeps 1 - deceleration * dt of the speed. With 0.998 and 0.02 s that is about
        // 98%.
        rb.velocity *= (1 - deceleration * Time.deltaTime); // fast movement over hitboxes and stacking sheep
        if (!rotating)
        {
            rotating = true;
            StartCoroutine("RandomizeDirection"); //keep sheep roaming
        }
    }
    IEnumerator RandomizeDirection()
    {

        // save original angle on z axis
        
        Quaternion rotation = transform.rotation;
        rotation.z = -rotation.z - Random.rotation.z;
        targetRotation = rotation;
        yield return new WaitForSeconds(Random.Range(setChangeDirectionTimer,2* setChangeDirectionTimer));
        rotating = false;
        this.gameObject.transform.rotation = targetRotation;
        rb.velocity = transform.up * constSpeed;
    }


    /// <summary>
    /// Any untagged hit stops the entity and cancels the pending turn. Clearing rotating lets the
    /// next FixedUpdate start a fresh one.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag== "Untagged")
        {
            rb.velocity *= 0f; // wild movement at collision fixed in this way
            StopAllCoroutines();
            rotating = false;
            Vector3 newdirection = new Vector3 (0, 0, 180);
            gameObject.transform.Rotate(newdirection);
            targetRotation = gameObject.transform.rotation;
        }
    }

}
