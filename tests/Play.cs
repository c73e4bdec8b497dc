using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A game run in this process: a scene from the example's table, driven by the example's commands.
public class Play
{
    static Play()
    {
        Scenes.Register();
    }

    private readonly StringWriter output = new StringWriter();
    private readonly Commands commands;

    public Play(string scene, string prefs = null)
    {
        string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
        if (prefs != null)
            File.WriteAllText(file, prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
        Host.Reset();
        Host.LoadScene(scene);
        commands = new Commands(output);
        commands.Frame();
    }

    // Runs the commands, then returns what `show` prints.
    public string Do(params string[] lines)
    {
        foreach (string line in lines)
            commands.Do(line);
        return Show();
    }

    public string Show()
    {
        var text = new StringWriter();
        new Commands(text).Show();
        return text.ToString();
    }
}
