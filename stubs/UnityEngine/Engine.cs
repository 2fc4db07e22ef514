// Stand-in for the Unity engine: the frame loop, time, input, the cursor, the log and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// The loaded scene and the frame loop, driven by the host one frame at a time.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        private static double elapsed;
        internal static int? pendingScene;

        /// <summary>
        /// Frames a second, 60 unless the host sets it.
        /// </summary>
        public static int frameRate = 60;

        /// <summary>
        /// The host's scene builder, called with the build index of the scene to load.
        /// </summary>
        public static Action<int> build;

        public static int scene { get; private set; }

        public static List<T> All<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

        public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static void Load(int index)
        {
            objects.Clear();
            overlaps.Clear();
            scene = index;
            build(index);
            Console.WriteLine($"{Time.time:0.00} scene {index}");
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds * frameRate); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            foreach (var b in All<MonoBehaviour>()) {
                if (!b.started && b.gameObject.activeInHierarchy) {
                    b.started = true;
                    b.Send("Start");
                }
            }

            Input.buttons?.Invoke();
            for (var t = Input.pointerTarget?.transform; t; t = t.parent) {
                var handler = t.GetComponent<IPointerDownHandler>();
                if (handler != null) {
                    handler.OnPointerDown(new PointerEventData());
                    break;
                }
            }

            Send("Update");
            foreach (var b in All<MonoBehaviour>()) {
                if (b.gameObject.activeInHierarchy) b.StepCoroutines();
            }
            Touch();
            Send("LateUpdate");

            Input.EndFrame();
            elapsed += 1.0 / frameRate;
            Time.time = (float)elapsed;
            if (pendingScene is int index) {
                pendingScene = null;
                Load(index);
            }
        }

        private static void Send(string message)
        {
            foreach (var b in All<MonoBehaviour>()) {
                if (b.started && b.gameObject.activeInHierarchy) b.Send(message);
            }
        }

        // A trigger's behaviours hear of each collider once each time it starts to overlap.
        private static void Touch()
        {
            var colliders = All<Collider>();
            foreach (var trigger in colliders.Where(c => c.isTrigger)) {
                foreach (var other in colliders.Where(c => c != trigger)) {
                    if (!trigger.Overlaps(other)) {
                        overlaps.Remove((trigger, other));
                    } else if (overlaps.Add((trigger, other))) {
                        foreach (var b in trigger.gameObject.components.OfType<MonoBehaviour>()) b.Send("OnTriggerEnter", other);
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => 1f / Engine.frameRate;
    }

    public enum KeyCode
    {
        None = 0,
        Tab = 9
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static bool clicked;
        internal static GameObject pointerTarget;
        internal static Action buttons;

        public static Vector3 mousePosition { get; private set; }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && clicked;

        // Set by the host: a held axis lasts until changed, the rest only for the next frame.
        public static void Hold(string axisName, float value) => axes[axisName] = value;
        public static void Press(KeyCode key) => keys.Add(key);
        public static void Button(Action press) => buttons += press;

        public static void Move(float dx, float dy)
        {
            axes["Mouse X"] = dx;
            axes["Mouse Y"] = dy;
            mousePosition += new Vector3(dx, dy, 0);
        }

        // A left click, on target when one is given: the cursor moves onto it first.
        public static void Click(GameObject target)
        {
            clicked = true;
            pointerTarget = target;
            if (target) mousePosition = target.transform.position;
        }

        internal static void EndFrame()
        {
            keys.Clear();
            clicked = false;
            pointerTarget = null;
            buttons = null;
            axes["Mouse X"] = axes["Mouse Y"] = 0;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load takes place at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}
