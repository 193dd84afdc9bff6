// The host's part and the program's start: builds scene 1 in code (what the Unity scene would hold), loads it, then
// runs the stand-in engine's frame loop on commands read from a script file or standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] _Args)
    {
        Host.SceneBuilder = SceneBuilder.Build;
        Host.LoadScene(1);
        Host.Frame();

        TextReader input = _Args.Length > 0 ? new StreamReader(_Args[0]) : Console.In;
        var commands = new Commands(Console.Out);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (!commands.Execute(line))
                break;
        }
        return 0;
    }
}
