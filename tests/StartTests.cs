using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LoadingReachesTheMainMenuForANewPlayer()
    {
        Start();
        Assert.Contains("UIMain/StoryBtn \"Story\"", Screen());
        Assert.Equal(20, PlayerInfo.m_Stamina);
        Assert.Equal(1, PlayerInfo.m_AttackPoint);
        Assert.True(Scene.m_isBillingInit);
    }
}
