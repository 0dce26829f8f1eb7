/*
 * Checks that a new player's first start reaches the main menu with the starting stamina and
 * attack point, and that an upgrade bought through a scripted console session is still there after
 * quitting and restarting.
 */
using System;
using System.IO;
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

    // quit pauses the application first, as a phone does before it closes an app, and the game saves then
    [Fact]
    public void QuitFromTheStartKeepsTheUpgrade()
    {
        // Keep the real console streams so the finally block can put them back even if Main
        // throws.
        TextReader input = Console.In;
        TextWriter output = Console.Out;
        // Script for the game's console loop. It opens Story, steps through three dialog pages,
        // taps the weapon upgrade and waits for it, then quits.
        Console.SetIn(new StringReader("tap StoryBtn\nwait 1\ntap UIMentDlg/NextBtn\nwait 0.5\ntap UIMentDlg/NextBtn\nwait 0.5\n"
            + "tap UIMentDlg/NextBtn\nwait 1\ntap Weapon/UpgradeBtn\nwait 5\nquit\n"));
        // Output is collected and discarded.
        Console.SetOut(new StringWriter());
        try { Program.Main(new string[0]); }
        finally { Console.SetIn(input); Console.SetOut(output); }
        // Restart loads the saved state, so the upgrade is counted only if quitting saved it:
        // attack point goes from the new player's 1 to 2.
        Restart();
        Assert.Equal(2, PlayerInfo.m_AttackPoint);
        Assert.Equal(50, PlayerInfo.m_Golds);
    }
}
