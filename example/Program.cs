// The start: builds the scene, runs the game, and reads one command a line from standard input
// (see README.md). Logs go to standard error.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Parses with the invariant culture, so "2.5" reads as two and a half on any machine; a
    /// malformed number throws, and Main prints it as an error.
    /// </summary>
    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // The level editor's part: its inspector calls MapTool's methods, and the generated stage is saved as a view.
    public static void MapToolCommand(string[] a)
    {
        GameObject go = GameObject.Find("MapTool");
        // The tool object is made on first use and run for 0.1 s (3 frames of 1/30 s), so the
        // component is started before the command reaches it.
        if (go == null) { go = new GameObject("MapTool"); go.AddComponent<MapTool>(); SceneHost.Run(0.1f); }
        MapTool tool = go.GetComponent<MapTool>();
        // A missing subcommand throws, and Main catches it; an unknown one skips the switch but
        // still runs frames and lists the children.
        switch (a[1])
        {
            case "load": tool.m_StageIndex = int.Parse(a[2]); tool.LoadStage(tool.m_StageIndex); break;
            case "move":
                // An optional fifth word sets the floor index first; without it the earlier
                // m_MoveFloorIndex stays.
                if (a.Length > 4) tool.m_MoveFloorIndex = int.Parse(a[4]);
                // The direction name is matched ignoring case.
                tool.MoveFloor(int.Parse(a[2]), (eDirection)Enum.Parse(typeof(eDirection), a[3], true));
                break;
            case "generate": tool.GenerateStage(); break;
            case "clear": tool.ClearStage(int.Parse(a[2])); break;
            case "save":
                // The stage object is found by its three-digit name, e.g. index 7 gives
                // "stage_007".
                string name = string.Format("stage_{0:D3}", tool.m_StageIndex);
                Console.WriteLine("saved " + Host.SavePrefab(GameObject.Find(name), "Prefab/Map/" + name));
                break;
        }
        SceneHost.Run(0.1f);
        // Lists every child except "Center" with its position, after the tool has had 0.1 s to
        // act.
        foreach (Transform t in go.transform) if (t.gameObject.name != "Center") Console.WriteLine("  " + t.gameObject.name + " " + t.position);
    }

    public static int Main(string[] args)
    {
        // The toolkit example builds its own scene, so it returns before the game's scene is
        // built.
        if (args.Length > 0 && args[0] == "toolkit") { Toolkit.Run(); return 0; }
        SceneHost.Build(Environment.TickCount);
        SceneHost.Load();
        Console.WriteLine("ready: type show, tap NAME, quit ...");
        string line;
        // Reading stops when the game asks to quit or standard input ends.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so repeated spaces still give one word per argument.
            string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) continue;
            try
            {
                switch (a[0])
                {
                    case "show": foreach (string s in SceneHost.Show()) Console.WriteLine(s); break;
                    case "tap":
                        // Two numbers are read as screen coordinates and one word as a name; with
                        // no argument, a[1] throws and Main reports it.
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
                        // The wanted angle is divided by the gesture's rotation speed, e.g. 90
                        // with speed 2 passes 45.
                        Host.Turn(Num(a[1]) / touch.m_Rotation.m_Speed, 15); SceneHost.Settle(); break;
                    // Always sends Escape, whatever words follow.
                    case "key": Host.Key(KeyCode.Escape); SceneHost.Settle(); break;
                    case "pause": Host.Pause(true); break;
                    // Resuming runs 0.1 s so the game reacts at once; pausing runs no frames.
                    case "resume": Host.Pause(false); SceneHost.Run(0.1f); break;
                    case "wait": SceneHost.Run(Num(a[1])); break;
                    case "maptool": MapToolCommand(a); break;
                    case "quit": Host.Pause(true); return 0;
                    default: Console.WriteLine("unknown command: " + a[0]); break;
                }
            }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        // Printed only when the game itself quit, not when input ran out.
        if (Host.QuitRequested) Console.WriteLine("the game has quit");
        return 0;
    }
}
