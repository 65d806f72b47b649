using UnityEngine;

/// <summary>
/// Carries no behaviour; progress is written by Menu.saveLevel through SaveSystem.
/// </summary>
public class SaveGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
