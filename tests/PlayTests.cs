using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    void StartStage(int slot)
    {
        Tap("Stage/" + slot);
        Tap("StartStage/Bg/StartBtn");
        Wait(3);
        if (GameObject.Find("UITutorial") != null) { Tap("UITutorial/CloseBtn"); Wait(1); }
    }

    [Fact]
    public void Stage1IsDealtPlayedAndClearedWithItsRewards()
    {
        Start();
        OpenStory();
        StartStage(1);
        Assert.Equal(19, PlayerInfo.m_Stamina);
        Assert.Equal(8, SceneHost.Board().Count);
        Assert.Contains("gauge  UIPlay/CharArea/Char/HpGauge \"4 of 4\"", Screen());
        Play.Pair();
        Assert.Contains("gauge  UIPlay/CharArea/Char/HpGauge \"3 of 4\"", Screen());
        Play.Pairs();
        Wait(3);
        Assert.NotNull(GameObject.Find("UIStageClear"));
        Wait(6);
        Tap("UIStageClear/NextBtn");
        Wait(1);
        Assert.NotNull(GameObject.Find("UIStage"));
        Assert.Equal(1, PlayerInfo.m_MaxStageNo);
        Assert.Equal(230, PlayerInfo.m_Golds);
        Assert.Equal(3, ScoreInfo.GetStars(1));

        // kept after quit and a new start
        Restart();
        Assert.Equal(1, PlayerInfo.m_MaxStageNo);
        Assert.Equal(230, PlayerInfo.m_Golds);
        Assert.Equal(19, PlayerInfo.m_Stamina);
        Assert.True(ScoreInfo.isClearStage(1));
        Assert.Equal(3, ScoreInfo.GetStars(1));
    }
}
