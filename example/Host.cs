/*
 * Builds the game's scene and then carries out text commands against it. The constructor looks up
 * the type named after the game plus "Scene", calls its static Build, and starts the Player. It
 * then keeps the scene's MainGameScript, whose gameIsDead flag drives Over. Do splits each line
 * into words, finds the named active object for two-word commands, and picks a case from the
 * command word and the word count. The held field is shared by all mouse commands: Mouse records
 * it, enter, exit and mouse reuse it, and drag clears it.
 */
using System;
using System.Globalization;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Does the host's part: builds a game's scene (the class GameScene), starts the player, and
/// carries out one command a line until the game has called die.
/// </summary>
public class Host
{
    const int dragFrames = 10;
    bool held;
    MainGameScript game;

    public Host(string game)
    {
        // The name is suffixed, so "BrickDivider" looks for BrickDividerScene; a null result
        // becomes an ArgumentException, which Program reports before exiting with 2.
        Type scene = Type.GetType(game + "Scene");
        if (scene == null)
        {
            throw new ArgumentException("no such game: " + game);
        }
        Player.Reset();
        // Build is static and takes no parameters, so it is invoked with a null target and no
        // arguments.
        scene.GetMethod("Build").Invoke(null, null);
        Player.Play();
        // Runs one frame after Play, before any command is read.
        Player.Step();
        this.game = UnityEngine.Object.FindObjectOfType<MainGameScript>();
    }

    /// <summary>
    /// The game has called die: no frame runs and no command is carried out any more.
    /// </summary>
    public bool Over { get { return game.gameIsDead; } }

    public void Do(string line)
    {
        // Runs of spaces and tabs count as one separator, so "  click   button3 " yields exactly
        // two words.
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || Over)
        {
            return;
        }
        GameObject target = null;
        // For two-word commands other than key and wait, the second word names an object;
        // GameObject.Find sees only active objects.
        if (words.Length == 2 && words[0] != "key" && words[0] != "wait")
        {
            target = GameObject.Find(words[1]);
            if (target == null)
            {
                Console.WriteLine("no active object named " + words[1]);
                return;
            }
        }
        // Dispatches on the word and the count together, e.g. "drag 0 0 3 1" becomes "drag/5"; a
        // wrong count falls through to default.
        switch (words[0] + "/" + words.Length)
        {
            case "click/2":
                // A click is a press and a release, each stepping once, so it takes two frames.
                Mouse(target, true, "OnMouseDown");
                Mouse(target, false, "OnMouseUp", "OnMouseUpAsButton");
                break;
            case "down/2":
                Mouse(target, true, "OnMouseDown");
                break;
            case "up/2":
                Mouse(target, false, "OnMouseUp");
                break;
            case "enter/2":
                // Enter and exit keep the button state left by the last mouse command.
                Mouse(target, held, "OnMouseEnter");
                break;
            case "exit/2":
                Mouse(target, held, "OnMouseExit");
                break;
            case "key/2":
                KeyCode key;
                if (!Enum.TryParse(words[1], out key))
                {
                    Console.WriteLine("no key " + words[1]);
                    return;
                }
                Player.PressKey(key);
                Player.Step();
                break;
            case "mouse/3":
                Player.SetMouse(Point(words, 1), held);
                Player.Step();
                break;
            case "drag/5":
                Vector3 from = Point(words, 1), to = Point(words, 3);
                // With dragFrames 10, i runs 0 to 10, moving the held mouse through 11 points at t
                // = 0, 0.1, ..., 1; it stops early if the game dies.
                for (int i = 0; i <= dragFrames && !Over; i++)
                {
                    Player.SetMouse(Vector3.Lerp(from, to, (float)i / dragFrames), true);
                    Player.Step();
                }
                // The assignment clears held and releases the button at the end point; the last
                // frame runs only while the game lives.
                Player.SetMouse(to, held = false);
                if (!Over)
                {
                    Player.Step();
                }
                break;
            case "wait/2":
                // Seconds become whole frames, e.g. 1.5 s with a frameTime of 0.02 gives 75 steps;
                // a result of zero or less steps nothing.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Player.frameTime); i > 0 && !Over; i--)
                {
                    Player.Step();
                }
                break;
            case "show/2":
                foreach (var named in Player.FindAll(words[1]))
                {
                    Show(named.transform, "");
                }
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Stores the button state, moves the mouse to the target's world position, sends each message
    /// in the given order, then runs one frame.
    /// </summary>
    void Mouse(GameObject target, bool held, params string[] messages)
    {
        this.held = held;
        Player.SetMouse(target.transform.position, held);
        foreach (var message in messages)
        {
            Player.SendMouseMessage(target, message);
        }
        Player.Step();
    }

    static Vector3 Point(string[] words, int index)
    {
        // Reads two consecutive words as x and y in invariant culture, so "1.5" parses the same
        // everywhere; z is always 0.
        return new Vector3(float.Parse(words[index], CultureInfo.InvariantCulture), float.Parse(words[index + 1], CultureInfo.InvariantCulture), 0);
    }

    static void Show(Transform transform, string indent)
    {
        // Each line gives indent, name, an inactive marker when activeSelf is false, and world
        // position.
        string line = indent + transform.name + (transform.gameObject.activeSelf ? " " : " inactive ") + transform.position;
        // Rotation is printed only beyond 0.01 degrees, rounded to whole degrees.
        if (Mathf.Abs(transform.eulerAngles.z) > 0.01f)
        {
            line += string.Format(CultureInfo.InvariantCulture, " turned {0:F0}", transform.eulerAngles.z);
        }
        if (transform.localScale != Vector3.one)
        {
            line += " scale " + transform.localScale;
        }
        var sequence = transform.GetComponent<ObjectSequence>();
        if (sequence != null)
        {
            line += " shows " + sequence.CurrentChildIndex;
        }
        var sprite = transform.GetComponent<SpriteRenderer>();
        // The sprite name is printed only when it differs from the object's name, as it does not
        // for sprites made by Kit.Art.
        if (sprite != null && sprite.sprite != null && sprite.sprite.name != transform.name)
        {
            line += " sprite " + sprite.sprite.name;
        }
        if (sprite != null && (!sprite.enabled || sprite.color.a < 1))
        {
            line += sprite.enabled ? string.Format(CultureInfo.InvariantCulture, " alpha {0:F1}", sprite.color.a) : " hidden";
        }
        Console.WriteLine(line);
        // Children of an inactive object are not listed; each level of depth adds two spaces of
        // indent.
        for (int i = 0; i < transform.childCount && transform.gameObject.activeSelf; i++)
        {
            Show(transform.GetChild(i), indent + "  ");
        }
    }
}
