using System;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>
/// One game played through the example host, as from its start command: each call gives what
/// the commands printed.
/// </summary>
public class Session
{
    Host host;

    public Session(string game)
    {
        Output = Capture(() => host = new Host(game));
    }

    /// <summary>
    /// What the scene printed while it started.
    /// </summary>
    public string Output { get; private set; }

    public string Do(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (var command in commands)
            {
                host.Do(command);
            }
        });
    }

    /// <summary>
    /// Plays commands until the pattern shows in what they print, or fails after limit rounds.
    /// </summary>
    public Match DoUntil(string pattern, int limit, params string[] commands)
    {
        for (int i = 0; i < limit; i++)
        {
            Match match = Regex.Match(Do(commands), pattern);
            if (match.Success)
            {
                return match;
            }
        }
        throw new Exception("never printed: " + pattern);
    }

    /// <summary>
    /// Runs the engine on for that many seconds, as it goes on after the host has stopped at the
    /// end of the game.
    /// </summary>
    public string Run(float seconds)
    {
        return Capture(() =>
        {
            for (int i = (int)(seconds / UnityEngine.Player.frameTime); i > 0; i--)
            {
                UnityEngine.Player.Step();
            }
        });
    }

    static string Capture(Action action)
    {
        TextWriter old = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return writer.ToString();
    }
}
