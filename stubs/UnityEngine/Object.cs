// A stand-in for Unity: objects, their components and behaviours, as the scripts in src/ use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Differs from Unity in two ways. The clone is always active, even from an inactive
        /// prefab, because the active flag is not copied. Every field not marked NonSerialized is
        /// copied, private ones included, where Unity copies only serialized fields. As in Unity,
        /// references to the original or its parts are redirected to their copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>();
            GameObject clone = Clone(original, copies);
            foreach (KeyValuePair<object, object> pair in copies.Where(pair => pair.Key is Component))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsNotSerialized)
                        {
                            object value = field.GetValue(pair.Key);
                            field.SetValue(pair.Value, value != null && copies.TryGetValue(value, out object copy) ? copy : value);
                        }
                    }
                }
            }
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        static GameObject Clone(GameObject original, Dictionary<object, object> copies)
        {
            var clone = new GameObject(original.name);
            clone.tag = original.tag;
            copies[original] = clone;
            copies[original.transform] = clone.transform;
            foreach (Component component in original.components.Where(component => component != original.transform))
            {
                copies[component] = clone.AddComponent(component.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, copies).transform.parent = clone.transform;
            }
            return clone;
        }

        public static void Destroy(GameObject obj, float t = 0)
        {
            Engine.destroying.Add((obj, Engine.time + t));
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            active = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Includes components of inactive children; Unity's GetComponentsInChildren leaves those
        /// out unless asked to include them.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return GetComponents<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // Adds only the parent's position; Unity also applies the parent's rotation and scale
            // to a child's local position.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            rotation = new Quaternion(rotation.eulerAngles.z + eulers.z);
        }
    }

    public class MonoBehaviour : Component
    {
        [NonSerialized] internal bool started;
        [NonSerialized] readonly List<Coroutine> coroutines = new List<Coroutine>();

        public void StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            if (coroutine.Step())
            {
                coroutines.Add(coroutine);
            }
        }

        internal void RunCoroutines()
        {
            coroutines.RemoveAll(coroutine => Engine.time >= coroutine.resume - 0.0001f && !coroutine.Step());
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    class Coroutine
    {
        readonly IEnumerator routine;
        internal float resume;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        // Runs to the next yield and sets when to go on: after a WaitForSeconds' time, or next frame.
        internal bool Step()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            resume = Engine.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
            return true;
        }
    }
}
