// A plain stand-in for the Unity engine: objects, their components, and the components the scripts use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones the object with its children and components; references that lie inside the
        /// copied hierarchy point at the copies, others stay.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(copies, null);
            copy.name = source.name + "(Clone)";
            foreach (Component c in copies.Values.OfType<Component>())
            {
                for (var type = c.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(c) is Object o && copies.TryGetValue(o, out Object moved))
                        {
                            field.SetValue(c, moved);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)copies[original];
        }

        /// <summary>
        /// Takes effect at the end of the frame; null is ignored.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued; a component passed here stays in place, unlike Unity,
            // where Destroy removes that component.
            if (obj is GameObject go)
            {
                Engine.destroyed.Add(go);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>
        /// A new object enters the active scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        internal GameObject CloneTree(Dictionary<Object, Object> copies, Transform parent)
        {
            var copy = (GameObject)MemberwiseClone();
            copies[this] = copy;
            copy.components = components.Select(c => c.CopyTo(copy, copies)).ToList();
            copy.transform = (Transform)copies[transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            Engine.objects.Add(copy);
            foreach (Transform child in transform.children)
            {
                child.gameObject.CloneTree(copies, copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            // Inactive children are searched too, unlike Unity, whose default search skips
            // inactive objects.
            return found != null ? found : transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        internal Component CopyTo(GameObject owner, Dictionary<Object, Object> copies)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.started = false;
            copies[this] = copy;
            return copy;
        }
    }

    /// <summary>
    /// A child keeps its offset from its parent, scaled by the parent's scale, so it moves and
    /// flips with it.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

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

        Vector3 lossyScale => parent == null ? localScale : new Vector3(parent.lossyScale.x * localScale.x, parent.lossyScale.y * localScale.y, parent.lossyScale.z * localScale.z);

        public Vector3 position
        {
            get
            {
                if (parent == null)
                {
                    return localPosition;
                }
                Vector3 s = parent.lossyScale;
                // Only the parent's position and scale are applied; the parent's rotation is
                // ignored, unlike Unity, which also rotates the child's offset.
                return parent.position + new Vector3(s.x * localPosition.x, s.y * localPosition.y, s.z * localPosition.z);
            }
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 s = parent.lossyScale, d = value - parent.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        public Vector3 right => rotation * Vector3.right;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine to its first yield now; WaitForSeconds resumes it after that much
        /// scaled time, anything else on the next frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns no Coroutine, unlike Unity.
            var r = new Engine.Routine { owner = this, steps = routine };
            if (r.Step())
            {
                Engine.routines.Add(r);
            }
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Engine.routines.Add(new Engine.Routine { owner = this, method = method, rate = repeatRate, due = Time.now + time });
        }

        public bool IsInvoking(string methodName) => Engine.routines.Any(r => r.owner == this && r.method?.Name == methodName);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
    }

    /// <summary>
    /// An axis-aligned box around the object's position.
    /// </summary>
    public class Collider2D : Component
    {
        /// <summary>
        /// Unity's Collider2D has no size; a box's size belongs to BoxCollider2D.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Only prints the state's name; unlike Unity, no state runs.
        /// </summary>
        public void Play(string stateName) => Engine.Show($"{gameObject.name}: animation {stateName}");

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// The name of the sound, as the line that plays it says.
        /// </summary>
        public string clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until a later Play under a paused listener, unlike Unity, where
            // it turns false when the clip ends.
            isPlaying = !AudioListener.pause;
            if (isPlaying)
            {
                Engine.Show($"{gameObject.name}: sound {clip}");
            }
        }
    }

    public class TrailRenderer : Component
    {
        public bool emitting;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// A 800 x 600 screen, 50 pixels a unit, centred on the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(400 + d.x * 50, 300 + d.y * 50, d.z);
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float minValue;
        public Transform fillRect;
        float max = 1, current;

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                this.value = current;
            }
        }

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, minValue, max);
        }

        public float normalizedValue => max == minValue ? 0 : (current - minValue) / (max - minValue);
    }

    public class Image : Component
    {
        public Color color;
    }
}
