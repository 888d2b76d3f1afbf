// The start, doing the host's part: registers the scenes, loads scene 0 and runs frames from the
// commands typed on standard input (one a line; each prints what it did). End of input, `quit` or
// the game's Application.Quit ends the run. PlayerPrefs are kept in PlayerPrefs.txt here.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.Out.Flush();
        Engine.Output = Commands.Print;
        Scenes.Register();
        Engine.Reset("PlayerPrefs.txt");
        Engine.LoadScene(0);
        Commands.Flush();
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (line == "quit") break;
            Commands.Run(line);
        }
        Commands.Flush();
        Console.WriteLine(Engine.HasQuit ? "The game quit." : "End of the run.");
    }
}
