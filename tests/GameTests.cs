using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the room (scene 3) as the example host builds it, without the intro message
// unless it asks for a new game.
public class GameTests
{
    private readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        GameState.deliveredIntroMessage = true;
        Engine.frameRate = 60;
        // EndFrame zeros only the mouse axes, so a held Vertical or Horizontal would carry over
        // from the previous test.
        Input.Hold("Vertical", 0);
        Input.Hold("Horizontal", 0);
        Engine.build = Scenes.Build;
        Engine.Load(3);
        Engine.Frame();
    }

    private static Transform Find(string name) => Engine.Find(name).transform;
    private static TextMeshProUGUI Notification => Engine.All<TextMeshProUGUI>().First();
    private static AudioSource[] Music => Engine.All<RoomAudio>().First().GetComponentsInChildren<AudioSource>();
    /// <summary>
    /// The clip is a regular expression, so Footstep. counts all three footstep clips.
    /// </summary>
    private int Sounds(string clip) => Regex.Matches(output.ToString(), $"sound {clip} ").Count;

    private static void Look(float dx, float dy)
    {
        Input.Move(dx, dy);
        Engine.Run(0.05f);
    }

    private static void Click(string name)
    {
        Input.Click(name == null ? null : Engine.Find(name));
        Engine.Frame();
    }

    private static void Press(string button)
    {
        Assert.True(Scenes.Press(button));
        Engine.Frame();
    }

    private static void OpenNotebook()
    {
        Press("OpenNotebookButton");
        Engine.Frame();
    }

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        // Scenes 0 and 7 both build only the menu; the press runs in the frame Press adds and
        // LoadScene's load happens at that frame's end, so Engine.scene has changed by the check.
        foreach (var (from, button, to) in new[] { (0, "StartButton", 3), (0, "CreditsButton", 6), (0, "InstructionsButton", 7), (7, "MenuButton", 0) }) {
            Engine.Load(from);
            Press(button);
            Assert.Equal(to, Engine.scene);
        }
    }

    [Fact]
    public void WalkingMovesAtOneUnitASecondWithFootsteps()
    {
        Input.Hold("Vertical", 1);
        Engine.Run(1.1f);
        Assert.Equal(1.1f, Find("Player").position.z, 2);
        Assert.Equal(3, Sounds("Footstep."));
        Input.Hold("Horizontal", 1);
        Engine.Run(1);
        // Both axes at 1 still give one unit a second, split evenly: each axis gets 1/√2 ≈ 0.71,
        // so z ends near 1.81 and x near 0.71.
        Assert.Equal(1.1f + 1 / MathF.Sqrt(2), Find("Player").position.z, 2);
        Assert.Equal(1 / MathF.Sqrt(2), Find("Player").position.x, 2);
        Input.Hold("Vertical", 0);
        Input.Hold("Horizontal", 0);
        int steps = Sounds("Footstep.");
        Engine.Run(1);
        Assert.Equal(steps, Sounds("Footstep."));
        // Above 100 frames a second a frame's step is under 0.01.
        Engine.frameRate = 120;
        Input.Hold("Vertical", 1);
        Engine.Run(1.1f);
        // At 120 frames a second the same 1.1 s of walking is expected to give the same 3 steps.
        Assert.Equal(steps + 3, Sounds("Footstep."));
    }

    [Fact]
    public void MouseTurnsThePlayerAndTiltsTheCamera()
    {
        Look(10, 5);
        // The expected turn is 4 degrees per mouse unit: 10 across gives 40 degrees of yaw and 5
        // up gives 20 degrees of pitch, from one frame's move.
        Assert.Equal(MathF.Sin(40 * MathF.PI / 180), Find("Player").forward.x, 3);
        Assert.Equal(MathF.Sin(20 * MathF.PI / 180), Find("Camera").forward.y, 3);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Look(0, 100);
        // 100 up would be 400 degrees; the camera is expected to stop at looking straight up.
        Assert.Equal(1, Find("Camera").forward.y, 3);
        Input.Hold("Vertical", 1);
        Engine.Run(1);
        // Walking follows the player's 40 degree yaw, not the camera's pitch: one unit forward
        // gives x = sin 40° ≈ 0.64.
        Assert.Equal(MathF.Sin(40 * MathF.PI / 180), Find("Player").position.x, 2);
    }

    [Fact]
    public void IntroMessageScrollsInOnceAGame()
    {
        GameState.deliveredIntroMessage = false;
        Engine.Load(3);
        Engine.Run(0.5f);
        Assert.Equal("Find out ", Notification.text);
        Engine.Run(1.5f);
        Assert.Equal("Find out who did it.", Notification.text);
        Assert.True(Notification.color.a > 0);
        Engine.Run(3);
        Assert.Equal(0, Notification.color.a);
        // Scene 1 builds a fresh notification text, which stays empty because the flag now marks
        // the intro as delivered.
        Press("OldCrime1Button");
        Engine.Run(1);
        Assert.Equal("", Notification.text);
    }

    [Fact]
    public void LookingAtTheLetterShowsItsMessageOnce()
    {
        // 22.5 mouse units turn the player 90 degrees to face +x, where the letter stands 1 unit
        // from the camera at (0, 1.6, 0).
        Look(22.5f, 0);
        Engine.Run(1.5f);
        Assert.Equal("The letter is unsigned.", Notification.text);
        Engine.Run(2);
        Assert.Equal(0, Notification.color.a);
    }

    [Fact]
    public void NotificationsWithinAFifthOfASecondAreDropped()
    {
        Look(22.5f, 0);
        Engine.Run(3);
        Look(-22.5f, 0);
        // Looking away for about 0.15 s and back shows nothing new; the longer gap below, about
        // 0.35 s, does.
        Engine.Run(0.1f);
        Look(22.5f, 0);
        Assert.Equal(0, Notification.color.a);
        Look(-22.5f, 0);
        Engine.Run(0.3f);
        Look(22.5f, 0);
        Assert.True(Notification.color.a > 0);
    }

    [Fact]
    public void ClickingWhileLookingAtTheDiaryTakesANote()
    {
        Click(null);
        Assert.Equal(0, Sounds("Scribble"));
        // Now facing -x, toward the diary 1 unit away; a click with no target is enough to take
        // the note.
        Look(-22.5f, 0);
        Click(null);
        Assert.Equal(1, Sounds("Scribble"));
    }

    [Fact]
    public void TheLampIsHighlightedOnlyWhileInReach()
    {
        Input.Hold("Vertical", 1);
        Engine.Run(1);
        Input.Hold("Vertical", 0);
        // From z = 1 this 180 degree turn faces the lamp at z = -1, 2 units away and expected out
        // of reach; 0.5 s more walking leaves 1.5 units, in reach.
        Look(45, 0);
        Assert.Equal("LampNormal", Engine.Find("Lamp").GetComponent<Renderer>().material.name);
        Input.Hold("Vertical", 1);
        Engine.Run(0.5f);
        Assert.Equal("LampActivated", Engine.Find("Lamp").GetComponent<Renderer>().material.name);
        Look(-45, 0);
        Assert.Equal("LampNormal", Engine.Find("Lamp").GetComponent<Renderer>().material.name);
    }

    [Fact]
    public void TabTogglesTheWatchAndPausesMouseLook()
    {
        Input.Press(KeyCode.Tab);
        Engine.Run(0.6f);
        Assert.True(Engine.Find("WatchCanvas"));
        Assert.Equal(1, Sounds("WatchSound"));
        Assert.Equal(-0.2f, Find("Watch").localPosition.y, 2);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // This move would turn the player 40 degrees if mouse look ran; forward.z staying 1 shows
        // it was paused.
        Look(10, 0);
        Input.Press(KeyCode.Tab);
        Engine.Run(0.6f);
        Assert.False(Engine.Find("WatchCanvas"));
        Assert.Equal(-0.5f, Find("Watch").localPosition.y, 2);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Equal(1, Find("Player").forward.z, 4);
    }

    [Fact]
    public void WatchButtonsTravelBetweenCrimes()
    {
        // Scenes 1 to 3 all build the same room, so each button is found again after a load; the
        // Tab frame opens the watch before the press.
        foreach (var (button, scene) in new[] { ("OldCrime1Button", 1), ("OldCrime2Button", 2), ("CurrentCrimeButton", 3) }) {
            Input.Press(KeyCode.Tab);
            Engine.Frame();
            Press(button);
            Assert.Equal(scene, Engine.scene);
        }
    }

    [Fact]
    public void NotebookOpensOverTheWatchAndClosingReturnsTheHeldOption()
    {
        Input.Press(KeyCode.Tab);
        Engine.Frame();
        OpenNotebook();
        Assert.True(Engine.Find("Notebook"));
        Assert.False(Engine.Find("WatchCanvas"));
        Transform option = Find("Option1"), holder = Find("Holder1");
        Click("Option1");
        Press("CloseButton");
        Assert.False(Engine.Find("Notebook"));
        Assert.Equal(holder, option.parent);
        Assert.Equal(holder.position, option.position);
    }

    [Fact]
    public void OptionsAreDraggedIntoSlotsAndBack()
    {
        OpenNotebook();
        var manager = Engine.All<NotebookManager>().First();
        Click("Holder1");
        Look(50, 0);
        // Click put the cursor on Holder1 at x = 100; the 50 unit move takes it to 150, and the
        // held option follows the cursor.
        Assert.Equal(150, Find("Option1").position.x);
        Click("Slot1");
        Assert.Equal(Find("Slot1").position, Find("Option1").position);
        Click("Option1");
        Assert.Equal(Find("Holder1"), Find("Option1").parent);
        Click("Option2");
        // A click on nothing drops the held option, which returns to its holder.
        Click(null);
        Assert.Null(manager.Dragging);
        Assert.Equal(Find("Holder2").position, Find("Option2").position);
        Click("Option1");
        Click("Slot1");
        // Holder1 is empty now, as Option1 sits in Slot1, so clicking it picks nothing up.
        Click("Holder1");
        Assert.Null(manager.Dragging);
    }

    [Fact]
    public void DroppingOnAFilledSlotSendsItsOptionBack()
    {
        OpenNotebook();
        Click("Option1");
        Click("Slot1");
        Click("Option2");
        Click("Slot1");
        Assert.Equal("Option2", Engine.Find("Slot1").GetComponent<NotebookAnswerSlot>().current.gameObject.name);
        Assert.Equal(Find("Holder1"), Find("Option1").parent);
        Assert.Equal(Find("Holder1").position, Find("Option1").position);
    }

    [Fact]
    public void FinishingNamesTheCulpritOnlyWithBothSlotsFilled()
    {
        // Option1 carries answerTo 1 and Option2 answerTo 2 (i % 3 when the room is built); one
        // filled slot keeps the scene, and the two orders lead to scenes 4 and 5.
        foreach (var (first, second, ending) in new[] { ("Option1", "Option2", 4), ("Option2", "Option1", 5) }) {
            Engine.Load(3);
            OpenNotebook();
            Click(first);
            Click("Slot1");
            Press("FinishButton");
            Assert.Equal(3, Engine.scene);
            Click(second);
            Click("Slot2");
            Press("FinishButton");
            Assert.Equal(ending, Engine.scene);
        }
    }

    [Fact]
    public void WalkingIntoTheZoneAddsAStemInTimeThatFadesIn()
    {
        Assert.Equal("RoomTheme", Music.Single().clip.name);
        Assert.Equal(1, Music[0].volume);
        // The player's 0.6 deep box first overlaps the zone's 1 unit deep box when its centre
        // passes z = 3 − (1 + 0.6) / 2 = 2.2, about 2.2 s of walking.
        Input.Hold("Vertical", 1);
        while (Music.Length == 1) Engine.Frame();
        Input.Hold("Vertical", 0);
        Engine.Run(0.4f);
        Assert.Equal("ZoneStem", Music[1].clip.name);
        Assert.Equal(0.5f, Music[1].volume, 1);
        // Within one sample of the theme: the stem is expected to join at the theme's play
        // position rather than from 0.
        Assert.InRange(Music[1].timeSamples - Music[0].timeSamples, -1, 1);
        Engine.Run(0.5f);
        Assert.Equal(1, Music[1].volume);
    }

    [Fact]
    public void TheZoneAddsItsStemOnceAndOnlyForThePlayer()
    {
        // A non-trigger box placed in the zone is reported to it like any collider, so a single
        // source shows the zone ignores it.
        var box = new GameObject("Box");
        box.AddComponent<Collider>();
        box.transform.position = Find("MusicZone").position;
        Engine.Frame();
        Assert.Single(Music);
        Input.Hold("Vertical", 1);
        // Forward 3 s reaches z = 3, inside; back 2 s reaches z = 1, clear of the zone; the engine
        // reports the second entry too, as it forgets ended overlaps, so two sources mean one
        // stem.
        Engine.Run(3);
        Input.Hold("Vertical", -1);
        Engine.Run(2);
        Input.Hold("Vertical", 1);
        Engine.Run(2);
        Assert.Equal(2, Music.Length);
    }

    [Fact]
    public void TheVoiceLinePlaysOnceWhenTheRoomStarts()
    {
        Engine.Run(1);
        Assert.Equal(1, Sounds("VoiceLine"));
    }
}
