using UnityEngine;

/// <summary>
/// Removes a sheep on contact and asks for one respawn.
/// </summary>
public class SprinklerDeathStick : MonoBehaviour {

    //This script will be used to detect what part of the limb will destory the object.

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Sheep")
        {
            // The name "LevelController 1" has a space, unlike the one spawnManager finds.
            GameObject.Find("LevelController 1").GetComponent<LevelController>().RespawnSheepNum++;
            Destroy(collision.gameObject);
        }
    }
}
