// The host's part of the scene files: builds each scene's objects in code and fills their
// [SerializeField] fields by reflection, as Unity's loader does.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Scenes 1 to 3 are the crime room; the menu, endings, credits and instructions hold their buttons.
    /// </summary>
    public static void Build(int index)
    {
        if (index >= 1 && index <= 3) {
            Room();
        } else {
            new GameObject("Menu").AddComponent<MainMenuManager>();
        }
    }

    /// <summary>
    /// A UI button: the public method on a behaviour of an active object, called in the next frame.
    /// </summary>
    public static bool Press(string method)
    {
        foreach (var b in Engine.All<MonoBehaviour>()) {
            MethodInfo handler = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, System.Type.EmptyTypes);
            if (handler == null) continue;
            Input.Button(() => handler.Invoke(b, null));
            return true;
        }
        return false;
    }

    private static void Room()
    {
        // The player stands with its feet at the origin, looking along +z; the camera is at eye height.
        var player = Make("Player", new Vector3(0, 1, 0));
        player.tag = "Player";
        player.AddComponent<Collider>().size = new Vector3(0.6f, 2, 0.6f);
        var steps = new List<AudioClip> { Clip("Footstep1"), Clip("Footstep2"), Clip("Footstep3") };
        Add<CharacterController>(player, "footsteps", steps, "audioSource", player.AddComponent<AudioSource>());
        var camera = Make("Camera", new Vector3(0, 0.6f, 0), player);
        camera.AddComponent<MouseCamLook>();
        camera.AddComponent<LookTriggerTriggerer>();
        Add<WatchController>(camera, "watch", Make("Watch", new Vector3(0.2f, -0.2f, 0.4f), camera));

        var ui = Make("UI", Vector3.zero);
        var watchCanvas = Make("WatchCanvas", Vector3.zero, ui);
        var notebook = Make("Notebook", Vector3.zero, ui);
        var background = Make("NotificationBackground", Vector3.zero, ui).AddComponent<Image>();
        background.color = new Color(0, 0, 0, 0.6f);
        var manager = Add<UIManager>(ui, "watchCanvas", watchCanvas, "notebookCanvas", notebook, "notificationBackground", background,
            "notificationText", Make("NotificationText", Vector3.zero, ui).AddComponent<TextMeshProUGUI>());
        manager.watchSource = ui.AddComponent<AudioSource>();
        manager.watchSound = Clip("WatchSound");

        // The notebook's objects stand at screen positions: options on the left, answer slots on the right.
        var slots = new List<NotebookAnswerSlot>();
        for (int i = 1; i <= 3; i++) {
            var holder = Make("Holder" + i, new Vector3(100, 400 - 100 * i, 0), notebook);
            holder.AddComponent<NotebookOptionHolder>();
            Make("Option" + i, Vector3.zero, holder).AddComponent<NotebookOption>().answerTo = i % 3;
            if (i < 3) slots.Add(Make("Slot" + i, new Vector3(400, 400 - 100 * i, 0), notebook).AddComponent<NotebookAnswerSlot>());
        }
        Add<NotebookManager>(notebook, "dragParent", Make("DragParent", Vector3.zero, notebook), "answers", slots);

        Add<IntroMessageDeliverer>(Make("Intro", Vector3.zero), "introMsg", "Find out who did it.");
        // The clues stand 1 unit from the camera: the letter to the right, the diary to the left, the lamp behind.
        Add<TextMessageTrigger>(Clue("Letter", new Vector3(1, 1.6f, 0)), "message", "The letter is unsigned.");
        var diary = Clue("Diary", new Vector3(-1, 1.6f, 0));
        diary.AddComponent<AudioSource>();
        diary.AddComponent<InteractableObject>().scribble = Clip("Scribble");
        var lamp = Clue("Lamp", new Vector3(0, 1.6f, -1));
        lamp.AddComponent<Renderer>().material = new Material { name = "LampNormal" };
        Add<TriggerTest>(lamp, "activated", new Material { name = "LampActivated" });

        // The source that RoomAudio copies for each stem stands for a prefab asset.
        var prefab = Make("MusicSource", Vector3.zero).AddComponent<AudioSource>();
        Add<RoomAudio>(Make("RoomAudio", Vector3.zero), "audioPrefab", prefab, "startClips", new List<AudioClip> { Clip("RoomTheme") });
        // A zone across the room, 2.5 to 3.5 units ahead.
        var zone = Make("MusicZone", new Vector3(0, 1, 3));
        var area = zone.AddComponent<Collider>();
        area.size = new Vector3(4, 2, 1);
        area.isTrigger = true;
        zone.AddComponent<DynamicAudio>().clip = Clip("ZoneStem");

        var voice = Make("Voice", Vector3.zero);
        voice.AddComponent<AudioSource>();
        voice.AddComponent<VoiceLines>().voiceClip = Clip("VoiceLine");
    }

    private static GameObject Make(string name, Vector3 position, GameObject parent = null)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform, false);
        o.transform.localPosition = position;
        return o;
    }

    private static GameObject Clue(string name, Vector3 position)
    {
        var o = Make(name, position);
        o.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        return o;
    }

    private static AudioClip Clip(string name) => new AudioClip { name = name };

    // Adds the component and sets its fields from name and value pairs.
    private static T Add<T>(GameObject o, params object[] fields) where T : Component
    {
        var c = o.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        }
        return c;
    }
}
