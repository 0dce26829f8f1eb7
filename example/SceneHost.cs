// The host's part of the game, as Unity's scene and player loop do it: the scene objects, frames at a fixed
// step, and the player's input. Used by the start (Program) and by the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class SceneHost
{
    public const float Step = 1f / 30f;

    // The scene of the game: the camera over the board, the background quad and the object "Scene".
    public static void Build(int seed)
    {
        Host.Reset(seed);
        OpenIABEventManager.Clear();
        GameObject cam = new GameObject("Main Camera");
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0f, 14f, -9f);
        cam.transform.rotation = Quaternion.Euler(57f, 0f, 0f);
        new GameObject("Bg").AddComponent<Renderer>();
        GameObject scene = new GameObject("Scene");
        scene.AddComponent<ObjectManager>();
        scene.AddComponent<NTouchJessture>();
        scene.AddComponent<NMouseJessture>();
        scene.AddComponent<Scene>();
    }

    public static void Run(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds / Step));
        for (int i = 0; i < frames && !Host.QuitRequested; i++) Host.Frame(Step);
    }

    // Runs the loading until the main menu is up.
    public static void Load()
    {
        for (int i = 0; i < 600 && GameObject.Find("UIMain") == null && !Host.QuitRequested; i++) Host.Frame(Step);
        Run(0.5f);
    }

    // Runs until the queued input is used up, then a little more.
    public static void Settle()
    {
        while (Host.PendingInput > 0 && !Host.QuitRequested) Host.Frame(Step);
        Run(0.2f);
    }

    // A control drawn in the last frame, by its object path or the end of it; else a 3D object seen by the camera.
    public static Vector2? Locate(string name)
    {
        foreach (Host.Drawn d in Host.Drawing().OrderBy(d => d.Kind == "button" ? 0 : d.Kind == "label" ? 1 : 2))
            if (d.Kind != "window" && (d.Path == name || d.Path.EndsWith("/" + name)))
                return new Vector2(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2);
        GameObject map = GameObject.Find("Map");
        Transform t = map != null ? map.transform.Find(name) : null;
        GameObject go = t != null ? t.gameObject : GameObject.Find(name);
        if (go == null || Camera.main == null) return null;
        NComponent gui = go.GetComponent<NComponent>();
        if (gui != null) return new Vector2(gui.m_GUIRect.x + gui.m_GUIRect.width / 2, gui.m_GUIRect.y + gui.m_GUIRect.height / 2);
        Vector3 p = go.transform.childCount > 0 ? go.transform.GetChild(0).position : go.transform.position;
        Vector3 s = Camera.main.WorldToScreenPoint(p);
        return new Vector2(s.x, Screen.height - s.y);
    }

    public static bool Tap(string name)
    {
        Vector2? p = Locate(name);
        if (p == null) return false;
        Host.Tap(p.Value.x, p.Value.y);
        Settle();
        return true;
    }

    // The tiles on the board: node name -> "type free" or "type covered".
    public static SortedDictionary<string, string> Board()
    {
        SortedDictionary<string, string> tiles = new SortedDictionary<string, string>();
        GameObject map = GameObject.Find("Map");
        if (map == null) return tiles;
        foreach (Transform node in map.transform)
        {
            int type;
            if (node.childCount == 0 || !int.TryParse(node.GetChild(0).gameObject.name, out type)) continue;
            Transform block = node.GetChild(0), covered = block.Find("Group01/H3");
            tiles[node.gameObject.name] = block.gameObject.name + (covered != null && covered.gameObject.activeSelf ? " covered" : " free");
        }
        return tiles;
    }

    // Active, and shown with every GUI object above it.
    static bool Shown(GameObject go)
    {
        if (!go.activeInHierarchy) return false;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            NBaseGUI gui = t.gameObject.GetComponent<NBaseGUI>();
            if (gui != null && !gui.show) return false;
        }
        return true;
    }

    // What is on screen: each window, each visible label and button with its object path and text, each shown
    // number and gauge with its value.
    public static List<string> Show()
    {
        List<string> lines = new List<string>();
        foreach (Host.Drawn d in Host.Drawing())
        {
            string text = (d.Text ?? "").Replace("\n", " / ");
            if (d.Kind == "window") lines.Add(string.Format("[{0}] {1}", d.Path, text));
            else if (text.Length > 0 || d.Kind == "button") lines.Add(string.Format("  {0,-6} {1} \"{2}\" @{3}", d.Kind, d.Path, text, d.Rect));
        }
        foreach (GameObject go in Host.Objects)
        {
            if (!Shown(go)) continue;
            Number number = go.GetComponent<Number>();
            NProgressBar gauge = go.GetComponent<NProgressBar>();
            NComponent gui = (NComponent)number ?? gauge;
            if (gui == null) continue;
            // a number has no digit art here, so it is never laid out: no rect
            string rect = gui.m_GUIRect.width > 0 ? " @" + gui.m_GUIRect : "";
            if (number != null) lines.Add(string.Format("  number {0} \"{1}\"{2}", Host.PathOf(go), number.value, rect));
            else lines.Add(string.Format("  gauge  {0} \"{1:0.#} of {2:0.#}\"{3}", Host.PathOf(go), gauge.fillRate, gauge.max, rect));
        }
        foreach (GameObject go in Host.Objects)
        {
            NPanel item = go.GetComponent<ItemEffectAni>() != null ? go.GetComponent<NPanel>() : null;
            if (item != null && item.show) lines.Add(string.Format("  item   {0} @{1}", go.name, item.m_GUIRect));
        }
        List<string> board = Board().Select(b => string.Format("{0}:{1}{2}", b.Key, b.Value.Substring(0, 3), b.Value.EndsWith("free") ? "" : "*")).ToList();
        if (board.Count > 0) lines.Add("[Map] tiles node:type, * covered or shut in: " + string.Join(" ", board));
        return lines;
    }
}
