// Runs levels frame by frame on the UnityEngine stand-in.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public const float frame = 0.02f;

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
