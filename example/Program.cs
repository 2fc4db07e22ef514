// The engine's host part: starts at scene 0, reads one command a line from standard input, runs
// frames and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;

// Numbers this program formats, such as the times and angles printed below, then use a point as
// decimal separator on any machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Load calls build, so build must be set first; scene 0 gets only the menu object from
// Scenes.Build.
Engine.build = Scenes.Build;
Engine.Load(0);

string line;
while ((line = Console.ReadLine()) != null) {
    // Runs of spaces count as one, and a blank line gives no words and is skipped.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    switch (words[0]) {
        case "press":
            // The method is only queued here; like key, mouse and click input, it acts in the
            // first frame of the next wait.
            if (!Scenes.Press(words[1])) Console.WriteLine($"nothing on screen has {words[1]}");
            break;
        case "key":
            Input.Press(Enum.Parse<KeyCode>(words[1]));
            break;
        case "hold":
            // A held axis keeps its value every frame until the next hold, so hold Vertical 1
            // keeps walking.
            Input.Hold(words[1], Number(2));
            break;
        case "mouse":
            Input.Move(Number(1), Number(2));
            break;
        case "click":
            GameObject target = words.Length > 1 ? Engine.Find(words[1]) : null;
            if (words.Length > 1 && !target) Console.WriteLine($"nothing on screen is {words[1]}");
            Input.Click(target);
            break;
        case "wait":
            // Runs round(seconds × frameRate) frames, so wait 0.5 at 60 a second is 30 frames;
            // only after them is the screen printed.
            Engine.Run(Number(1));
            PrintScreen();
            break;
        default:
            Console.WriteLine("commands: press METHOD, key KEY, hold AXIS VALUE, mouse DX DY, click [NAME], wait SECONDS");
            break;
    }
}

static void PrintScreen()
{
    Console.WriteLine($"{Time.time:0.00} screen of scene {Engine.scene}");
    GameObject player = Engine.Find("Player");
    if (!player) return;
    // Yaw is atan2(x, z) of the player's facing in degrees, so facing +x prints 90; view.y is
    // clamped since rounding can push it past 1, where Asin gives NaN.
    Vector3 facing = player.transform.forward, view = Engine.Find("Camera").transform.forward;
    Console.WriteLine($"  player at {player.transform.position}, yaw {Math.Atan2(facing.x, facing.z) * 180 / Math.PI:0.0}, " +
        $"pitch {Math.Asin(Math.Clamp(view.y, -1, 1)) * 180 / Math.PI:0.0}, cursor {Cursor.lockState}");
    var text = Engine.All<TextMeshProUGUI>().First();
    if (text.color.a > 0) Console.WriteLine($"  notification: {text.text}");
    string notebook = "closed";
    var manager = Engine.All<NotebookManager>().FirstOrDefault();
    // Engine.All leaves out inactive objects, so a hidden notebook has no manager and prints
    // closed.
    if (manager) {
        notebook = $"open, holding {Name(manager.Dragging)}, " +
            string.Join(", ", Engine.All<NotebookAnswerSlot>().Select(s => $"{s.gameObject.name} {Name(s.current)}"));
    }
    Console.WriteLine($"  watch {(Engine.Find("WatchCanvas") ? "open" : "closed")}, model at height " +
        $"{Engine.Find("Watch").transform.localPosition.y:0.00}; notebook {notebook}");
    foreach (var r in Engine.All<Renderer>()) Console.WriteLine($"  {r.gameObject.name} shows {r.material.name}");
    foreach (var s in Engine.All<RoomAudio>().First().GetComponentsInChildren<AudioSource>()) {
        Console.WriteLine($"  music {s.clip.name} at volume {s.volume:0.00}, sample {s.timeSamples}");
    }
}

static string Name(NotebookOption option) => option ? option.gameObject.name : "nothing";
