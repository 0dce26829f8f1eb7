/*
 * Runs the map tool commands on a copy of the resources folder to move one floor of stage 1 down a
 * row. It then loads the saved prefab to check tile positions and plays the stage. The resources
 * root is restored in finally, so later tests load the files that were not changed.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MapToolTests : GameTest
{
    static void Copy(string from, string to)
    {
        // Folders are made before files so each File.Copy has a target; Replace swaps the root
        // prefix in every path.
        foreach (string d in Directory.GetDirectories(from, "*", SearchOption.AllDirectories)) Directory.CreateDirectory(d.Replace(from, to));
        foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) File.Copy(f, f.Replace(from, to));
    }

    [Fact]
    public void AFloorMovedOneRowIsGeneratedAsAStageThatDeals()
    {
        // The copy sits under this test's save folder, so Dispose deletes it along with the saves.
        string original = Host.ResourcesRoot, root = Path.Combine(m_Saves, "Resources");
        Copy(original, root);
        Host.ResourcesRoot = root;
        try
        {
            Start();
            Program.MapToolCommand(new[] { "maptool", "load", "1" });
            Program.MapToolCommand(new[] { "maptool", "move", "2", "Down", "1" });
            Program.MapToolCommand(new[] { "maptool", "generate" });
            Program.MapToolCommand(new[] { "maptool", "save" });

            GameObject stage = (GameObject)Resources.Load("Prefab/Map/stage_001");
            // Tile names follow their position, so after the move 1-1-1 is gone.
            Assert.Null(stage.transform.FindChild("1-1-1"));
            Transform moved = stage.transform.FindChild("1-2-1"), under = stage.transform.FindChild("2-2-2");
            Assert.Equal(moved.localPosition.z, under.localPosition.z, 3);
            // The moved tile keeps the height of tile 2-2-2 and sits 0.515 from it on x, compared
            // to three decimals.
            Assert.Equal(-0.515f, moved.localPosition.x - under.localPosition.x, 3);

            // The tool object is destroyed before the stage is played on the saved prefab.
            Object.Destroy(GameObject.Find("MapTool"));
            PlayStage(1);
            Assert.Contains("1-2-1", SceneHost.Board().Keys);
            Assert.True(Play.Pair());
        }
        finally { Host.ResourcesRoot = original; }
    }
}
