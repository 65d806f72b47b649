// A plain stand-in for the Unity engine, written for this project's scripts from their calls; it
// is not Unity. Bodies, colliders, cameras, sound, animation and drawing keep state only: nothing
// is rendered, no contact is detected (the host sends the physics messages) and no sound plays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Moved by the frame loop: velocity times the step, slowed by drag.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float drag { get; set; }

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
    }

    public class Collider2D : Component
    {
    }

    /// <summary>What OnCollisionEnter2D receives; gameObject is the other object.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }

    public struct LayerMask
    {
        /// <summary>The built-in layers and the project's own, at fixed numbers; else -1.</summary>
        public static int NameToLayer(string layerName) => layerName switch
        {
            "Default" => 0,
            "TransparentFX" => 1,
            "Ignore Raycast" => 2,
            "Water" => 4,
            "UI" => 5,
            "Objects" => 8,
            "Dog" => 9,
            "Sheep" => 10,
            "JumpingSheep" => 11,
            "CollidesWithWallsOnly" => 12,
            _ => -1,
        };
    }

    /// <summary>An orthographic camera of size 5: the screen's 1080 pixels are 10 units.</summary>
    public class Camera : Component
    {
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 10f / Screen.height;
            return new Vector3(transform.position.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                transform.position.y + (position.y - Screen.height / 2f) * unitsPerPixel, transform.position.z + position.z);
        }
    }

    /// <summary>A sound plays from Play until Stop.</summary>
    public class AudioSource : Component
    {
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void Stop() => isPlaying = false;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    /// <summary>A blank placeholder for the art: a name and nothing to draw.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Holds named parameters, as the mixer asset exposes them.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }
}
