/*
 * Plays the endless mode from the menu until a second board is dealt, then lets its timer run out.
 * The level and high score must be the same after a restart.
 */
using UnityEngine;
using Xunit;

public class InfinityTests : GameTest
{
    [Fact]
    public void InfinityDealsBoardAfterBoardAndKeepsTheRecord()
    {
        Start();
        Tap("InfinityBtn");
        Tap("UIInfinity/Popup/StartBtn");
        Wait(3);
        Assert.NotNull(GameObject.Find("UIPlayInfinity"));
        // At most 20 rounds: play a free pair if there is one, otherwise let a second pass, until
        // the level reaches 2.
        for (int i = 0; i < 20 && PlayerInfo.m_Level == 1; i++) { if (!Play.Pair()) Wait(1); }
        Wait(2);
        Assert.Equal(2, PlayerInfo.m_Level);
        Assert.Equal(8, SceneHost.Board().Count);
        // 150 seconds without play ends the run.
        Wait(150);
        Assert.NotNull(GameObject.Find("UIInfinityGameOver"));
        Wait(8);
        Tap("UIInfinityGameOver/DoneBtn");
        Wait(1);
        Assert.NotNull(GameObject.Find("UIMain"));
        Assert.Equal(2, PlayerInfo.m_MaxLevel);
        Assert.True(PlayerInfo.m_HighScore > 0);

        int record = PlayerInfo.m_HighScore;
        Restart();
        Assert.Equal(2, PlayerInfo.m_MaxLevel);
        Assert.Equal(record, PlayerInfo.m_HighScore);
    }
}
