/*
 * Chooses the puddle's sprite once in Start, from the set_color string set in the inspector.
 */
using UnityEngine;

public class Puddle : MonoBehaviour
{
    public string set_color = "default";
    private SpriteRenderer m_SpriteRenderer;
    private Color m_Color;
    SpriteRenderer spriteRenderer;
    public Sprite red;
    public Sprite blue;
    public Sprite yellow;
    public Sprite orange;
    public Sprite purple;
    public Sprite green;
    public Sprite pink;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        switch (set_color)
        {
            // The pink sprite is reached only through "default"; any name not listed here,
            // including "pink", logs an error and leaves the renderer's existing sprite in place.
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
                Debug.LogError("Unknown Color! " + set_color);
                break;
        }
        
    }

    void Update()
    {
  
    }
}
