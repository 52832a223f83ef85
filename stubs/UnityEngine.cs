// Stand-in for the Unity engine (not rebuilt): the members that the scripts in src/ call.
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                Engine.Report($"{name} {(value ? "shown" : "hidden")}");
            }
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake as the component is added; this stub calls nothing until
            // Engine.Frame runs Start.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SendMessage(string methodName, object value = null)
        {
            // Unity sends no message to an inactive object and, by default, logs an error when no
            // method receives it; this stub delivers to inactive objects too and ignores a missing
            // method.
            foreach (var behaviour in GetComponents<MonoBehaviour>())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    /// <summary>Has no rotation: directions stay as they are.</summary>
    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 TransformDirection(Vector3 direction) => direction;

        public void SetParent(Transform newParent)
        {
            // Unlike Unity, the previous parent's child list still holds this transform.
            parent = newParent;
            newParent.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    Engine.Report($"{GetType().Name} on {name} {(value ? "enabled" : "disabled")}");
                }
                isEnabled = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool started;

        internal void Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, Methods);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        public void StartCoroutine(string methodName) =>
            Engine.Step((System.Collections.IEnumerator)GetType().GetMethod(methodName, Methods).Invoke(this, null));
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Camera : Behaviour
    {
    }

    /// <summary>A sphere around its object's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            var ray = direction.normalized;
            foreach (var collider in Object.FindObjectsOfType<Collider>())
            {
                var toCentre = collider.transform.position - origin;
                float along = Vector3.Dot(toCentre, ray);
                float offAxis = Vector3.Dot(toCentre, toCentre) - along * along;
                float squaredRadius = collider.radius * collider.radius;
                // A ray that starts inside a collider does not hit it.
                float distance = along - (float)Math.Sqrt(squaredRadius - offAxis);
                if (offAxis <= squaredRadius && distance >= 0 && (hitInfo.collider == null || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { distance = distance, collider = collider };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public Vector3 normalized
        {
            get
            {
                // Unity returns a zero vector when the length is near zero; here that division
                // gives NaN components.
                float length = (float)Math.Sqrt(Dot(this, this));
                return new Vector3(x / length, y / length, z / length);
            }
        }
    }

    public struct Vector2
    {
        public static Vector2 zero => default;
    }

    public enum KeyCode
    {
        E,
        F,
        I
    }

    public static class Input
    {
        internal static readonly HashSet<string> pressed = new HashSet<string>();

        public static bool anyKeyDown => pressed.Count > 0;
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
        public static bool GetMouseButtonDown(int button) => pressed.Contains("Mouse" + button);
    }

    public static class Time
    {
        public static float time;
        public static float timeScale = 1;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public enum CursorMode
    {
        Auto
    }

    public static class Cursor
    {
        private static CursorLockMode mode;
        private static bool isVisible = true;

        public static CursorLockMode lockState
        {
            get => mode;
            set
            {
                if (mode != value)
                {
                    Engine.Report($"cursor {value}");
                }
                mode = value;
            }
        }

        public static bool visible
        {
            get => isVisible;
            set
            {
                if (isVisible != value)
                {
                    Engine.Report(value ? "cursor shown" : "cursor hidden");
                }
                isVisible = value;
            }
        }

        /// <summary>
        /// Unity applies the texture at the hotspot; this stub only reports the texture's name.
        /// </summary>
        public static void SetCursor(Texture2D cursorTexture, Vector2 hotspot, CursorMode cursorMode)
        {
            Engine.Report($"cursor texture {cursorTexture?.name}");
        }
    }

    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Engine.Report($"{name} plays {clip?.name}");
        public void PlayDelayed(float delay) => Engine.Schedule(delay, Play);
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Unity's Play returns a bool and PlayQueued an AnimationState; these only report.
        /// </summary>
        public void Play(string animation) => Engine.Report($"{name} plays animation {animation}");
        public void PlayQueued(string animation) => Engine.Report($"{name} queues animation {animation}");
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        public event Action<AsyncOperation> completed;
        /// <summary>
        /// Unity calls a handler added after completion at once; this stub only invokes handlers
        /// present when Complete runs.
        /// </summary>
        internal void Complete() => completed?.Invoke(this);
    }
}
