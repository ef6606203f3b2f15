using System;

/// <summary>
/// dotnet run --project example -- Game: plays that game with commands from standard input until it
/// ends.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- <Game>");
            return 2;
        }
        Host host;
        try
        {
            host = new Host(args[0]);
        }
        catch (ArgumentException e)
        {
            Console.Error.WriteLine(e.Message);
            return 2;
        }
        string line;
        while (!host.Over && (line = Console.ReadLine()) != null)
        {
            host.Do(line);
        }
        return 0;
    }
}
