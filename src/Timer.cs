/*
 * Counts elapsed seconds upward from 0 and writes them as mm:ss on the HUD and map texts. It also
 * fades the night overlay during the first second and plays a tick sound near each whole minute.
 * setTimer is invoked at start and every frame. GoToMenu returns to the main menu with the level
 * select flag set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class Timer : MonoBehaviour {

    public UnityEvent setTimer;
    public Text displayText;
    public Text displayTextMap;
    public GameObject NightScreen;
    private float maxAlphaChange = 200f;
    float alpha;
    float alphaTick;
    public float count;
    private float initialTime;
    public ParticleSystem countParticle;
    public float sheepNum;
    private bool soundTrigger;

    void Start()
    {
        count = 0;
        initialTime = count;

        setTimer.Invoke();

        alphaTick = maxAlphaChange / (1);
    }
    
    bool newSound = true;
    void Update ()
    {
        count += Time.deltaTime;
        setTimer.Invoke();

        DisplayCount(count);



        // True within 0.05 s after each minute mark past 5 s. countTick then plays once and keeps
        // newSound false for 1 s, which is longer than that window, so each mark sounds once.
        if (count%60 < .05 && count > 5)
        {
            soundTrigger = true;
        }

        if (count < 120)
        {
            // With alphaTick 200, alpha is 200 at count 0, 100 at 0.5 and 0 at 1.
            alpha = (alphaTick) * (1 - count);
            Color nightColor = NightScreen.GetComponent<SpriteRenderer>().color;
            nightColor.a = alpha / 255f;
            NightScreen.GetComponent<SpriteRenderer>().color = nightColor;
        }

        if (soundTrigger)
        {
            if (newSound)
            {
                StartCoroutine("countTick");
                
            }
            
        }
    }

    IEnumerator countTick()
    {
            newSound = false;
            gameObject.GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(1f);
            newSound = true;
            soundTrigger = false;
    }

    public void GoToMenu()
    {
        GAMECOMMON.g_backToLevelSelect = true;
        SceneManager.LoadScene("Mainmenu");
    }

    void DisplayCount(float count)
    {
        // A count of 125.7 seconds gives 2 and 5, shown as 02:05.
        float minutes = Mathf.FloorToInt(count / 60);
        float seconds = Mathf.FloorToInt(count % 60);
        if (displayText.gameObject.activeInHierarchy)
        {
            displayText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
        if (displayTextMap.gameObject.activeInHierarchy)
        {
            displayTextMap.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
    }
    public float GetCount()
    {
        return count;
    }
}
