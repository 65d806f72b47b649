using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in engine's state is global (objects, time, input), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh scene, a new save folder and no progress.</summary>
public abstract class Fresh : IDisposable
{
    protected Fresh()
    {
        Engine.Reset();
        Contacts.Clear();
        GAMECOMMON.g_unlockedLevels = 0;
        GAMECOMMON.g_backToLevelSelect = false;
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    public void Dispose() => Directory.Delete(Application.persistentDataPath, true);

    /// <summary>The example's "Tutorial 1", started, so paused with its tutorial panel open.</summary>
    protected static LevelController PausedTutorial()
    {
        SceneManager.LoadScene("Tutorial 1");
        LevelController level = Scenes.BuildTutorial();
        Engine.RunFrames(2);
        return level;
    }

    /// <summary>The example's "Tutorial 1", started and with its tutorial panel closed.</summary>
    protected static LevelController Tutorial()
    {
        LevelController level = PausedTutorial();
        level.EndTutorial();
        Engine.RunFrames(1);
        return level;
    }

    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>What Unity's physics reports when a trigger on obj meets other.</summary>
    protected static void Enter(Component obj, Component other) =>
        obj.gameObject.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());

    protected static void Hit(Component obj, GameObject other) => obj.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(other));
}
