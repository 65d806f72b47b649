/*
 * Places this object vertically from a 0-to-1 scroll value. ScrollControl stores the value, and
 * each physics step maps it linearly between YStart and YEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneBehavior : MonoBehaviour
{
    // scroll on y axis

    public float scrollY;
    public float YStart;
    public float YEnd;
    private float YRange;
    void Start()
    {
        YRange = YEnd - YStart;
        gameObject.GetComponent<Pause>().UnpauseTime();
    }

    void FixedUpdate()
    {
        Vector3 pos = transform.position;
        // For example, scrollY 0.5 with YStart 0 and YEnd 10 gives y 5.
        pos.y = YStart + (YRange * scrollY);
        transform.position = pos;
        
    }
    IEnumerator waitThenMenu()
    {
        yield return new WaitForSeconds(5);
        Menu menu = new Menu();
        menu.BacktoMenu();
    }
    public void ScrollControl(float scroll)
    {
        scrollY = scroll;
    }
}
