/*
 * Checks the farm hazards: a crop duster and a tractor shuttling toward an end flag, a spinning
 * sprinkler, and bumpers, tractors, fences and sprinkler arms acting on sheep. It also checks the
 * two ways a lost sheep comes back, a spinning SheepSpawner and the spawnManager. Vehicles and
 * props are built from fresh objects, while the sheep tests start from the tutorial level, whose
 * LevelController.RespawnSheepNum rises when a sheep dies and falls when a spawner takes one.
 */
using UnityEngine;
using Xunit;

public class HazardTests : Fresh
{
    /// <summary>
    /// Builds a vehicle body with a Rigidbody2D and an end flag 4 units along x that also gets a
    /// Rigidbody2D; the flag is handed back through the out parameter.
    /// </summary>
    static Rigidbody2D Vehicle(string name, out GameObject flag)
    {
        Rigidbody2D body = Scenes.Make(name).AddComponent<Rigidbody2D>();
        flag = Scenes.Make(name + " Flag", position: new Vector3(4, 0, 0));
        flag.AddComponent<Rigidbody2D>();
        return body;
    }

    [Fact]
    public void PlanesAndTractorsShuttleAndSprinklersSpin()
    {
        Rigidbody2D plane = Vehicle("Plane", out GameObject planeFlag);
        plane.gameObject.AddComponent<Cropduster>().end_flag = planeFlag;
        Rigidbody2D tractor = Vehicle("Tractor", out GameObject tractorFlag);
        tractor.gameObject.AddComponent<Tractor>().end_flag = tractorFlag;
        SprinklerJoint joint = Scenes.Make("Sprinkler").AddComponent<SprinklerJoint>();
        Engine.RunFrames(2);
        // After two frames both vehicles head toward their flag at speed 5.
        Near(new Vector2(5, 0), plane.velocity);
        Near(new Vector2(5, 0), tractor.velocity);
        Assert.NotNull(GameObject.Find("Plane Flag"));
        // The plane's flag can still be found by name while the tractor's cannot, so the two
        // scripts treat their flag differently.
        Assert.Null(GameObject.Find("Tractor Flag"));
        Engine.RunFrames(40);
        // After 42 frames in all, both have turned round and travel back at the same speed.
        Near(new Vector2(-5, 0), plane.velocity);
        Near(new Vector2(-5, 0), tractor.velocity);
        Engine.RunFrames(8);
        // The sprinkler's angle is read after 50 frames in all, to one decimal place.
        Assert.Equal(340, joint.transform.eulerAngles.z, 1);
    }

    [Fact]
    public void SheepAreBumpedHeldByTractorsBounceWhenPennedAndDie()
    {
        LevelController level = Tutorial();
        Sheep sheep = Find<Sheep>("Sheep");
        Rigidbody2D body = sheep.GetComponent<Rigidbody2D>();
        // The bumper sits 1 unit to the sheep's +x, and the hit must throw the sheep the other way
        // at speed 15, giving (-15, 0).
        Bumper bumper = Scenes.Make("Bumper", position: sheep.transform.position + new Vector3(1, 0, 0)).AddComponent<Bumper>();
        Hit(bumper, sheep.gameObject);
        Near(new Vector2(-15, 0), body.velocity);

        // A tractor hit must all but stop the sheep within two frames, and after 100 more frames
        // its drag must be back to 0.
        Hit(sheep, Scenes.Make("Tractor", "Tractor"));
        Engine.RunFrames(2);
        Assert.True(body.velocity.magnitude < 0.01f);
        Engine.RunFrames(100);
        Assert.Equal(0, body.drag);

        Sheep penned = Find<Sheep>("Yellow Sheep");
        penned.isActive = false;
        // The fence is 1 unit to the +x of the penned sheep; 51 frames later the sheep must be
        // moving off along -x faster than 5.
        Hit(penned, Scenes.Make("Fence", position: penned.transform.position + new Vector3(1, 0, 0)));
        Engine.RunFrames(51);
        Assert.True(penned.GetComponent<Rigidbody2D>().velocity.x < -5);

        GameObject stick = Scenes.Make("Sprinkler Arm");
        stick.AddComponent<SprinklerDeathStick>();
        // Enter sends the trigger to the arm with the sheep's collider, so the arm's own script
        // must kill the sheep.
        Enter(stick.transform, sheep);
        penned.sheepDie();
        Engine.RunFrames(1);
        Assert.Null(GameObject.Find("Sheep"));
        Assert.Null(GameObject.Find("Yellow Sheep"));
        // Two sheep died, one by the arm and one through sheepDie, and each adds one to the
        // respawn count.
        Assert.Equal(2, level.RespawnSheepNum);
    }

    [Fact]
    public void SpawnerSpinsWaitsAndLaunchesAJumpingCopyAtItsTarget()
    {
        LevelController level = Tutorial();
        GameObject prefab = Engine.AsPrefab(Scenes.MakeSheep("Spawned Sheep", "red", default).gameObject);
        GameObject pad = Scenes.Make("Spawn Pad");
        // Spawner and target share the pad as parent, at (10, 0) and (10, 5), so the target lies
        // straight up from the spawner and the copy must leave along (0, 1).
        SheepSpawner spawner = Scenes.Make("Spawner", parent: pad, position: new Vector3(10, 0, 0)).AddComponent<SheepSpawner>();
        spawner.sheepPrefab = prefab;
        spawner.sheepSpawnDelay = 0.1f;
        Scenes.Make("Target", parent: pad, position: new Vector3(10, 5, 0));
        Engine.RunFrames(1);
        level.RespawnSheepNum = 1;
        Engine.RunFrames(1);
        // One frame after the count is set, the spawner has taken the sheep from it, yet no copy
        // exists and the spawner has turned away from 0°.
        Assert.Equal(0, level.RespawnSheepNum);
        Assert.Null(GameObject.Find("Spawned Sheep"));
        Assert.NotEqual(0, spawner.transform.eulerAngles.z);
        Engine.RunFrames(5);
        GameObject copy = GameObject.Find("Spawned Sheep");
        Near(new Vector2(0, 1), copy.GetComponent<Rigidbody2D>().velocity.normalized);
        Assert.Equal(LayerMask.NameToLayer("JumpingSheep"), copy.layer);
        // The copy's arrow field must point at its own Arrow child, not at the prefab's.
        Assert.Same(copy.transform.Find("Arrow").gameObject, copy.GetComponent<Sheep>().arrow);
    }

    [Fact]
    public void SprinklerRespawnReachesTheSpawnManager()
    {
        LevelController level = Tutorial();
        spawnManager manager = Scenes.Make("Spawn Manager").AddComponent<spawnManager>();
        manager.sheep = Engine.AsPrefab(Scenes.MakeSheep("Spawned Sheep", "red", default).gameObject);
        manager.sheepSpawner = Scenes.Make("Launcher", position: new Vector3(0, 5, 0));
        // At 90° the launcher's right vector is (0, 1), and the spawned sheep's velocity (0, 4)
        // must lie along it.
        manager.sheepSpawner.transform.eulerAngles = new Vector3(0, 0, 90);
        GameObject stick = Scenes.Make("Sprinkler Arm");
        stick.AddComponent<SprinklerDeathStick>();
        Engine.RunFrames(1);
        Enter(stick.transform, Find<Sheep>("Sheep"));
        Engine.RunFrames(1);
        // The death reached the manager, which took the waiting sheep, leaving the count at 0.
        Assert.Equal(0, level.RespawnSheepNum);
        Near(new Vector2(0, 4), GameObject.Find("Spawned Sheep").GetComponent<Rigidbody2D>().velocity);
    }
}
