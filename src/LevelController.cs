/*
 * Runs one level's flow. Start reads the timer's starting count and finds the Dog, and on tutorial
 * levels it keeps the level paused until EndTutorial is called. Each frame starts a delayed
 * VictoryCheck, which invokes Failure or, once victory_blockers falls below one, Victory, the
 * score display and a jingle. Barks, counted sheep and elapsed time are added up for Score, which
 * hands the parts to ScoreScript. SwapCam flips between the dog view and the map view and toggles
 * the pause with them. RespawnSheepNum is a count shared with the spawners and the sprinkler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
    public Camera dogCam;
    public GameObject mapCam;
    public GameObject UI;
    /// <summary>
    /// Victory starts once this is below 1, and displayRemaining counts up toward it.
    /// </summary>
    public int victory_blockers;
    public float jumpTime = 1f;
    public float jumpSpeed = 15f;
    public float score;
    [TooltipAttribute("set score mult")]
    private int timeScoreValue = -1;
    [TooltipAttribute("set score mult")]
    private int sheepScoreValue = 100;
    private float timer;
    private float initialTime;
    public Timer GameTimer;
    [TooltipAttribute("SELECT THIS FOR TUTORIAL LEVELS")]
    public bool START_PAUSED;
    private bool END_TUTORIAL;
    private bool victoryStarted;

    public UnityEvent Victory;

    public UnityEvent Failure;

    public bool barking;
    /// <summary>
    /// Sheep waiting to respawn: spawners claim one at a time by decrementing it, and other scripts
    /// add to it.
    /// </summary>
    public int RespawnSheepNum;

    private GameObject dogObject;
    private Dog dog;
    [TooltipAttribute("set score mult")]
    private int barkScoreValue;
    private int scoreBarks;
    private int scoreTime;
    private int scoreSheep;
    public AudioSource endOfLevelJingle;

    void Start()
    {
        initialTime = GameTimer.GetCount();

        // Takes the first object tagged Dog; the index throws if the scene has none.
        dogObject = GameObject.FindGameObjectsWithTag("Dog")[0];
        dog = dogObject.GetComponent<Dog>();

        // Clears any pause first, so the tutorial branch below is the only thing that can leave
        // the level paused.
        gameObject.GetComponent<Pause>().UnpauseTime();
        Debug.Log(victory_blockers);
        mapCam.gameObject.SetActive(false);

        // Tutorial levels start paused with the HUD canvas and pause button hidden; Update brings
        // them back after EndTutorial.
        if (START_PAUSED)  
        {
            GetComponent<Pause>().PauseToggle();
            GameObject.Find("UI").transform.Find("Canvas").gameObject.SetActive(false);
            GameObject.Find("UI").transform.Find("Pauseprefab").Find("Canvas").Find("PauseButton").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// One flag per slot, set in order by displayRemaining; there are only 8 slots.
    /// </summary>
    bool[] displaySheep = new bool[8];

    public void EndTutorial() 
    {
        END_TUTORIAL = true;
    }
    void Update()
    {
        // Clearing END_TUTORIAL makes this run once per EndTutorial call, while START_PAUSED stays
        // true.
        if (START_PAUSED && END_TUTORIAL)
        {
            GetComponent<Pause>().PauseToggle();
            GameObject.Find("UI").transform.Find("Canvas").gameObject.SetActive(true);
            GameObject.Find("UI").transform.Find("Pauseprefab").Find("Canvas").Find("PauseButton").gameObject.SetActive(true);
            END_TUTORIAL = false;
        }
        // VictoryCheck reads this field when its 0.5 s wait ends, so it sees the latest count and
        // not the count from when it started.
        timer = GameTimer.count;
        // Starts a new check every frame, so many checks overlap; Failure can fire again on later
        // frames, Victory only once.
        StartCoroutine("VictoryCheck");
        displayRemaining();
    }

    public IEnumerator VictoryCheck()
    {
        yield return new WaitForSeconds(.5f);

        if (timer < -10f)
        {
            // The map view keeps the game paused and hides the HUD, so the view is switched back
            // before Failure.
            if (mapCam.gameObject.activeInHierarchy == true)
                SwapCam();
            Failure.Invoke();
        }
        else if (victory_blockers < 1 && !victoryStarted)
        {
            // The extra delay lets the last sheep settle before the HUD hides; victoryStarted keeps
            // the later checks from invoking Victory again.
            victoryStarted = true;
            yield return new WaitForSeconds(1.5f);
            GameObject.Find("UI").transform.Find("Canvas").gameObject.SetActive(false);
            GameObject.Find("UI").transform.Find("Pauseprefab").Find("Canvas").Find("PauseButton").gameObject.SetActive(false);
            Victory.Invoke();
            this.Score();
            endOfLevelJingle.Play();
        }
    }

    /// <summary>
    /// Ignored while paused; otherwise queues a bark on the dog and counts it for Score.
    /// </summary>
    public void SetBarkingTrue()
    {
        if (GetComponent<Pause>().isPaused)
            return;
        barking = true;
        dog.barkQeued = true;
        scoreBarks += 1;
    }

    public void SetBarkingFalse()
    {
        barking = false;
        dog.barkQeued = false;
    }

    public void SwapCam()
    {
        // While paused with the dog view showing, the map cannot be opened; the map view is paused
        // too, but it can still be closed.
        if (GetComponent<Pause>().isPaused)
        {
            if (dogCam.gameObject.activeInHierarchy)
            {
                return;
            }
        }
        // Each line flips its state, so these calls must stay together: entering the map pauses,
        // and leaving it unpauses.
        mapCam.gameObject.SetActive(!mapCam.gameObject.activeInHierarchy);
        dogCam.gameObject.SetActive(!dogCam.gameObject.activeInHierarchy);
        pauseButton.SetActive(!pauseButton.activeInHierarchy);
        Debug.Log(!pauseButton.activeInHierarchy);
        UI.SetActive(!UI.activeInHierarchy);
        GetComponent<Pause>().PauseToggle();
    }

    public int Score()
    {
        // With timeScoreValue -1, initialTime 0 and count 75.4, scoreTime is (0 - 75) * -1 = 75,
        // so the time part is 0 - 75 = -75; with 3 sheep the total is 300 - 75 = 225.
        scoreTime = ((int)initialTime - (int)GameTimer.count) * timeScoreValue;
        // Passes the total, the time part and the sheep part; ScoreScript reads the negative time
        // part as a penalty when it checks its star limits.
        gameObject.GetComponent<ScoreScript>().ShowScore((scoreBarks * barkScoreValue) + (scoreSheep * sheepScoreValue) + ((int)initialTime * timeScoreValue - scoreTime), (int)initialTime * timeScoreValue - scoreTime, scoreSheep * sheepScoreValue);
        return (scoreBarks * barkScoreValue) + (scoreSheep * sheepScoreValue) + ((int)initialTime * timeScoreValue - scoreTime);
    }

    public void SheepScoreAdd()
    {
        scoreSheep += 1;
    }
    public GameObject pauseButton;
    int displaySheepCount = 0;
    /// <summary>
    /// Sets at most one more slot per frame until displaySheepCount reaches victory_blockers; the
    /// count only rises, so a later drop in victory_blockers does not lower it.
    /// </summary>
    private void displayRemaining()
    {
        if (displaySheepCount < victory_blockers)
        {
            displaySheepCount++;
            for (int i = 0; i < displaySheep.Length; i++)
            {
                if (displaySheep[i] == false)
                {
                    displaySheep[i] = true;
                    break;
                }
            }
        }
    }
}
