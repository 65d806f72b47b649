using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Time.timeScale is rewritten every frame from isPaused, so any other change to it is overwritten
/// while this runs.
/// </summary>
public class Pause : MonoBehaviour
{
    public bool isPaused;
    private float timescale;

    // Start is called before the first frame update
    void Start()
    {
        // Speed restored on unpause; 1 is normal time.
        timescale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPaused)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = timescale;
        }
    }
    public void PauseTime()
    {
        isPaused = true;
    }
    public void UnpauseTime()
    {
        isPaused = false;
    }
    public void PauseToggle()
    {
        isPaused = !isPaused;
    }

}
