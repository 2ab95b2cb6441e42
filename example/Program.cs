// The start: the engine's part of a run on the UnityEngine stand-in. It loads the "menu" level and runs frames
// from typed steps: dotnet run --project example -- [android] wait:S | left:S | right:S | click:X,Y ...
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    const float frame = 0.02f;
    static float clock;

    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        int first = args.Length > 0 && args[0] == "android" ? 1 : 0;
        Levels.android = first;
        Screen.width = 960;
        Screen.height = 640;
        Levels.Register();
        Host.Load(0);
        Print();
        for (int i = first; i < args.Length && !Host.quit; i++)
        {
            string[] step = args[i].Split(':');
            if (step[0] == "click")
            {
                string[] xy = step[1].Split(',');
                Vector3 at = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
                Frame(at, true, false);
                Frame(at, false, false);
                continue;
            }
            // steering: mouse button 0 or 1 on PC, a touch on that half of the screen on Android
            bool left = step[0] == "left", right = step[0] == "right";
            Vector3 touch = new Vector3(right ? Screen.width * 0.75f : Screen.width * 0.25f, Screen.height / 2, 0);
            for (float t = 0; t < float.Parse(step[1]) && !Host.quit; t += frame)
                Frame(touch, left || right && first == 1, right && first == 0);
        }
        Console.WriteLine(Host.quit ? "quit" : "end of steps");
    }

    static void Frame(Vector3 mouse, bool button0, bool button1)
    {
        bool loaded = Host.Frame(frame, mouse, button0, button1);
        clock += frame;
        if (loaded || Math.Floor(clock + 0.001) > Math.Floor(clock - frame + 0.001))
            Print();
    }

    // what the screen shows, then the player and the police, and a barricade or spikes on the road
    static void Print()
    {
        string line = string.Format("{0:0.0}s level {1}:", clock, Application.loadedLevel);
        foreach (GUIText text in UnityEngine.Object.FindObjectsOfType<GUIText>())
            line += string.Format(" {0} \"{1}\"", text.gameObject.name, text.text);
        foreach (GUITexture texture in UnityEngine.Object.FindObjectsOfType<GUITexture>())
            line += string.Format(" {0} {1:0.##}", texture.gameObject.name, texture.color.a);
        Console.WriteLine(line);
        GameObject player = GameObject.Find("controller");
        if (!player)
            return;
        police_status status = player.GetComponent<police_status>();
        Console.WriteLine("    player z {0:0.0} x {1:0.00} speed {2:0.00} | exp {3} level {4} gold {5} | cops {6} traffic {7}",
            player.transform.position.z, player.transform.position.x, player.GetComponent<controller>().speed,
            status.exp, status.level, status.gold, UnityEngine.Object.FindObjectsOfType<controller_cop>().Length,
            Array.FindAll(UnityEngine.Object.FindObjectsOfType<car_AI>(), car => car.enabled).Length);
        foreach (string name in new string[] { "auto_baricade", "shipi" })
        {
            Vector3 at = GameObject.Find(name).transform.position;
            if (at.y < 100)
                Console.WriteLine("    {0} on the road at z {1:0.0} x {2:0.00}", name, at.z, at.x);
        }
    }
}
