// Stand-in for the Unity engine: objects, components, transforms and behaviours of the loaded scene.
using System;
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
        /// Only a null reference tests false in this stub; in Unity an object that has been
        /// destroyed tests false as well.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;

        public static T FindObjectOfType<T>() where T : Object => Engine.All<T>().FirstOrDefault();

        /// <summary>
        /// Copies the original's GameObject with its components and their field values under parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Component
        {
            GameObject from = original.gameObject, copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
            copy.SetActive(from.activeSelf);
            copy.transform.localPosition = from.transform.position;
            copy.transform.localRotation = from.transform.rotation;
            // Only this one object's components are copied, skipping its Transform; Unity's
            // Instantiate also clones the child objects.
            foreach (var c in from.components.Skip(1)) {
                var made = copy.AddComponent(c.GetType());
                for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType) {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        // Every instance field is copied as it stands, private ones too; Unity
                        // copies serialized fields only.
                        f.SetValue(made, f.GetValue(c));
                    }
                }
            }
            copy.transform.SetParent(parent, worldPositionStays);
            return (T)copy.components[from.components.IndexOf(original)];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// The object itself and its active children, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => Tree(transform).SelectMany(t => t.gameObject.components).OfType<T>().ToArray();

        private static IEnumerable<Transform> Tree(Transform t) =>
            new[] { t }.Concat(t.children.Where(c => c.gameObject.activeSelf).SelectMany(Tree));
    }

    /// <summary>
    /// Position and rotation relative to the parent; no scale.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get; private set; }
        internal Quaternion rotation => parent ? parent.rotation * localRotation : localRotation;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 position
        {
            get => parent ? parent.position + parent.rotation * localPosition : localPosition;
            set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 keptPosition = position;
            Quaternion keptRotation = rotation;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            if (!worldPositionStays) return;
            position = keptPosition;
            localRotation = parent ? Quaternion.Inverse(parent.rotation) * keptRotation : keptRotation;
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        private readonly List<IEnumerator> routines = new List<IEnumerator>();
        // Counts StopAllCoroutines calls, so a routine that stops itself is not kept on.
        private int stops;

        public void StartCoroutine(IEnumerator routine)
        {
            int before = stops;
            if (routine.MoveNext() && before == stops) routines.Add(routine);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
            stops++;
        }

        internal void StepCoroutines()
        {
            foreach (var routine in routines.ToArray()) {
                if (!routines.Contains(routine)) continue;
                int before = stops;
                // Whatever a routine yields, it resumes the next frame; Unity would first wait out
                // a WaitForSeconds or a nested routine.
                if (!routine.MoveNext() || before != stops) routines.Remove(routine);
            }
        }

        // Messages such as Start and Update are private methods found by name.
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
