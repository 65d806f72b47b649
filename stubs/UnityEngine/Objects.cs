// A plain stand-in for the Unity engine, written for this project's scripts from their calls; it
// is not Unity. Objects, components and the scene's object list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>Takes effect at the end of the frame; a second call is harmless.</summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).keepOnLoad = true;

        public static Object FindObjectOfType(Type type) =>
            Engine.Live().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Engine.Copy(original, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, destroyed, keepOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; Unity's SetActive also runs OnEnable or OnDisable on the
        /// object's behaviours, which nothing here does.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Public fields left null get what the engine's serializer gives them: "", an empty array, a
        /// new UnityEvent.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            // Awake and OnEnable are not run here, unlike Unity, which runs them at once when a
            // component is added to an active object.
            T component = new T { gameObject = this };
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(component) != null)
                {
                    continue;
                }
                if (field.FieldType == typeof(string))
                {
                    field.SetValue(component, "");
                }
                else if (field.FieldType.IsArray)
                {
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                }
                else if (field.FieldType == typeof(UnityEvent))
                {
                    field.SetValue(component, new UnityEvent());
                }
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the named method, whatever its visibility, on every MonoBehaviour here.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }

        /// <summary>
        /// The name is matched whole, so a name containing '/' is not read as a path, as Unity
        /// reads it.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    /// <summary>Positions are world positions: a child does not follow its parent.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Quaternion turn = Quaternion.identity;

        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion rotation { get => turn; set => turn = value.Normalized(); }
        public Vector3 eulerAngles { get => turn.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 up => turn * new Vector3(0, 1, 0);
        public Vector3 right => turn * new Vector3(1, 0, 0);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>A direct child by name, active or not.</summary>
        public Transform Find(string n) => children.FirstOrDefault(child => child.name == n);

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = turn * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));

        public void StopAllCoroutines() => Engine.StopCoroutines(this);
    }
}
