using System;
using System.IO;
using UnityEngine;

//<summary>
//The start: does the engine's part. It registers the two scenes, loads the main menu, runs a
//few frames, then reads one command a line from standard input (see Commands).
//Run with "bus" as the first argument to build the scenes with TruckProject off.
//</summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register(args.Length == 0 || args[0] != "bus");
        Host.Reset(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DrivingGame"));
        Host.Load(0);
        Host.Frames(5);

        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
        if (!Host.QuitRequested)
        {
            Application.Quit();
        }
        return 0;
    }
}
