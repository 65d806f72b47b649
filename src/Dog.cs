/*
 * Drives the player dog. FixedUpdate turns the joystick vector, which another script writes, into
 * Rigidbody2D velocity and facing, and records DogPos. Update passes movement to the Animator.
 * While a bark is queued or under way and the Animator's IsBarking flag is off, Update starts a
 * coroutine that plays one of five bark sounds at random and holds the public barking flag for 0.2
 * s, which sheep read to flee.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class Dog: MonoBehaviour
{

    public float jumpRadius = 10f; // serves no function
    float zipRange = 5f;

    public UnityEvent Bark;
    public float speed = 400f;
    public string axis = "Vertical";
    public bool barking = false;
    public Vector2 DogPos;
    public Vector3 mousePos;
    Vector2 target;
    public Vector2 joystick = new Vector2(0,0);
    public bool barkQeued = false;


    //Sound Effects
    public AudioSource dogBark;
    public AudioSource dogBark1;
    public AudioSource dogBark2;
    public AudioSource dogBark3;
    public AudioSource dogBark4;

    public SpriteRenderer spriteRenderer;
    public Sprite dogBarkSprite;
    public Sprite dogSprite;


    public int barksUsed;

    private void Update()
    {
        Animator animator = GetComponent<Animator>();
        bool isMoving = Mathf.Abs(gameObject.GetComponent<Rigidbody2D>().velocity.magnitude) > 0;
        animator.SetBool("IsRunning", isMoving);
        // StartCoroutine runs IsBarking up to its first yield at once, so IsBarking is already
        // true when this check runs on the next frame, and a second coroutine does not start
        // mid-bark.
        if ((barkQeued || barking) && animator.GetBool("IsBarking") == false)
        {
            StartCoroutine("IsBarking");
        }
       
    }

    IEnumerator IsBarking()
    {
        barking = true;
        Animator animator = GetComponent<Animator>();
        // Random.Range with int arguments leaves out the upper bound, so the value is 1 to 5, one
        // for each bark source.
        int randomNum = Random.Range(1, 6);

        if (randomNum == 1)
        {
            dogBark.PlayDelayed(0);
        }
        if (randomNum == 2)
        {
            dogBark1.PlayDelayed(0);
        }
        if (randomNum == 3)
        {
            dogBark2.PlayDelayed(0);
        }
        if (randomNum == 4)
        {
            dogBark3.PlayDelayed(0);
        }
        if (randomNum == 5)
        {
            dogBark4.PlayDelayed(0);
        }

        animator.SetBool("IsBarking", true);
        yield return new WaitForSeconds(0.2f); // length of animation
        animator.SetBool("IsBarking", false);
        barking = false;
    }
    private void FixedUpdate()
    {
        if(joystick.magnitude > 0)
        {
            // Only vectors longer than 1 are normalized, so a half-pushed stick gives half speed:
            // (0.5, 0) with speed 400 and a 0.02 s step gives a velocity of 4.
            if(joystick.magnitude*speed > speed)
            {
                joystick = joystick.normalized;
            }
            
            gameObject.GetComponent<Rigidbody2D>().velocity = joystick *speed * Time.deltaTime;
            float angle = Vector2.SignedAngle(Vector2.right, joystick);
            Vector3 rotation = new Vector3(0, 0, angle + 180);
            transform.eulerAngles = rotation;
        }
        else
        {
            // With no input the dog stops at once instead of coasting.
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        }

        DogPos = gameObject.GetComponent<Rigidbody2D>().position;
    }

    private void zipMovement(Vector2 target, float speed)
    {
        gameObject.GetComponent<Rigidbody2D>().position += (target - DogPos) *speed/100;
        if (DogPos.x > target.x + zipRange || DogPos.x > target.x - zipRange)
        {
            if (DogPos.y > target.y + zipRange || DogPos.y > target.y - zipRange)
            {
                if (barkQeued)
                {
                    DogPos = target;
                    barking = true;
                    barkQeued = false;
                }
            }
        }
    }

    IEnumerator ChangeSprite()
    {
        spriteRenderer.sprite = dogBarkSprite;
        yield return new WaitForSeconds(0.2f);
        spriteRenderer.sprite = dogSprite;
    }
}
