using System;

/// <summary>
/// Starts the game in its menu and plays the lines of standard input as a player's actions,
/// printing what the screen shows after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Launch();
        Console.WriteLine(Report.Current());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            if (line == "quit")
            {
                break;
            }
            Console.WriteLine("> " + line);
            try
            {
                if (!Commands.Run(line))
                {
                    Console.WriteLine("unknown command: " + line);
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("missing or wrong value: " + line);
            }
            Console.WriteLine(Report.Current());
        }
    }
}
