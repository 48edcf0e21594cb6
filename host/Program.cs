// The start: does Unity's part. Starts the game's server stand-in, builds the title scene and runs the engine loop.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    // Frames before the player taps the title screen (its start button shows after 5.5 s).
    const int TapFrame = 200;

    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
        GameServerSetting.Url = GameServer.Start();
        Scenes.Start();
        Stopwatch clock = Stopwatch.StartNew();
        int n = 0;
        while (n < frames && !EngineLoop.QuitRequested)
        {
            if (n == TapFrame && TitleMain.Instance != null)
            {
                TitleMain.Instance.StartGame();
            }
            EngineLoop.Step();
            n++;
            // Unity paces its frames by the clock: wait out this frame's time step.
            int wait = (int)(n * Time.FrameStep * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
        }
        Console.WriteLine("host: " + n + " frames, scene " + EngineLoop.LoadedScene);
        GameServer.Stop();
        return 0;
    }
}
