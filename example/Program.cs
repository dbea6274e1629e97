/*
 * Starts the game: loads the saved progress from the file named on the command line (game.prefs
 * in the working folder by default), runs the commands read from standard input, one a line, and
 * saves the progress at the end of the input. A second argument, android, plays as an Android
 * phone with an ad ready.
 */
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        var scene = GameScene.Load(args.Length > 0 ? args[0] : "game.prefs", Environment.TickCount, args.Length > 1 && args[1] == "android");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(scene.Run(line));
        }
        scene.Save();
    }
}
