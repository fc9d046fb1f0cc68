/*
 * Reads commands from standard input until end of input, the word quit or the application
 * quitting, splits each line on spaces and hands the words to Apply, which drives input, trigger
 * and collision messages or prints state and then advances one frame. Each accepted line is echoed
 * with "> " first, and a malformed command prints "? " and its message without stopping the loop.
 * Find, Player and Collider turn names into scene objects and throw ArgumentException when none
 * fits, which that same catch reports. Show walks the active hierarchy depth first, and Describe
 * turns each component into a short text.
 */
using System;
using System.Globalization;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays Unity's part: makes the assets, registers the two scenes, loads Menu, then applies one typed
/// command a line and runs one frame after each.
/// </summary>
internal static class Program
{
    private static bool quit;

    private static void Main()
    {
        // Invariant culture makes float.Parse and the printed numbers use a dot whatever the
        // machine's locale, so "wait 0.5" parses the same everywhere.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The flag ends both the read loop and any wait in progress.
        Application.quitting += () => quit = true;

        Assets.Make();
        Engine.RegisterScene("Menu", MenuScene.Build);
        Engine.RegisterScene("Game", GameScene.Build);
        SceneManager.LoadScene("Menu");
        // One frame runs before the first command is read.
        Engine.RunFrame();

        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            // Removing empty entries means repeated spaces make no empty words and a blank line
            // gives zero words.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            // The echo comes before Apply, so any "?" line follows the command that caused it.
            Console.WriteLine("> " + line);
            // A missing word indexes past the array, a bad number or key name fails to parse, and
            // Enum.Parse on a null name throws an ArgumentException subclass; all of these are
            // reported, and any other exception ends Main.
            try
            {
                Apply(words);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is IndexOutOfRangeException)
            {
                Console.WriteLine("? " + ex.Message);
            }
        }
    }

    private static void Apply(string[] words)
    {
        // A command given alone has a null argument.
        string argument = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "press":
                Input.PressButton(argument);
                break;
            case "hold":
                Input.HoldButton(argument);
                break;
            case "release":
                Input.ReleaseButton(argument);
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(argument));
                break;
            case "axis":
                Input.SetAxis(argument, float.Parse(words[2]));
                break;
            case "click":
                // The object's world position becomes a screen point, so the click lands on it.
                Input.mousePosition = Camera.main.WorldToScreenPoint(Find(argument).transform.position);
                Input.Click();
                break;
            case "enter":
            case "leave":
                Touch(Find(argument), Player(), words[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D");
                break;
            case "hit":
                // The form is "hit target speed [by]"; without a fourth word the player is the one
                // hitting.
                Hit(Find(argument), words.Length > 3 ? Find(words[3]) : Player(), float.Parse(words[2]));
                break;
            case "wait":
                // With Time.time at 1.0 and "wait 0.5", end is 1.5 and frames run until time
                // reaches 1.4999; the small margin keeps float rounding from adding a frame. The
                // return skips the extra frame that other commands get.
                float end = Time.time + float.Parse(argument);
                while (Time.time < end - 0.0001f && !quit)
                {
                    Engine.RunFrame();
                }
                return;
            case "show":
                if (argument == null)
                {
                    Console.WriteLine($"time {Time.time:0.00} scale {Time.timeScale:0.##} screen {Screen.width}x{Screen.height}" + (Screen.fullScreen ? " fullscreen" : " windowed"));
                }
                // Only root objects are listed, because Show recurses into children.
                foreach (GameObject go in argument == null ? Engine.SceneObjects.Where(g => g.transform.parent == null) : new[] { Find(argument) })
                {
                    Show(go, 0);
                }
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        Engine.RunFrame();
    }

    /// <summary>
    /// The first active scene object of that name; a copy made by Instantiate answers to its
    /// original's name.
    /// </summary>
    private static GameObject Find(string name)
    {
        // Inactive objects are skipped, and the first match in SceneObjects order wins.
        return Engine.SceneObjects.FirstOrDefault(go => go.activeInHierarchy && (go.name == name || go.name == name + "(Clone)"))
            ?? throw new ArgumentException("no active object named " + name);
    }

    private static GameObject Player()
    {
        return UnityEngine.Object.FindObjectOfType<Player>()?.gameObject ?? throw new ArgumentException("no player");
    }

    /// <summary>
    /// A trigger message to both objects, as Unity sends it while both colliders are enabled.
    /// </summary>
    private static void Touch(GameObject zone, GameObject player, string message)
    {
        Collider2D zoneCollider = Collider(zone);
        Collider2D playerCollider = Collider(player);
        // Each side receives the other's collider.
        player.SendMessage(message, zoneCollider);
        zone.SendMessage(message, playerCollider);
    }

    private static void Hit(GameObject target, GameObject by, float speed)
    {
        Collider2D targetCollider = Collider(target);
        Collider2D byCollider = Collider(by);
        by.SendMessage("OnCollisionEnter2D", new Collision2D(targetCollider, new Vector2(0, speed)));
        // Each side gets the other's collider and a vector of opposite sign: by gets (0, speed)
        // and target gets (0, -speed).
        target.SendMessage("OnCollisionEnter2D", new Collision2D(byCollider, new Vector2(0, -speed)));
    }

    private static Collider2D Collider(GameObject go)
    {
        Collider2D collider = go.GetComponent<Collider2D>();
        // A disabled collider is treated like a missing one, so the command is reported instead of
        // sent.
        if (collider == null || !collider.enabled)
        {
            throw new ArgumentException(go.name + " has no enabled collider");
        }
        return collider;
    }

    /// <summary>
    /// One line an active object: position and rotation where not zero, then what it shows.
    /// </summary>
    private static void Show(GameObject go, int depth)
    {
        // Returning here hides the whole inactive subtree.
        if (!go.activeInHierarchy)
        {
            return;
        }
        string line = new string(' ', depth * 2) + go.name;
        if (go.transform.position != Vector3.zero)
        {
            // The cast to Vector2 drops z from the printout.
            line += " at " + (Vector2)go.transform.position;
        }
        float angle = go.transform.rotation.EulerZ;
        // Angles within 0.01 of 0 or 360 count as unrotated, so 359.995 prints nothing.
        if (angle > 0.01f && angle < 359.99f)
        {
            line += $" rotated {angle:0.#}";
        }
        foreach (Component component in go.GetComponents<Component>())
        {
            string shown = Describe(component);
            if (shown != null)
            {
                line += " | " + shown;
            }
        }
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Show(go.transform.GetChild(i).gameObject, depth + 1);
        }
    }

    private static string Describe(Component component)
    {
        // The first matching case wins, so SpriteRenderer and TrailRenderer come before Renderer,
        // and the virtual camera comes before MonoBehaviour.
        switch (component)
        {
            case SpriteRenderer r:
                return $"sprite {r.sprite?.name ?? "none"} {r.color}" + Off(r.enabled);
            case TrailRenderer t:
                return "trail " + (t.colorGradient.colorKeys.Length > 0 ? t.colorGradient.colorKeys[0].color.ToString() : "none");
            case Renderer r:
                return component.GetType().Name + Off(r.enabled);
            case TextMeshPro t:
                return $"text \"{t.text}\"" + Off(t.enabled);
            case Collider2D c:
                return "collider" + Off(c.enabled);
            case Animator a:
                return "animator " + string.Join(",", a.triggers);
            case AudioSource s:
                return $"audio {s.clip?.name ?? "none"}{(s.isPlaying ? " playing" : "")} volume {s.volume:0.##}" + (s.lastOneShot != null ? $" last {s.lastOneShot.name} ({s.oneShotCount})" : "");
            case ParticleSystem p:
                string played = p.playCount > 0 ? $"particles played {p.playCount}" : null;
                // The colour shows only when its maximum is not the default all-zero Color.
                string colour = p.startColor.colorMax.Equals(default(Color)) ? null : $"particles colour {p.startColor.colorMin}-{p.startColor.colorMax}";
                // The result is both parts joined, whichever part exists, or null.
                return played != null && colour != null ? played + " | " + colour : played ?? colour;
            case Rigidbody2D b:
                // A body at rest is left out.
                return b.velocity != Vector2.zero || b.angularVelocity != 0 ? $"velocity {b.velocity} spin {b.angularVelocity:0.#}" : null;
            case Camera c:
                return "camera " + c.backgroundColor;
            case CinemachineVirtualCamera v:
                // The gain is 0 when the camera has no noise component, so no shake is printed.
                float gain = v.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>()?.m_AmplitudeGain ?? 0;
                return $"vcam priority {v.Priority} follows {v.Follow?.name ?? "none"}" + (gain > 0 ? $" shake {gain:0.##}" : "") + Off(v.enabled);
            case MonoBehaviour m:
                return m.GetType().Name + Off(m.enabled);
            default:
                return null;
        }
    }

    /// <summary>
    /// Disabled components are marked " (off)".
    /// </summary>
    private static string Off(bool enabled) => enabled ? "" : " (off)";
}
