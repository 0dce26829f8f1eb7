/*
 * Drives the tenth stage's boss fight through the same screens a player taps. ReachBoss saves
 * stages 1 to 9 as cleared and enters the fight. Each test then wins it, lets the clock run out,
 * or adds a letter during it, and reads the outcome from PlayerInfo and the windows on screen.
 */
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    // Stages 1..9 cleared with three stars: the three missions of boss 10 are met.
    // The letters B.. saved before the fight, as many as asked.
    void ReachBoss(int letters = 0)
    {
        // Start loads the game first, so the save values set after it are the ones the story map
        // reads.
        Start();
        // Item ids 1 up to the count asked, one of each.
        for (int i = 1; i <= letters; i++) PlayerInfo.AddItem(i, 1);
        PlayerInfo.m_isTutorial = 1;
        PlayerInfo.m_MaxStageNo = 9;
        // All nine earlier stages are cleared with three stars, which meets the three missions of
        // boss 10.
        for (int i = 1; i <= 9; i++) { ScoreData d = ScoreInfo.GetData(i); d.m_isClear = 1; d.m_Stars = 3; }
        OpenStory();
        Tap("Stage/Mission/ChallengeBtn");
        Tap("StartBoss/Bg/StartBtn");
        Wait(4);
    }

    [Fact]
    public void TheBossIsFoughtAndWonAndTheNextThemeOpens()
    {
        ReachBoss();
        // Five keys are held going in, and winning lifts this to 35.
        Assert.Equal(5, PlayerInfo.m_Keys);
        Assert.Equal(eCharType.Boss, GameObject.Find("UIPlayBoss/CharArea/Char").GetComponent<BossCharAni>().m_CharacterType);
        Play.Pairs();
        Wait(8);
        Tap("UIBossClear/NextBtn");
        Wait(1);
        Assert.Equal(10, PlayerInfo.m_MaxStageNo);
        Assert.Equal(35, PlayerInfo.m_Keys);
        Assert.Contains("beaten", Screen());
        Tap("UIMentDlg/NextBtn");
        Wait(1);
        Assert.Equal(2, Scene.m_StageWnd.m_ThemeNo);
    }

    [Fact]
    public void ALostBossFightEndsInTheFailDialog()
    {
        ReachBoss();
        // A hundred seconds with no pair played runs out the clock, which brings up the time
        // charge offer.
        Wait(100);
        Assert.NotNull(GameObject.Find("UITimeCharge"));
        // Next turns down the charge, so the fight ends in the game over window.
        Tap("UITimeCharge/NextBtn");
        Wait(8);
        Tap("UIGameOver/DoneBtn");
        Wait(1);
        Assert.Equal(eFlowState.None, Scene.m_Flow);
        Assert.Contains("too strong", Screen());
        Assert.Equal(9, PlayerInfo.m_MaxStageNo);
    }

    [Fact]
    public void TheNinthLetterInABossFightIsOnlyCounted()
    {
        ReachBoss(8);
        // The letter is handed straight to the play window instead of being flown in and tapped.
        Scene.m_PlayWnd.OnAddBonusItem(eItemBlock.E);
        Wait(6);
        // The letter is counted, but the boss window stays, no stage opens, and the fight can
        // still be won.
        Assert.Equal(1, PlayerInfo.GetItemCount((int)eItemBlock.E));
        Assert.IsType<UIPlayBoss>(Scene.m_PlayWnd);
        Assert.Equal(9, PlayerInfo.m_MaxStageNo);
        Play.Pairs();
        Wait(8);
        Assert.NotNull(GameObject.Find("UIBossClear"));
    }
}
