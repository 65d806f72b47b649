/*
 * Controls one sheep. It slows by per-frame damping, flees while a dog inside its trigger barks,
 * wanders when still and left alone, and mixes colors in puddles. A trigger tagged Dog stores the
 * Dog and shows an arrow in the flee direction, and leaving that trigger clears both.
 * RunFromPlane, RunToPosition, Jump and sheepDie are public. The LevelController found in Start
 * supplies the jump speed and counts respawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sheep : MonoBehaviour
{
    // sprite accessor
    SpriteRenderer spriteRenderer;
    // prefab for sprites
    public Sprite red;
    public Sprite blue;
    public Sprite yellow;
    public Sprite orange;
    public Sprite purple;
    public Sprite green;
    public Sprite pink;
    
    /// <summary>
    /// Used as a per-second damping rate in Update. RunToPosition also divides by it, so smaller
    /// values give faster launches.
    /// </summary>
    [Range(0,1)]
    public float decelleration = 0.9999f; // reduce if collider sizes decrease
    
    public float jumpscale = 1.1f;
    public float ArrowOffset = 1f;
    public float arrowSize = 5f;
    public float jumpTime = 3.0f;
    public float m_startledSpeed = 15f;



    // color data
    public string string_color;

    public AudioSource sheepMove;
    public AudioSource sheepNoMove;
    // data to end game
    LevelController level;
    bool isDead;

    // wander data
    public Dog dog;
    float m_JumpSpeed;
    bool radiantAI = false;
    [Tooltip("Time between random wander checks in seconds")]
    public float setWanderTimer;
    private float wanderTimer;
    [Range(0, 1)]
    public float wanderChance;

    /// <summary>
    /// While false, the sheep ignores barks, hides the arrow, makes no sound when a plane scatters
    /// it, and bounces off untagged objects after a delay.
    /// </summary>
    public bool isActive = true;
    bool renderArrow;
    Renderer ArrowRend;
    Transform ArrowTransform;
    [Tooltip("JurryRigged temp variable that will be removed")]
    public GameObject arrow;
    Vector2 dogPos;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        level = GameObject.FindGameObjectsWithTag("GameController")[0].GetComponent<LevelController>();
        // An empty color name is treated as default, which ColorSwap shows with the pink sprite.
        if (string_color == "") { string_color = "default"; }
        ColorSwap(string_color);
        sheepMove = GetComponent<AudioSource>();
        // Any dog assigned in the Inspector is dropped here. dog is set only by the Dog trigger.
        dog = null;
        m_JumpSpeed = level.jumpSpeed;
        ArrowRend = arrow.transform.GetComponent<Renderer>();
        ArrowTransform = arrow.transform;
        renderArrow = false;
        wanderTimer = setWanderTimer;
    }

    // Update is called once per frame
    void Update()
    {
        // Damping scales with frame time: with 0.9999 and a 0.02 s frame, speed is multiplied by
        // about 0.98 each frame.
        this.GetComponent<Rigidbody2D>().velocity *= 1- decelleration * Time.deltaTime;
        // RunFromBark repeats on every frame that the barking flag stays true, each time replaying
        // the sound and resetting the velocity.
        if (dog != null && isActive && dog.barking ) {
            RunFromBark();
        }
        if (!isActive)
        {
            renderArrow = false;
        }
        ArrowRend.enabled = renderArrow;
        ArrowSizeCheck();

        ////////////// Sheep AI ////////////////
        radiantAI = gameObject.GetComponent<Rigidbody2D>().velocity.magnitude < 0.01 && dog ==null;
        // Wandering needs the sheep to be nearly still (speed below 0.01) with no dog in its
        // trigger. The timer counts down before each decision.
        if (radiantAI && wanderTimer> 0)
        {
            wanderTimer -= Time.deltaTime;

        }
        else if (radiantAI)
        {
            // When the countdown ends, a new interval between 0.1 and setWanderTimer is drawn.
            // With probability wanderChance the sheep turns and steps off along its negated right
            // axis at speed 1, with the interval lengthened. Otherwise the interval is halved.
            wanderTimer = Random.Range(0.1f, setWanderTimer);
            if(Random.Range(0f, 1f) < wanderChance)
            {
                // Dividing by 1 to 10 means a 2 s interval becomes between 2.2 and 4 s.
                wanderTimer += wanderTimer / Random.Range(1f, 10f);
                Quaternion rotation = transform.rotation;
                rotation.z = Random.rotation.z;
                gameObject.transform.rotation = rotation;
                gameObject.GetComponent<Rigidbody2D>().velocity = -gameObject.transform.right;
            }
            else
            {
                wanderTimer -= (wanderTimer / 2);
            }
        }
    }
    
    public void sheepDie()
    {
        // Destroy takes effect after the current frame, so the lines below still run and the
        // respawn count goes up by one.
        Destroy(gameObject);
        level.RespawnSheepNum++;
        sheepNoMove.Play(1);

    }

    public void RunFromBark()
    {
        sheepMove.PlayDelayed(0);
        dogPos = dog.GetComponent<Rigidbody2D>().position;
        // The sheep flees along the dog's negated right axis rather than away from the dog's
        // position. Because Dog adds 180 degrees to its heading, this is the dog's direction of
        // travel.
        Vector2 direction = -dog.GetComponent<Transform>().right;
        gameObject.GetComponent<Rigidbody2D>().velocity = direction * m_startledSpeed;
        float angle = Vector2.SignedAngle(Vector2.right, direction);
        Vector3 rotation = new Vector3(0, 0, angle + 180);
        transform.eulerAngles = rotation;
    }
    public IEnumerator Jump()
    {
        Debug.Log("JUMP");
        // For jumpTime seconds the sheep and its Dog Collider and WallCollider children sit on the
        // JumpingSheep layer, which changes what they collide with under the project's layer
        // settings. The sheep is also scaled up by jumpscale.
        gameObject.layer = LayerMask.NameToLayer("JumpingSheep");
        gameObject.transform.Find("Dog Collider").gameObject.layer = LayerMask.NameToLayer("JumpingSheep");
        gameObject.transform.Find("WallCollider").gameObject.layer = LayerMask.NameToLayer("JumpingSheep");
        transform.localScale *= jumpscale;
        yield return new WaitForSeconds(jumpTime);
        // Dividing by jumpscale undoes the enlargement. Each collider then gets a fixed layer
        // back, not the one it had before the jump.
        transform.localScale *= 1/jumpscale;
        gameObject.transform.Find("Dog Collider").gameObject.layer = LayerMask.NameToLayer("Objects");
        gameObject.transform.Find("WallCollider").gameObject.layer = LayerMask.NameToLayer("CollidesWithWallsOnly");
        gameObject.layer = LayerMask.NameToLayer("Sheep");
        Debug.Log("FALL");
    }
    public void RunFromPlane(Vector2 plane_pos)
    {
        if (isActive)
        {
            sheepMove.PlayDelayed(0);
        }
        // Flees straight away from the given point. BounceOffFence reuses this for fences.
        Vector2 direction = (GetComponent<Rigidbody2D>().position - plane_pos).normalized;
        GetComponent<Rigidbody2D>().velocity = direction * m_startledSpeed;
        float angle = Vector2.SignedAngle(Vector2.right, direction);
        Vector3 rotation = new Vector3(0, 0, angle + 180);
        transform.eulerAngles = rotation;
    }

    public void ArrowSizeCheck()
    {
        if (renderArrow) {
            // Called from Update on every frame. The arrow points the way RunFromBark would send
            // the sheep, placed one unit from it and sized 3 by arrowSize.
            dogPos = dog.GetComponent<Rigidbody2D>().position;
            Vector2 direction = -dog.GetComponent<Transform>().right;

            float angle = Vector2.SignedAngle(Vector2.right, direction);
            Vector3 rotation = new Vector3(0, 0, angle - 90);
            ArrowTransform.eulerAngles = rotation;


            
            direction = direction.normalized;
            ArrowTransform.position = transform.position + new Vector3(direction.x, direction.y, 0);
           
            Vector2 scale = new Vector2(3f, arrowSize);
            ArrowTransform.localScale = scale;
            
        }
    }



    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Dog")
        {
            // Entering the dog's trigger is what lets barks move this sheep. Until then Update
            // ignores barking.
            dog = collision.GetComponent<Dog>();
            renderArrow = true;
        }
        if (collision.tag == "Puddle") {
            
            Puddle puddle = collision.GetComponent<Puddle>();
            ColorSwapper(puddle.set_color);
        }
        if (collision.gameObject.tag == "Water" && !isDead)
        {
            ColorSwapper("default");
        }

    }
    private void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.tag == "Dog")
        {
            sheepNoMove.PlayDelayed(0);
            
        } else if (collision.gameObject.tag == "Tractor")
        {
            // Touching a tractor sets drag very high for 2 seconds, which all but stops the sheep,
            // and then sets drag to 0.
            StartCoroutine("decellerateSpeed");
        }
        if (!isActive && collision.gameObject.tag == "Untagged")
        {
            // After 1 second, flees away from the object's position at that moment, using
            // RunFromPlane.
            StartCoroutine(BounceOffFence(collision));
        }
    }
    IEnumerator BounceOffFence(Collision2D collision)
    {
        yield return new WaitForSeconds(1);
        RunFromPlane(collision.gameObject.transform.position);
    }
    IEnumerator decellerateSpeed()
    {
        Rigidbody2D rb = this.gameObject.GetComponent<Rigidbody2D>();
        rb.drag = 1000000;
        yield return new WaitForSeconds(2);
        rb.drag = 0;
    }


    private void OnTriggerExit2D(Collider2D collision)
    {
        // needed for functionality
        if (collision.gameObject.tag == "Dog")
        {
            // With dog cleared, the sheep can start wandering again once it has slowed down.
            renderArrow = false;
            dog = null;
        }
    }
// data driven colors
    void ColorSwapper(string setColor)
    {
        // Red, blue and yellow puddles mix pairwise with the sheep's current color into purple,
        // orange and green, apply as they are to a default sheep, and change nothing otherwise.
        // For example, a blue sheep in a red puddle turns purple, while a purple one stays purple.
        // Puddles of orange, purple, green or default always overwrite the color.
        switch (setColor)
        {
            case "default":
                ColorSwap("default");
                break;
            case "red":
                if (string_color == "blue")
                {
                    ColorSwap("purple");
                    break;
                } else if (string_color == "yellow")
                {
                    ColorSwap("orange");
                    break;
                } else if (string_color == "default")
                {
                    ColorSwap("red");
                    break;
                }
                break;
            case "blue":
                if (string_color == "red")
                {
                    ColorSwap("purple");
                    break;
                }
                else if (string_color == "yellow")
                {
                    ColorSwap("green");
                    break;
                }
                else if (string_color == "default")
                {
                    ColorSwap("blue");
                    break;
                }
                break;
            case "yellow":
                if (string_color == "blue")
                {
                    ColorSwap("green");
                    break;
                }
                else if (string_color == "red")
                {
                    ColorSwap("orange");
                    break;
                }
                else if (string_color == "default")
                {
                    ColorSwap("yellow");
                    break;
                }
                break;
            case "orange":
                ColorSwap("orange");
                break;
            case "purple":
                ColorSwap("purple");
                break;
            case "green":
                ColorSwap("green");
                break;
            default:
                Debug.LogError("Unknown Color! " + setColor);
                break;

        }
    }

    void ColorSwap(string color)
    {
        // The name is stored even when unknown. An unknown name then logs an error and leaves the
        // sprite as it was.
        string_color = color;
        switch (color)
        {
            case "default":
                spriteRenderer.sprite = pink;
                break;
            case "red":
                spriteRenderer.sprite = red;
                break;
            case "blue":
                spriteRenderer.sprite = blue;
                break;
            case "yellow":
                spriteRenderer.sprite = yellow;
                break;
            case "orange":
                spriteRenderer.sprite = orange;
                break;
            case "purple":
                spriteRenderer.sprite = purple;
                break;
            case "green":
                spriteRenderer.sprite = green;
                break;
            default:
                Debug.LogError("Unknown Color! " + color);
                break;
        }
    }

    public void RunToPosition(Vector2 target)
    {
        float distance = 10 + (target - GetComponent<Rigidbody2D>().position).magnitude;
        float speed = 2;
        // A target 6 units away with decelleration 0.9999 gives (10+6)/0.9999/2 ≈ 8.0. Update's
        // damping then slows the sheep down.
        float force = (1f / decelleration) * distance/speed;

        sheepMove.PlayDelayed(0);
        Vector2 direction = (target - GetComponent<Rigidbody2D>().position).normalized;
        
        GetComponent<Rigidbody2D>().velocity = direction * force;

        float angle = Vector2.SignedAngle(Vector2.right, direction);
        Vector3 rotation = new Vector3(0, 0, angle + 180);
        transform.eulerAngles = rotation;
    }
}
