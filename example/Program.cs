using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

// The engine's part: loads the first scene (or the one named), runs the frames, reads the commands.
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        // CONTROLLERS: the connected controllers' names, separated by commas (default none).
        Host.JoystickNames = (Environment.GetEnvironmentVariable("CONTROLLERS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
        Host.LoadScene(args.Length > 0 ? args[0] : Scenes.First);
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var commands = new Commands(Console.Out);
        while (!Host.QuitRequested)
        {
            if (lines.TryTake(out string line))
            {
                if (!commands.Do(line))
                    break;
            }
            else if (lines.IsCompleted)
                break;
            else
                commands.Frame();
        }
    }
}
