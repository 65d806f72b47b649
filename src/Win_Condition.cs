/*
 * Runs one colored sheep gate: it counts toward the level's victory blockers until enough active
 * sheep of its color have entered. Start raises the level's count and skins the gate and its
 * circle by color. The trigger handler scores matching sheep and sends others back. Once the quota
 * hits zero it lowers the count once, and Update then slides the gate toward its target each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Win_Condition : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    public Sprite red, blue, yellow, orange, purple, green, pink;
    public Sprite redCircle, blueCircle, yellowCircle, orangeCircle, purpleCircle, greenCircle, pinkCircle;
    public ParticleSystem goodParticle;
    public float sheepCount;
    public Text displayText;

    [HideInInspector] public Sheep sheep;

    private SpriteRenderer m_SpriteRenderer;

    /// <summary>
    /// Start increments level.victory_blockers and closing decrements it once, so each gate holds
    /// victory back while open.
    /// </summary>
    [HideInInspector] public bool victory_blocker = true;
    private bool is_closed = false;
    public LevelController level;
    private GameObject levelObj;

    public string m_string_color = "default";

    public int required_sheep = 1;

    [Tooltip("DO NOT TOUCH, this is public because of a weird error we are having")]
    public GameObject gate;
    public GameObject gateTarget;
    public float gateSpeed;
    private bool gateOpen = true;
    private GameObject colorCircle;


    private void Start()
    {
        level.victory_blockers++;
        Debug.Log("+1");
        spriteRenderer = gate.GetComponent<SpriteRenderer>();
        // The circle is found by a fixed child path, DogBlocker/GateInfo/Circle, so that hierarchy
        // must exist or Start throws.
        colorCircle = gameObject.transform.Find("DogBlocker").Find("GateInfo").Find("Circle").gameObject;

        switch (m_string_color)
        {
            // "default" shows pink; a string with no case keeps whatever sprites were already set
            // and only logs an error.
            case "default":
                spriteRenderer.sprite = pink;
                colorCircle.GetComponent<SpriteRenderer>().sprite = pinkCircle;
                break;
            case "red":
                spriteRenderer.sprite = red;
                colorCircle.GetComponent<SpriteRenderer>().sprite = redCircle;
                break;
            case "blue":
                spriteRenderer.sprite = blue;
                colorCircle.GetComponent<SpriteRenderer>().sprite = blueCircle;
                break;
            case "yellow":
                spriteRenderer.sprite = yellow;
                colorCircle.GetComponent<SpriteRenderer>().sprite = yellowCircle;
                break;
            case "orange":
                spriteRenderer.sprite = orange;
                colorCircle.GetComponent<SpriteRenderer>().sprite = orangeCircle;
                break;
            case "purple":
                spriteRenderer.sprite = purple;
                colorCircle.GetComponent<SpriteRenderer>().sprite = purpleCircle;
                break;
            case "green":
                spriteRenderer.sprite = green;
                colorCircle.GetComponent<SpriteRenderer>().sprite = greenCircle;
                break;
            default:
                Debug.LogError("Unknown Color! " + m_string_color);
                break;
        }
    }

    void Update()
    {
        // gateOpen is never changed here, so only is_closed gates the movement.
        if (gateOpen && is_closed)
        {
            gameObject.layer = LayerMask.NameToLayer("Objects");
            GateLerp();
        }
        DisplayCount();
    }

    void DisplayCount()
    {
        if (required_sheep > 0)
        {
            displayText.text = string.Format("{00}", required_sheep);
        }
        else
        {
            // Runs every frame once the quota is met, removing the counter display.
            Destroy(colorCircle);
            Destroy(displayText);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Sheep")
        {
            sheep = collision.GetComponent<Sheep>();

            // Any sheep of another color is sent away, and once closed so is any active sheep.
            if (sheep.string_color != m_string_color || (is_closed && sheep.isActive))
            {
                StartCoroutine(sendAwaySheep(sheep));
            }

            // Inactive sheep of the right color are neither scored nor sent away.
            if (sheep.string_color == m_string_color && is_closed == false && sheep.isActive)
            {
                level.SheepScoreAdd();
                sheep.isActive = false;
                required_sheep -= 1;
                sheepCount += 1;
                sheep.gameObject.layer = LayerMask.NameToLayer("Dog");
                goodParticle.Play();
            }

            // Checked after scoring, so the closing sheep's own decrement counts: with
            // required_sheep 2, the second match brings it to 0 and closes the gate. is_closed
            // keeps the decrement from repeating.
            if (required_sheep < 1 && is_closed == false)
            {
                Debug.Log("closed");
                is_closed = true;
                level.victory_blockers--;
            }
        }
    }

    IEnumerator sendAwaySheep(Sheep sheep)
    {
        sheep.StartCoroutine("Jump");
        // The sheep's run begins after a short delay.
        yield return new WaitForSeconds(0.1f);
        // The sheep may have been destroyed during the wait.
        if (sheep != null)
        {
            sheep.RunToPosition(transform.position);
        }
    }

    void GateLerp()
    {
        // Moves a fixed fraction of the remaining distance per frame: gateSpeed 10 covers 10% of
        // it each frame, slowing as it nears the target.
        gate.transform.position += (gateTarget.transform.position - gate.transform.position) * (gateSpeed / 100);
    }
}
