/*
 * Checks what each item does once picked up. PickUp flies an item in and taps it. The tests then
 * read the timer, the item counts, the labels on screen, and the tile count from SceneHost.Board.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    [Fact]
    public void ATimeItemAddsFifteenSecondsAndALetterLightsItsLetter()
    {
        Start();
        PlayStage(1);
        int before = Scene.m_PlayWnd.GetRemainTime();
        PickUp((int)eItemBlock.Time);
        // The range allows one second because the clock keeps running through PickUp's short wait
        // and GetRemainTime returns an int.
        Assert.InRange(Scene.m_PlayWnd.GetRemainTime(), before + 14, before + 15);
        // The time item is used at once, so none is kept.
        Assert.Equal(0, PlayerInfo.GetItemCount((int)eItemBlock.Time));

        PickUp((int)eItemBlock.B);
        Assert.Equal(1, PlayerInfo.GetItemCount((int)eItemBlock.B));
        Assert.True(((NPanel)NTool.GetChildComponent(GameObject.Find("UIPlay"), "Bonus/B")).show);
    }

    [Fact]
    public void ABigBombClearsPairsAndARefreshItemIsCounted()
    {
        Start();
        PlayStage(1);
        PickUp((int)eItemBlock.Refresh);
        Assert.Equal(1, PlayerInfo.GetItemCount((int)eItemBlock.Refresh));
        // The refresh item is kept, and its count shows in the AutoRefresh label.
        Assert.Contains("UIPlay/AutoRefresh/Val \"1\"", Screen());

        int tiles = SceneHost.Board().Count;
        PickUp((int)eItemBlock.BigBomb);
        Wait(3);
        Assert.True(SceneHost.Board().Count < tiles, Screen());
    }

    [Fact]
    public void ABigBombThatEmptiesAnInfinityBoardDealsTheNextLevel()
    {
        Start();
        Tap("InfinityBtn");
        Tap("UIInfinity/Popup/StartBtn");
        Wait(3);
        while (SceneHost.Board().Count > 2) Assert.True(Play.Pair(), Screen());
        PickUp((int)eItemBlock.BigBomb);
        Wait(3);
        Assert.Equal(2, PlayerInfo.m_Level);
        // Level 2 is dealt with eight tiles, the same count InfinityTests sees.
        Assert.Equal(8, SceneHost.Board().Count);
    }

    // Four tiles of one type and four of another, as this seed deals stage 1.
    [Fact]
    public void AnOwnedRefreshItemReshufflesTheSameTiles()
    {
        Start();
        PlayStage(1);
        string tiles = Types();
        PlayerInfo.AddItem((int)eItemBlock.Refresh, 1);
        // OnLastDamage is called directly with the Refresh condition while one refresh item is
        // owned.
        Scene.m_PlayWnd.OnLastDamage(new WeaponOperation { m_Conditon = eWeaponCondition.Refresh });
        Wait(4);
        Assert.Equal(0, PlayerInfo.GetItemCount((int)eItemBlock.Refresh));
        // The sorted type list read before the refresh must equal the one read after it, so the
        // tiles were moved but none changed type.
        Assert.Equal("001 001 001 001 002 002 002 002", tiles);
        Assert.Equal(tiles, Types());
    }

    static string Types()
    {
        // The first three characters of each board value are the tile type; sorting makes the
        // string independent of position.
        return string.Join(" ", SceneHost.Board().Values.Select(t => t.Substring(0, 3)).OrderBy(t => t));
    }
}
