/*
 * Checks animal behaviour in the tutorial scene that Fresh.Tutorial builds: sheep, a goat and a
 * cow wander when idle, and collisions let them keep moving, stop them or turn them. Puddles dye a
 * sheep's wool, water washes it back, and two puddles in a row mix or overwrite the colour.
 * Contacts are made through Enter and Hit, which send OnTriggerEnter2D and OnCollisionEnter2D to
 * the first object's behaviours. Engine.RunFrames advances time between steps.
 */
using UnityEngine;
using Xunit;

public class AnimalTests : Fresh
{
    [Fact]
    public void IdleAnimalsWanderAndStopOrRunOnHits()
    {
        Tutorial();
        Sheep sheep = Find<Sheep>("Sheep");
        Sheep near = Find<Sheep>("Yellow Sheep");
        // With the chance forced to 1 for both sheep, a still Yellow Sheep after 15 frames can
        // come only from the dog contact on the next line, not from a missed roll.
        sheep.wanderChance = near.wanderChance = 1;
        Enter(near, GameObject.Find("Dog").transform);
        GameObject wanderer = Scenes.Make("Goat");
        Rigidbody2D goat = wanderer.AddComponent<Rigidbody2D>();
        wanderer.AddComponent<EntityWander>().setChangeDirectionTimer = 0.1f;
        Rigidbody2D cow = Scenes.Make("Cow").AddComponent<Rigidbody2D>();
        cow.gameObject.AddComponent<Cow>();
        Engine.RunFrames(15);
        Assert.True(sheep.GetComponent<Rigidbody2D>().velocity.magnitude > 0.5f);
        Assert.Equal(Vector2.zero, near.GetComponent<Rigidbody2D>().velocity);
        Assert.True(goat.velocity.magnitude > 0.5f);

        Hit(goat, Scenes.Make("Sheep Body", "Sheep"));
        Assert.True(goat.velocity.magnitude > 0.5f);
        Hit(goat, Scenes.Make("Wall"));
        Assert.Equal(Vector2.zero, goat.velocity);
        Hit(cow, Scenes.Make("Wall"));
        Assert.Equal(Vector2.zero, cow.velocity);
        Hit(cow, Scenes.Make("Dog Obstacle", "DogObstacles"));
        // Traced: -11 / 2 = -5.5, and -5.5 / 0.99 ≈ -5.556, so after touching the obstacle the cow
        // must move along -y at that speed with no x part.
        Near(new Vector2(0, -11 / 2f / 0.99f), cow.velocity);
    }

    [Fact]
    public void PuddlesColourSheepAndWaterWashesThem()
    {
        Tutorial();
        Sheep sheep = Find<Sheep>("Sheep");
        Assert.Equal("yellow", GameObject.Find("Yellow Puddle").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("pink", sheep.GetComponent<SpriteRenderer>().sprite.name);
        Enter(sheep, Find<Puddle>("Yellow Puddle"));
        Assert.Equal("yellow", sheep.string_color);
        Assert.Equal("yellow", sheep.GetComponent<SpriteRenderer>().sprite.name);
        Enter(sheep, Scenes.Make("Pond", "Water").AddComponent<Collider2D>());
        Assert.Equal("default", sheep.string_color);
        Assert.Equal("pink", sheep.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void PrimaryPuddlesMixAndMixedPuddlesOverwrite()
    {
        Tutorial();
        Sheep sheep = Find<Sheep>("Sheep");
        foreach ((string[] puddles, string wool) in new[]
        {
            (new[] { "red", "blue" }, "purple"),
            (new[] { "red", "yellow" }, "orange"),
            (new[] { "blue", "yellow" }, "green"),
            (new[] { "blue", "blue" }, "blue"),
            (new[] { "green", "red" }, "green"),
            (new[] { "red", "green" }, "green"),
        })
        {
            // Each row first washes the sheep in fresh water, so its colours mix from the default
            // wool rather than from the previous row's result.
            Enter(sheep, Scenes.Make("Pond", "Water").AddComponent<Collider2D>());
            foreach (string color in puddles)
            {
                GameObject puddle = Scenes.Make(color, "Puddle");
                puddle.AddComponent<Collider2D>();
                puddle.AddComponent<Puddle>().set_color = color;
                // Enter looks up the Collider2D on the transform's object, so the sheep receives
                // the collider added above for this puddle.
                Enter(sheep, puddle.transform);
            }
            Assert.Equal(wool, sheep.string_color);
            Assert.Equal(wool, sheep.GetComponent<SpriteRenderer>().sprite.name);
        }
    }
}
