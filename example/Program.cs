// The start: builds the scene, runs the game, and reads one command a line from standard input
// (see README.md). Logs go to standard error.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public static int Main(string[] args)
    {
        SceneHost.Build(Environment.TickCount);
        SceneHost.Load();
        Console.WriteLine("ready: type show, tap NAME, quit ...");
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) continue;
            try
            {
                switch (a[0])
                {
                    case "show": foreach (string s in SceneHost.Show()) Console.WriteLine(s); break;
                    case "tap":
                        if (a.Length == 3) { Host.Tap(Num(a[1]), Num(a[2])); SceneHost.Settle(); }
                        else if (!SceneHost.Tap(a[1])) Console.WriteLine("nothing named " + a[1] + " on screen");
                        break;
                    case "hold":
                        Vector2? p = SceneHost.Locate(a[1]);
                        if (p == null) Console.WriteLine("nothing named " + a[1] + " on screen");
                        else { Host.Hold(p.Value.x, p.Value.y, (int)(Num(a[2]) / SceneHost.Step)); SceneHost.Settle(); }
                        break;
                    case "drag": Host.Drag(Num(a[1]), Num(a[2]), Num(a[3]), Num(a[4]), 15); SceneHost.Settle(); break;
                    case "turn":
                        NTouchJessture touch = GameObject.Find("Scene").GetComponent<NTouchJessture>();
                        Host.Turn(Num(a[1]) / touch.m_Rotation.m_Speed, 15); SceneHost.Settle(); break;
                    case "key": Host.Key(KeyCode.Escape); SceneHost.Settle(); break;
                    case "pause": Host.Pause(true); break;
                    case "resume": Host.Pause(false); SceneHost.Run(0.1f); break;
                    case "wait": SceneHost.Run(Num(a[1])); break;
                    case "quit": return 0;
                    default: Console.WriteLine("unknown command: " + a[0]); break;
                }
            }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        if (Host.QuitRequested) Console.WriteLine("the game has quit");
        return 0;
    }
}
