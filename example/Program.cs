/*
 * Starts the game: loads the saved progress from the file named on the command line (game.prefs
 * in the working folder by default), runs the commands read from standard input, one a line, and
 * saves the progress at the end of the input.
 */
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        var scene = GameScene.Load(args.Length > 0 ? args[0] : "game.prefs", Environment.TickCount);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(scene.Run(line));
        }
        scene.Save();
    }
}
