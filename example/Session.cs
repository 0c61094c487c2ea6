/*
 * Drives the game from the console. Main starts at the menu scene and prints the screen. Then, for
 * each non-blank input line, it echoes the line, plays it with Do, and prints any refusal followed
 * by a fresh Screen snapshot. The loop ends at end of input or once Host.Quit is set. Do acts only
 * as a player could: a button tap, the steering axis, waiting, moving the skier onto a collider,
 * or the back key.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The host's part: starts the app at a scene and plays the player's typed actions on it, one a
/// line, printing what the screen shows and plays after each.
/// </summary>
public static class Session
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            // Blank lines are skipped without echo or a new snapshot.
            if (line.Trim() == "") continue;
            Console.WriteLine("> " + line);
            var refused = Do(line);
            if (refused != null) Console.WriteLine(refused);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>A new start of the app at that scene, with the PlayerPrefs it finds in its file.</summary>
    public static void Start(int scene = 0)
    {
        Host.Reset();
        Scenes.Register();
        Host.Load(scene);
        Host.Step();
    }

    /// <summary>Plays one action; returns why it was refused, or null.</summary>
    public static string Do(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only a line of exactly two words has an argument. With more words arg is null, so every
        // guarded case fails and the line is reported as unknown.
        var arg = words.Length == 2 ? words[1] : null;
        switch (words[0])
        {
            case "tap" when arg != null:
                // Host.Find only lists active buttons in the scene, so a hidden button such as
                // Revive before a crash is refused as not on the screen.
                var button = Host.Find<Button>().FirstOrDefault(b => b.gameObject.name == arg);
                if (button == null) return "No button " + arg + " on the screen.";
                button.onClick.Invoke();
                break;
            case "steer" when arg == "left" || arg == "right" || arg == "none":
                // The axis keeps this value until another steer command, across any number of
                // steps.
                CrossPlatformInputManager.SetAxis("Horizontal", arg == "left" ? -1 : arg == "right" ? 1 : 0);
                break;
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) && seconds >= 0:
                // The step count is the rounded number of fixed steps in that time; with a step of
                // 0.02, "wait 1" runs 50 steps and "wait 0" runs none. It returns directly, so it
                // skips the extra step taken below, and it stops early if the app quits.
                for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0 && !Host.Quit; i--) Host.Step();
                return null;
            case "pass" when arg != null:
            case "hit" when arg != null:
                var skier = GameObject.FindWithTag("Player");
                if (skier == null) return "No skier on the slope.";
                var at = skier.transform.position;
                // "pass" looks only at triggers and "hit" only at solid colliders, with the given
                // tag and strictly ahead in z. The nearest one by straight-line distance is
                // chosen.
                var target = Host.Find<Collider>()
                    .Where(c => c.tag == arg && c.isTrigger == (words[0] == "pass") && c.transform.position.z > at.z)
                    .OrderBy(c => (c.transform.position - at).magnitude).FirstOrDefault();
                if (target == null) return "Nothing tagged " + arg + " ahead.";
                var to = target.transform.position;
                // The skier jumps to the target's x and z but keeps its own height, and only then
                // is the contact delivered to both sides.
                skier.transform.position = new Vector3(to.x, at.y, to.z);
                Host.Contact(skier.GetComponent<Collider>(), target);
                break;
            case "back" when arg == null:
                // The key counts as down only during the next Step, which copies the pressed keys
                // into the down set and then clears them.
                Host.PressKey(KeyCode.Escape);
                break;
            default:
                return "Unknown action: " + line.Trim();
        }
        int loads = Host.Loads;
        Host.Step();
        // When the step loaded a scene, one more step runs the new scene's Start callbacks, since
        // Load itself only calls Awake.
        if (Host.Loads != loads) Host.Step();
        return null;
    }

    /// <summary>The active texts and buttons, the camera, the skier, the sounds and the particles.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        // Texts whose parent holds a Button are captions and are printed in the button list
        // instead.
        foreach (var text in Host.Find<Text>().Where(t => t.transform.parent?.gameObject.GetComponent<Button>() == null))
            screen.AppendLine("  " + text.gameObject.name + ": " + text.text);
        var buttons = Host.Find<Button>().Select(b => "[" + b.gameObject.name + ": " + b.GetComponentInChildren<Text>().text + "]");
        screen.AppendLine("  buttons " + string.Join(" ", buttons));
        foreach (var cam in Host.Find<Camera>()) screen.AppendLine("  camera at " + cam.transform.position);
        var skier = GameObject.FindWithTag("Player");
        if (skier != null)
            screen.AppendLine("  skier at " + skier.transform.position + ", speed " + skier.GetComponent<Rigidbody>().velocity.magnitude.ToString("F1", CultureInfo.InvariantCulture));
        foreach (var sound in Host.Find<AudioSource>().Where(s => s.isPlaying))
            screen.AppendLine("  playing " + sound.clip + " at volume " + sound.volume.ToString("F1", CultureInfo.InvariantCulture));
        foreach (var particles in Host.Find<ParticleSystem>().Where(p => p.emission.enabled))
            screen.AppendLine("  " + particles.gameObject.name + " particles emitting");
        // TrimEnd drops the last line break so that Console.WriteLine does not print an empty
        // line.
        return screen.ToString().TrimEnd();
    }
}
