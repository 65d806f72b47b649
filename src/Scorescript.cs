/*
 * Shows the end-of-level score. ShowScore is called from LevelController.Score; it stores the
 * total, time and sheep parts, hides the stars the time penalty does not earn, and starts
 * ScoreFade. ScoreFade and ScoreTick pass the tickComplete flag back and forth, so the three text
 * lines count up one tick at a time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScoreScript : MonoBehaviour {

    public Text displayText;
    public Text sheepScoreText;
    public Text timeScoreText;

    public int twoStarTime;
    public int threeStarTime;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    LevelController level;

    [HideInInspector()]
    public int score;
    [HideInInspector()]
    public int sheep;
    [HideInInspector()]
    public int time;

    int scoreDisplay;
    int sheepScoreDisplay;
    int timeScoreDisplay;

    bool tickComplete = true;

    // Use this for initialization
    void Start () {
        level = GameObject.FindGameObjectsWithTag("GameController")[0].GetComponent<LevelController>();
    }

    public void ShowScore(int totalScore, int TimeScore, int SheepScore)
    {
        sheep = SheepScore;
        time = TimeScore;
        score = totalScore;

        // TimeScore is negative, so -TimeScore is the penalty in seconds: with -75 and a
        // twoStarTime of 60, star2 is hidden. star1 is always kept.
        if (-TimeScore > twoStarTime)
        {
            star2.SetActive(false);
        }
        if (-TimeScore > threeStarTime)
        {
            star3.SetActive(false);
        }
        StartCoroutine("ScoreFade");
    }

    private IEnumerator ScoreFade()
    {
        // Runs one tick per point of the largest line, and at least once, so each line reaches
        // its value; ticks that add 5 overshoot, and the clamps below stop that.
        for (int i = 0; i < Mathf.Max(score, sheep, -time, 1); i++)
        {
            yield return new WaitUntil(() => tickComplete == true);
            StartCoroutine("ScoreTick");
            tickComplete = false;
            scoreDisplay = Mathf.Clamp(scoreDisplay, 0, score);
            sheepScoreDisplay = Mathf.Clamp(sheepScoreDisplay, 0, sheep);
            // time is negative, so it is the lower bound and 0 is the upper bound.
            timeScoreDisplay = Mathf.Clamp(timeScoreDisplay, time, 0);
            if (displayText.gameObject.activeInHierarchy)
            {
                displayText.text = string.Format("Total Score {0000000}", scoreDisplay);
                sheepScoreText.text = string.Format("Sheep Score {0000000}", sheepScoreDisplay);
                timeScoreText.text = string.Format("Time Penalty {0000000}", -timeScoreDisplay);
            }
        }


    }

    private IEnumerator ScoreTick()
    {
        // Steps by 5 while more than 100 points remain and then by 1, so large totals finish
        // sooner; the other two lines always step by 1.
        if ((score - scoreDisplay) > 100)
        {
            scoreDisplay += 5;
        }
        else
        {
            scoreDisplay += 1;
        }
        timeScoreDisplay -= 1;
        sheepScoreDisplay += 1;
        // Waits until at least the next frame before releasing ScoreFade, and uses real time so
        // timeScale does not affect it.
        yield return new WaitForSecondsRealtime(0f);
        tickComplete = true;
    }

}
