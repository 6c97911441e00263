// Starts the game: builds scene 0, plays the logo, then reads commands from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        var mode = GameModeControl.GameMode.STEAM;
        string prefs = "player.prefs", cloud = "cloud.prefs";
        // Options come in pairs. Unknown option names and a trailing odd argument are ignored, and
        // an unknown mode name throws from Enum.Parse.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--mode") mode = (GameModeControl.GameMode)Enum.Parse(typeof(GameModeControl.GameMode), args[i + 1], true);
            else if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--cloud") cloud = args[i + 1];
        }
        using (var host = new Host(Console.Out, mode, prefs, cloud))
        {
            // Six seconds of game time, 60 frames at the fixed step, pass before the first command
            // is read.
            host.Run("wait 6");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                // Each command is echoed after "> " so its printed changes line up with it. quit
                // or the end of input ends the loop and disposes the host.
                Console.WriteLine("> " + line);
                host.Run(line);
            }
        }
        return 0;
    }
}
