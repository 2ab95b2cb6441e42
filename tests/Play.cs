// Runs the levels as the start builds them (example/Levels.cs), frame by frame on the UnityEngine stand-in.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public const float frame = 0.02f;

    // loads "menu" (0) or "game" (1) on a 960×640 screen and tells the player, where there is one
    public static GameObject Level(int index, int android = 0)
    {
        Levels.android = android;
        Screen.width = 960;
        Screen.height = 640;
        Levels.Register();
        Host.Load(index);
        return GameObject.Find("controller");
    }

    // an empty level for the small parts
    public static void Empty()
    {
        Host.Load(Host.Level("empty", delegate { }));
    }

    public static void Run(float seconds, bool button0 = false, bool button1 = false, Vector3 mouse = default(Vector3))
    {
        for (float t = 0; t < seconds - frame / 2; t += frame)
            Host.Frame(frame, mouse, button0, button1);
    }

    // runs until done, for at most that many seconds; tells whether it got done
    public static bool Until(Func<bool> done, float seconds, bool button0 = false, bool button1 = false, Vector3 mouse = default(Vector3))
    {
        for (float t = 0; t < seconds && !done(); t += frame)
            Host.Frame(frame, mouse, button0, button1);
        return done();
    }
}
