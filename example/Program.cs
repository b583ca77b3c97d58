using System;

/// <summary>
/// Starts the game as the engine would, then reads commands from standard input, one a line:
/// press OBJECT, call OBJECT Method [args], wait SECONDS.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Host host = new Host(Console.Out);
        if (!host.Start())
        {
            return 1;
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            host.Execute(line);
        }
        return 0;
    }
}
