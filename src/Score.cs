/*
 * Holds a score: update negates the dog's barksUsed and adds the timer's count once that count is
 * below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {

    public Dog dog;
    public Timer timer;

    public float score;

    private float timeLeft;
    private int barkScore;
    public float totalScore;

    void update()
    {
        timeLeft = timer.count;
        
        if (timeLeft < 0)
        {
            barkScore = dog.barksUsed * -1;
            score = barkScore + timeLeft;
        }
    }


}
