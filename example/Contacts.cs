using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part of the engine's 2D physics: circles that report trigger contacts, as Unity's
/// physics would, after each frame.
/// </summary>
public static class Contacts
{
    static readonly List<(GameObject body, float radius)> circles = new List<(GameObject, float)>();
    static readonly HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

    public static void Clear()
    {
        circles.Clear();
        touching.Clear();
    }

    public static void Add(GameObject body, float radius) => circles.Add((body, radius));

    /// <summary>Runs frames, each followed by OnTriggerEnter2D and OnTriggerExit2D where circles meet or part.</summary>
    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.RunFrames(1);
            foreach ((GameObject body, float radius) a in circles)
            {
                foreach ((GameObject body, float radius) b in circles)
                {
                    Vector2 apart = a.body.transform.position - b.body.transform.position;
                    bool near = a.body != b.body && a.body.activeInHierarchy && b.body.activeInHierarchy && apart.magnitude < a.radius + b.radius;
                    if (near && touching.Add((a.body, b.body)))
                    {
                        a.body.SendMessage("OnTriggerEnter2D", b.body.GetComponent<Collider2D>());
                    }
                    else if (!near && touching.Remove((a.body, b.body)))
                    {
                        a.body.SendMessage("OnTriggerExit2D", b.body.GetComponent<Collider2D>());
                    }
                }
            }
        }
    }
}
