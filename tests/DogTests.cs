/*
 * Drives the dog through the touch stick and the bark control in the tutorial scene. It checks the
 * dog's velocity, facing and stick reading, the sheep it launches and the cameras that follow it.
 * Touches are set on Input, and a frame or two is run so the scripts can read them before the
 * asserts.
 */
using UnityEngine;
using Xunit;

public class DogTests : Fresh
{
    /// <summary>Screen pixel of a world point seen by the example's camera at the origin.</summary>
    static Touch At(float x, float y) => new Touch { position = new Vector2(960 + x * 108, 540 + y * 108) };

    [Fact]
    public void StickSteersTheDogAndLettingGoStopsIt()
    {
        Tutorial();
        Rigidbody2D dog = Find<Rigidbody2D>("Dog");
        // At(-4, -2) is pixel (960 - 432, 540 - 216) = (528, 324) on the 1920 by 1080 screen; it
        // must drive the dog at 4 units along x with its facing at 180°.
        Input.SetTouches(At(-4, -2));
        Engine.RunFrames(2);
        Assert.Equal(4f, dog.velocity.x, 3);
        Assert.Equal(180f, dog.transform.eulerAngles.z, 3);
        Input.SetTouches(At(8, 0));
        Engine.RunFrames(2);
        Assert.Equal(Vector2.zero, dog.velocity);
        Input.SetTouches(At(-4, -2));
        Engine.RunFrames(2);
        // With no touches at all the stick is released, and the velocity must fall back to zero.
        Input.SetTouches();
        Engine.RunFrames(2);
        Assert.Equal(Vector2.zero, dog.velocity);
    }

    [Fact]
    public void StickScalesInsideItsRadiusAndCapsPastIt()
    {
        Tutorial();
        Dog dog = Find<Dog>("Dog");
        // The first touch, at pixel (960, 324), must leave the stick reading zero.
        Input.SetTouches(At(0, -2));
        Engine.RunFrames(2);
        Assert.Equal(Vector2.zero, dog.joystick);
        Input.SetTouches(At(-4, -2));
        Engine.RunFrames(1);
        Near(new Vector2(0.5f, 0), dog.joystick);
        Input.SetTouches(At(-5, 1));
        Engine.RunFrames(2);
        // The stick reads (0, 3), yet the speed is checked at exactly 8, so the velocity is capped
        // rather than scaled with the reading.
        Near(new Vector2(0, 3), dog.joystick);
        Assert.Equal(8f, dog.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
    }

    [Fact]
    public void BarkSendsActiveSheepThatHoldTheDogAlongItsFacing()
    {
        LevelController level = Tutorial();
        Dog dog = Find<Dog>("Dog");
        Sheep sheep = Find<Sheep>("Sheep");
        Sheep penned = Find<Sheep>("Yellow Sheep");
        // This sheep is set inactive, as a penned one is, and the bark must leave its velocity at
        // zero.
        penned.isActive = false;
        // At 135° the dog's right vector is (cos 135°, sin 135°) ≈ (-0.707, 0.707), so the sheep's
        // flight is expected along (0.707, -0.707).
        dog.transform.eulerAngles = new Vector3(0, 0, 135);
        // Both sheep get a trigger contact with the dog's collider before the bark, which the test
        // name calls holding the dog.
        Enter(sheep, dog);
        Enter(penned, dog);
        level.SetBarkingTrue();
        Engine.RunFrames(2);
        Assert.True(dog.GetComponent<Animator>().GetBool("IsBarking"));
        // Exactly one of the five bark sounds must be playing.
        Assert.Single(new[] { dog.dogBark, dog.dogBark1, dog.dogBark2, dog.dogBark3, dog.dogBark4 }, s => s.isPlaying);
        Vector2 flight = sheep.GetComponent<Rigidbody2D>().velocity;
        Assert.True(flight.magnitude > 10);
        Near(-dog.transform.right, flight.normalized);
        Assert.True(sheep.arrow.GetComponent<Renderer>().enabled);
        Assert.Equal(Vector2.zero, penned.GetComponent<Rigidbody2D>().velocity);
        level.SetBarkingFalse();
        // Eleven frames after the release, the animator flag and the dog's own barking flag must
        // both be cleared.
        Engine.RunFrames(11);
        Assert.False(dog.GetComponent<Animator>().GetBool("IsBarking"));
        Assert.False(dog.barking);
    }

    [Fact]
    public void BarkIsIgnoredWhilePaused()
    {
        LevelController level = PausedTutorial();
        level.SetBarkingTrue();
        // A bark requested while paused must not even be queued.
        Assert.False(Find<Dog>("Dog").barkQeued);
    }

    [Fact]
    public void CamerasFollowTheDogInsideTheirBox()
    {
        Tutorial();
        GameObject camera = Scenes.Make("Camera", position: new Vector3(0, 0, -10));
        CameraFollow follow = camera.AddComponent<CameraFollow>();
        follow.bottomLeft = Scenes.Make("Bottom Left", position: new Vector3(-5, -5, 0));
        follow.topRight = Scenes.Make("Top Right", position: new Vector3(5, 5, 0));
        CameraFollowObject copy = Scenes.Make("Copy", position: new Vector3(0, 0, -3)).AddComponent<CameraFollowObject>();
        copy.tracker = camera;
        // The camera's box runs from (-5, -5) to (5, 5); with the dog at (3, 20) the camera must
        // take x 3, clamp y to 5 and keep its own z of -10.
        GameObject.Find("Dog").transform.position = new Vector3(3, 20, 0);
        Engine.RunFrames(2);
        Near(new Vector3(3, 5, -10), camera.transform.position);
        // The copy follows the camera's x and y but keeps its own z of -3.
        Near(new Vector3(3, 5, -3), copy.transform.position);
    }
}
