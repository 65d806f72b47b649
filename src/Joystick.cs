/*
 * Turns a touch or the mouse into a virtual stick. Each physics step it looks for a touch in the
 * left two-thirds of the screen, moves this knob to that point in world space and writes the
 * knob's offset from the parent's position into the Dog's joystick field. With no such touch the
 * knob snaps back and the dog gets a zero vector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour
{

    private float radius = 2;
    private bool touchStart = false;

    private Vector2 mousePos;
    private bool touchscreen = false;
    private Vector2 center;
    private GameObject dogObject;
    private Dog dog;
    private Vector2 zero = new Vector2(0,0);
    private bool isUsingStick = false; 
    private Touch leftTouch;

    private void Start()
    {
        center = transform.position;
        dogObject = GameObject.FindGameObjectsWithTag("Dog")[0];
        dog = dogObject.GetComponent<Dog>();
    }
    private void Update()
    {

    }
    private void FixedUpdate()
    {
        touchStart = false;
        if (Input.touchCount > 0)
        {
            touchscreen = true;
            int num_taps = Input.touchCount;
            for (int i = 0; i < num_taps; i++)
            {
                Touch tap = Input.GetTouch(i);
                // Screen.width / 1.5 marks the left two-thirds. If several touches are there, the
                // last one in index order wins.
                if (tap.position.x < Screen.width / 1.5)
                {
                    touchStart = true;
                    leftTouch = Input.GetTouch(i);
                    Debug.Log(leftTouch.position);
                }
            }
        }
        // No touch, or touches on the right-hand area only, lets go of the stick.
        if (!touchStart)
        {
            transform.position = center;
            DogController(new Vector2(0, 0));
            isUsingStick = false;
            touchscreen = false;
        }

        // The centre follows the parent each step, so the stick stays in place relative to a
        // moving camera.
        center = transform.parent.position;

        if (touchStart)
        {
            if (touchscreen)
            {
                mousePos = Camera.main.ScreenToWorldPoint(leftTouch.position);
            }
            else
            {
                mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            float dist = (mousePos - center).magnitude;
            
            if (dist < radius)
            {
                // Inside the radius the offset is also multiplied by dist/radius, so small pushes
                // are damped: dist 1 with radius 2 sends an offset of length 0.5.
                float scale = dist / radius; // scale radius differnet
                transform.position = mousePos;
                DogController((mousePos - center) * scale);
                isUsingStick = true;
                
                return;
            }
            // Once the stick is held, dragging past the radius still steers with the raw offset.
            // Dog normalizes any length above 1.
            if (isUsingStick)
            {
                transform.position = mousePos;
                DogController(mousePos - center);
                return;
            }
            touchStart = false;
                DogController(Vector2.zero);
        }
    }

    void DogController(Vector2 velocity)
    {
        dog.GetComponent<Dog>().joystick = velocity;
    }
}
