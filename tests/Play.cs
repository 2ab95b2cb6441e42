// Runs the levels as the start builds them (example/Levels.cs), frame by frame on the UnityEngine stand-in.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests change shared static state (Screen, Levels, Host), so they must not run in parallel, as
/// the assembly attribute ensures.
/// </summary>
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

    // the game level with the road cleared: no cops, no traffic, no thief
    public static GameObject Quiet(int android = 0)
    {
        GameObject player = Level(1, android);
        police_status status = player.GetComponent<police_status>();
        status.cop1c = 2;
        status.cop2c = 2;
        player.GetComponent<car_resp>().resp_time_max = 1000;
        Object.Destroy(GameObject.Find("thief"));
        return player;
    }

    // sets a private field of a script: the barricade and spikes timers
    public static void Set(object script, string field, object value)
    {
        // Finds only non-public instance fields declared on the script's own class; a public or
        // inherited one gives null and throws.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }

    // a copy of a traffic car on the road, as car_resp makes it
    public static car_AI Traffic(float x, float z, float yaw, float speed)
    {
        GameObject car = (GameObject)Object.Instantiate(GameObject.Find("car_02"), new Vector3(x, 0, z), Quaternion.Euler(0, yaw, 0));
        car_AI ai = car.GetComponent<car_AI>();
        ai.enabled = true;
        ai.speed = speed;
        return ai;
    }

    // an empty level for the small parts
    public static void Empty()
    {
        Levels.Register();
        Host.Load(Host.Level("empty", delegate { }));
    }

    public static void Run(float seconds, bool button0 = false, bool button1 = false, Vector3 mouse = default(Vector3))
    {
        // Stops half a frame short so that float drift neither adds nor drops a frame: Run(1) is
        // exactly 50 frames of 0.02 s.
        for (float t = 0; t < seconds - frame / 2; t += frame)
            Host.Frame(frame, mouse, button0, button1);
    }

    // runs until done, for at most that many seconds; tells whether it got done
    public static bool Until(Func<bool> done, float seconds)
    {
        // done is checked before every frame and once more after the last.
        for (float t = 0; t < seconds && !done(); t += frame)
            Host.Frame(frame, default(Vector3), false, false);
        return done();
    }
}
