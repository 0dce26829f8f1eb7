/*
 * Tries each paid purchase with the store refusing and then paying: the refresh offered when no
 * pair is left, the time charge at time out, and the key and stamina shops. Until
 * OpenIAB.PaysForTest(true) is called, a buy leaves the counts unchanged and the window open.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    // Stage 7 with a monster that outlasts the board: with this seed, play runs into a board with no free pair.
    void StageWithoutPairs()
    {
        // Seed 4 and 100 monster hp keep the stage going until the board has no free pair.
        Start(4);
        MapInfo.GetMap(7).m_MonsterHp = 100;
        PlayStage(7);
        Play.Pairs();
        Wait(2);
    }

    [Fact]
    public void NoPairLeftOffersTheRefreshWhichRefusesUnpaidAndGivesUp()
    {
        StageWithoutPairs();
        Assert.NotNull(GameObject.Find("UIRefresh"));
        Tap("UIRefresh/BuyBtn");
        Assert.NotNull(GameObject.Find("UIRefresh"));
        // Nothing is credited unpaid; item 10 is the refresh item this window sells.
        Assert.Equal(0, PlayerInfo.GetItemCount(10));
        Tap("UIRefresh/NextBtn");
        Wait(1);
        // Next gives up and ends the stage.
        Assert.NotNull(GameObject.Find("UIGameOver"));
    }

    [Fact]
    public void APaidRefreshShufflesTheBoardAndPlayGoesOn()
    {
        StageWithoutPairs();
        string before = string.Join(" ", SceneHost.Board().Keys);
        OnePF.OpenIAB.PaysForTest(true);
        Tap("UIRefresh/BuyBtn");
        // A paid buy credits three refresh items.
        Assert.Equal(3, PlayerInfo.GetItemCount(10));
        Wait(1);
        Tap("UIPopup/OkBtn");
        Wait(3);
        Assert.Null(GameObject.Find("UIRefresh"));
        // The two remaining tiles now sit under other names, so the shuffle moved them.
        Assert.Equal(2, SceneHost.Board().Count);
        Assert.NotEqual(before, string.Join(" ", SceneHost.Board().Keys));
        int time = Scene.m_PlayWnd.GetRemainTime();
        Wait(2);
        // The clock runs again after the refresh.
        Assert.True(Scene.m_PlayWnd.GetRemainTime() < time);
    }

    [Fact]
    public void TheKeyShopRefusesUnpaidAndCreditsWhatWasBought()
    {
        Start();
        OpenStory();
        Tap("AddKeyBtn");
        Tap("UIShopKey/Keys450Btn");
        // The unpaid buy leaves the 10 keys held at start.
        Assert.Equal(10, PlayerInfo.m_Keys);
        Assert.NotNull(GameObject.Find("UIShopKey"));

        OnePF.OpenIAB.PaysForTest(true);
        Tap("UIShopKey/Keys450Btn");
        // The paid buy adds 450 keys, and the label on the stage bar shows the new count.
        Assert.Equal(460, PlayerInfo.m_Keys);
        Assert.Equal(1100, PlayerInfo.m_Golds);
        Assert.Contains("UIStage/Bar_Key/Value \"460\"", Screen());
        Wait(1);
        Tap("UIPopup/OkBtn");
        // Ok closes the popup, and the 460 keys survive a restart.
        Assert.Null(GameObject.Find("UIPopup"));
        Restart();
        Assert.Equal(460, PlayerInfo.m_Keys);
    }

    [Fact]
    public void ShortOfStaminaAStageIsRefusedAndTheStaminaShopRefills()
    {
        Start();
        OpenStory();
        PlayerInfo.m_Stamina = 0;
        Tap("Stage/1");
        Tap("StartStage/Bg/StartBtn");
        // With no stamina the start is refused, and the stamina shop opens in place of play.
        Assert.Contains("Not enough stamina", Screen());
        Assert.NotNull(GameObject.Find("UIShopStamina"));
        Assert.Null(GameObject.Find("UIPlay"));

        OnePF.OpenIAB.PaysForTest(true);
        Wait(1);
        Tap("UIShopStamina/BuyBtn");
        // A paid buy fills stamina to 20, shown as 20/20.
        Assert.Equal(20, PlayerInfo.m_Stamina);
        Assert.Contains("UIStage/Bar_Stamina/Value \"20/20\"", Screen());
    }

    [Fact]
    public void TimeOutOffersATimeChargeThatRefusesUnpaidAndRefillsWhenPaid()
    {
        Start();
        PlayStage(1);
        // offered as the shown time reaches 0, not a second and a half later
        while (Scene.m_PlayWnd.GetRemainTime() > 0) Wait(0.1f);
        // The offer must be up 0.7 seconds after the shown time hits zero.
        Wait(0.7f);
        Assert.NotNull(GameObject.Find("UITimeCharge"));
        Wait(1);
        Tap("UITimeCharge/BuyBtn");
        // Unpaid, the offer stays open.
        Assert.NotNull(GameObject.Find("UITimeCharge"));

        OnePF.OpenIAB.PaysForTest(true);
        Tap("UITimeCharge/BuyBtn");
        Wait(1);
        Tap("UIPopup/OkBtn");
        // A paid charge sets the time back to about 60; the range allows for the second that ran
        // before Ok.
        Assert.InRange(Scene.m_PlayWnd.GetRemainTime(), 58, 60);
        // A pair can still be played, so play has resumed.
        Assert.True(Play.Pair(), Screen());
    }
}
