/*
 * Spins itself, and whenever the LevelController's RespawnSheepNum is above zero, claims one
 * sheep. After sheepSpawnDelay it launches a new sheep toward the sibling named Target at
 * sheepSpawnSpeed and starts the sheep's Jump coroutine. The busy flag allows only one pending
 * spawn per spawner. The shared count is decremented when a sheep is claimed, so other spawners
 * cannot take the same sheep.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SheepSpawner : MonoBehaviour
{
    private float sheepSpawnSpeed = 10;
    public float sheepSpawnDelay = 2;
    private float rotateSpeed = 1800;
    public float runSpeed = 3;
    Transform target;
    Quaternion rotation;
    public GameObject sheepPrefab;
    LevelController level;

    Vector2 direction;
    bool busy = false;

    void Start()
    {
        level = GameObject.FindGameObjectsWithTag("GameController")[0].GetComponent<LevelController>();
        Debug.Log(level.name);

        target = gameObject.transform.parent.Find("Target");
    }

    void Update()
    {
        Vector3 angle = transform.eulerAngles;
        // 1800 degrees per second is five full turns; the launched sheep takes whatever angle the
        // spawner has at spawn time.
        angle.z += Time.deltaTime * rotateSpeed;
        transform.eulerAngles = angle;

        if (level.RespawnSheepNum > 0 && busy == false)
        {
            busy = true;
            level.RespawnSheepNum -= 1;
            StartCoroutine("SpawnSheep");
        }
    }

    public IEnumerator SpawnSheep()
    {
        yield return new WaitForSeconds(sheepSpawnDelay);
        rotation.eulerAngles = transform.eulerAngles;
        direction = (target.position - transform.position).normalized;
        GameObject spawned = Instantiate(sheepPrefab, transform.position, rotation);
        spawned.GetComponent<Rigidbody2D>().velocity = direction * sheepSpawnSpeed;
        spawned.GetComponent<Sheep>().StartCoroutine("Jump");
        busy = false;
    }
}
