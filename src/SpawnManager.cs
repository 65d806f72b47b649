/*
 * Each frame while LevelController1's RespawnSheepNum is above zero, spawns one sheep at the
 * spawner, moving along its right axis at sheepSpeed, and decrements the count; a backlog of 3
 * empties in three frames.
 */
using UnityEngine;

public class spawnManager : MonoBehaviour
{
    public float sheepSpeed = 4;
    public GameObject sheep;

    public GameObject sheepSpawner;

    void SpawnSheep()
    {

        GameObject spawned = Instantiate(sheep, sheepSpawner.transform.position, sheepSpawner.transform.rotation);
        spawned.GetComponent<Rigidbody2D>().velocity = sheepSpawner.transform.right * sheepSpeed;
        GameObject.Find("LevelController1").GetComponent<LevelController>().RespawnSheepNum -= 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.Find("LevelController1").GetComponent<LevelController>().RespawnSheepNum > 0)
        {
            SpawnSheep();
        }

    }
}
