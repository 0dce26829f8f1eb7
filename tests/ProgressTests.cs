/*
 * Covers slower progress: weapon upgrades bought with gold, stamina coming back over time, letters
 * that open the bonus stage, the last boss, and upgrades from the game over window. Counts and
 * times are set straight in PlayerInfo and ScoreInfo, then the scene runs for a while to apply
 * them.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
    [Fact]
    public void TheWeaponIsUpgradedWithGoldAndRefusedWhenShort()
    {
        Start();
        OpenStory();
        Tap("Weapon/UpgradeBtn");
        Wait(5);
        Assert.Equal(2, PlayerInfo.m_AttackPoint);
        // The first upgrade leaves 50 gold, which is too little for the next; that one is refused
        // and the key shop opens.
        Assert.Equal(50, PlayerInfo.m_Golds);
        Assert.Contains("UIStage/Weapon/AttackPoint/Val \"2\"", Screen());

        Tap("Weapon/UpgradeBtn");
        Assert.Equal(2, PlayerInfo.m_AttackPoint);
        Assert.Contains("Not enough gold", Screen());
        Assert.NotNull(GameObject.Find("UIShopKey"));
    }

    [Fact]
    public void StaminaIsRegainedOverTime()
    {
        Start();
        PlayerInfo.m_Stamina = 5;
        // The next add is due two units and ten seconds ago, so three adds have come due: 5
        // becomes 8.
        PlayerInfo.m_tNextStaminaAddTime = NTool.UtcTime() - 2 * Env.UnitStaminaTime - 10;
        Wait(1);
        Assert.Equal(8, PlayerInfo.m_Stamina);
        PlayerInfo.m_Stamina = 19;
        PlayerInfo.m_tNextStaminaAddTime = NTool.UtcTime() - 5 * Env.UnitStaminaTime;
        Wait(1);
        // From 19 with five units overdue, stamina stops at the cap of 20.
        Assert.Equal(20, PlayerInfo.m_Stamina);

        PlayerInfo.m_Stamina = 4;
        // With the game paused, Restart loads the 4 set here.
        Host.Pause(true);
        Restart();
        Assert.Equal(4, PlayerInfo.m_Stamina);
    }

    [Fact]
    public void TheLettersOpenTheBonusStageWhoseGoldIsKept()
    {
        Start();
        // Items 1 to 8 are held before the E is picked up in play.
        for (int i = 1; i <= 8; i++) PlayerInfo.AddItem(i, 1);
        PlayStage(1);
        PickUp((int)eItemBlock.E);
        Wait(8);
        Assert.Equal(eStageType.Bonus_Stage, Scene.m_StageType);
        Assert.NotNull(GameObject.Find("UIPlayBonus"));
        // The letters are spent when the bonus stage opens.
        Assert.Equal(0, PlayerInfo.GetItemCount(1));
        // A bonus board deals only tile types 37 to 39.
        Assert.All(SceneHost.Board().Values, t => Assert.InRange(int.Parse(t.Substring(0, 3)), 37, 39));
        Play.Pairs();
        Wait(8);
        Tap("UIBonusClear/NextBtn");
        Wait(1);
        Assert.True(ScoreInfo.isClearStage(1));
        // Gold won in the bonus stage is kept after it closes.
        Assert.True(PlayerInfo.m_Golds > 100);
    }

    [Fact]
    public void ClearingTheLastBossShowsTheCongratulation()
    {
        Start();
        PlayerInfo.m_MaxStageNo = 70;
        PlayerInfo.m_StageNo = 70;
        // All 70 stages are cleared, with their boss and mission popups marked as shown so none
        // opens on the map.
        for (int i = 1; i <= 70; i++) { ScoreData d = ScoreInfo.GetData(i); d.m_isClear = 1; d.m_Stars = 3; d.m_isBossPopup = 1; d.m_isMissionPopup = new[] { 1, 1, 1 }; }
        OpenStory();
        // Stage 70 is on theme 7; Next from there shows the message.
        Assert.Equal(7, Scene.m_StageWnd.m_ThemeNo);
        Tap("Navi/NextBtn");
        Wait(2);
        Assert.Contains("You have cleared every theme", Screen());
    }

    // A second tap while the bar fills pays nothing; a tap short of gold before the counts end keeps the gains.
    [Fact]
    public void AtGameOverTheWeaponIsUpgradedOnceAndTheGainsAreKeptWhenGoldIsShort()
    {
        Start();
        PlayStage(1);
        PlayerInfo.m_Golds = 1000;
        Scene.OnCreate_UIGameOver();
        Wait(8);
        Tap("UIGameOver/Bg/Weapon/UpgradeBtn");
        // The second tap lands while the bar fills, so only one upgrade of 50 gold is taken.
        Tap("UIGameOver/Bg/Weapon/UpgradeBtn");
        Wait(3);
        Assert.Equal(2, PlayerInfo.m_AttackPoint);
        Assert.Equal(950, PlayerInfo.m_Golds);
        Tap("UIGameOver/DoneBtn");
        Wait(1);
        PastDialogs();

        PlayStage(1);
        PickUp((int)eItemBlock.Gold10);
        // Zeroing gold after the pickup leaves 10 gained this stage and nothing to spend.
        PlayerInfo.m_Golds = 0;
        Assert.Equal(10, PlayerInfo.m_GainGolds);
        Scene.OnCreate_UIGameOver();
        Wait(0.5f);
        // Tapped at half a second, before the counts end: the window closes, and Restart shows the
        // 10 gained was kept.
        Tap("UIGameOver/Bg/Weapon/UpgradeBtn");
        Wait(1);
        Assert.Null(GameObject.Find("UIGameOver"));
        Restart();
        Assert.Equal(10, PlayerInfo.m_Golds);
    }
}
