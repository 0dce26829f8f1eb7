/*
 * Plays stage 1 from the story map to the clear, checking the dealt board, the monster's hp gauge,
 * the rewards, and that they are kept after a restart. Two more cases check how the monster dies.
 * StartStage taps a stage slot and Start, then closes the tutorial if it appears.
 */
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
        // The tutorial only shows while it is not marked seen, so it is closed only when found.
        if (GameObject.Find("UITutorial") != null) { Tap("UITutorial/CloseBtn"); Wait(1); }
    }

    [Fact]
    public void Stage1IsDealtPlayedAndClearedWithItsRewards()
    {
        Start();
        OpenStory();
        StartStage(1);
        // Starting the stage spends one of 20 stamina.
        Assert.Equal(19, PlayerInfo.m_Stamina);
        Assert.Equal(8, SceneHost.Board().Count);
        // Each pair takes one point off the four-point gauge, so the eight tiles' four pairs empty
        // it.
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
        // The rewards are checked here and again after Restart, together with the stamina spent.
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

    // Hit, then walked on: it faints where it stands, not where it was hit.
    [Fact]
    public void TheMonsterFaintsWhereItStands()
    {
        Start();
        PlayStage(1);
        GameObject monster = GameObject.Find("UIPlay/CharArea/Char");
        NSpriteAnimator sprite = monster.GetComponent<NSpriteAnimator>();
        BossCharAni ani = monster.GetComponent<BossCharAni>();
        ani.Damage();
        Wait(2);
        // The sprite's rect after two seconds of walking is where Dead must leave it.
        Rect walked = sprite.position;
        ani.Dead();
        Assert.Equal(walked.x, sprite.position.x);
        Assert.Equal(walked.width, sprite.position.width);
    }

    // Killed while the board is refreshed, it dies when the refresh ends; a later outcome opens no other end.
    [Fact]
    public void AMonsterKilledDuringARefreshDiesOnce()
    {
        Start();
        PlayStage(1);
        // With a refresh item owned, the Refresh condition below starts a refresh.
        PlayerInfo.AddItem((int)eItemBlock.Refresh, 1);
        UIPlayBase play = Scene.m_PlayWnd;
        play.OnLastDamage(new WeaponOperation { m_Conditon = eWeaponCondition.Refresh });
        // Hp drops to zero and Dead arrives while the refresh is still running.
        play.SetHp(0);
        play.OnLastDamage(new WeaponOperation { m_Conditon = eWeaponCondition.Dead });
        Wait(4);
        // NoMore after the death must open no second end window.
        play.OnLastDamage(new WeaponOperation { m_Conditon = eWeaponCondition.NoMore });
        Wait(4);
        Assert.NotNull(GameObject.Find("UIStageClear"));
        Assert.Null(GameObject.Find("UIGameOver"));
    }
}
