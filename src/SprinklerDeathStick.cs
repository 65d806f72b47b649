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
            GameObject.Find("LevelController1").GetComponent<LevelController>().RespawnSheepNum++;
            Destroy(collision.gameObject);
        }
    }
}
