/*
 * Walks the windows around play: the tutorial, pause, options, the back key, zoom and turn,
 * sharing, paging the story map, and the order of ad calls. Music, sound and gold are read again
 * after Restart to show they were saved.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void TheFirstStageShowsTheTutorialOnceAndPauseFreezesTheTimer()
    {
        Start();
        PlayStage(1, true);
        // The first rule group is shown; ThreeBtn turns to the page about combos.
        Assert.Contains("UITutorial/Grp1/Rule1", Screen());
        Tap("UITutorial/ThreeBtn");
        Assert.Contains("Combos strike the monster again", Screen());
        Tap("UITutorial/CloseBtn");
        Wait(1);
        // Closing the tutorial marks it as seen.
        Assert.Equal(1, PlayerInfo.m_isTutorial);

        Tap("UIPlay/PauseBtn");
        Wait(1);
        // The time is read after the pause window has had a second to open, and three paused
        // seconds must leave it unchanged.
        int time = Scene.m_PlayWnd.GetRemainTime();
        Tap("UIPause/Bg/MusicBtn");
        Assert.False(SettingInfo.isMusicOn());
        Wait(3);
        Assert.Equal(time, Scene.m_PlayWnd.GetRemainTime());
        Tap("UIPause/Bg/ContinueBtn");
        Wait(3);
        // Continue starts the clock again.
        Assert.True(Scene.m_PlayWnd.GetRemainTime() < time);

        Restart();
        // Music stays off after a new start, so the toggle in the pause window is saved.
        Assert.False(SettingInfo.isMusicOn());
    }

    [Fact]
    public void OptionsSaveTheSoundAndTheBackKeyClosesThemThenAsksToQuit()
    {
        Start();
        Tap("UIMain/SettingBtn");
        Wait(1);
        Tap("UIOption/Bg/SoundBtn");
        Assert.False(SettingInfo.isSoundOn());
        // The first Escape closes the options window; with nothing open, the next one asks to
        // quit.
        Host.Key(KeyCode.Escape);
        SceneHost.Settle();
        Wait(1);
        Assert.Null(GameObject.Find("UIOption"));

        Host.Key(KeyCode.Escape);
        SceneHost.Settle();
        Assert.NotNull(GameObject.Find("UIExit"));
        Tap("UIExit/CancelBtn");
        Wait(1);
        Assert.Null(GameObject.Find("UIExit"));

        // Gold is set just before quitting, and Restart reads it back to show the exit saved it.
        PlayerInfo.m_Golds = 777;
        Host.Key(KeyCode.Escape);
        SceneHost.Settle();
        Tap("UIExit/ExitBtn");
        Assert.True(Host.QuitRequested);
        Restart();
        Assert.Equal(777, PlayerInfo.m_Golds);
        Assert.False(SettingInfo.isSoundOn());
    }

    [Fact]
    public void ZoomAndTurnMoveTheCameraAndTheBoard()
    {
        Start();
        PlayStage(1, true);
        Tap("UITutorial/CloseBtn");
        Wait(1);
        Vector3 camera = Camera.main.transform.position;
        Vector2 p = SceneHost.Locate("UIZoom/ZoomInBtn").Value;
        // Holding the zoom button must move the camera more than one unit.
        Host.Hold(p.x, p.y, 20);
        SceneHost.Settle();
        Assert.True(Vector3.Distance(camera, Camera.main.transform.position) > 1f);

        // A turn gesture rotates the Map object around z.
        Host.Turn(80f, 15);
        SceneHost.Settle();
        Assert.NotEqual(0f, GameObject.Find("Map").transform.rotation.eulerAngles.z);
    }

    [Fact]
    public void AShareFromTheStageClearIsPosted()
    {
        Start();
        PlayStage(1);
        Play.Pairs();
        Wait(8);
        int posts = FB.Posts.Count;
        Tap("UIStageClear/ShareBtn");
        // Two taps on share make only one post.
        Tap("UIStageClear/ShareBtn");
        Assert.Equal(posts + 1, FB.Posts.Count);
        Assert.Contains("me/photos", FB.Posts[posts]);
        // The post goes to the photos path with the image attached.
        Assert.Contains("image:hellopuppy.png", FB.Posts[posts]);
    }

    [Fact]
    public void TheStoryMapPagesToTheNextThemeOnlyPastItsBossAndGoesBackToTheMenu()
    {
        Start();
        OpenStory();
        Tap("Navi/NextBtn");
        Assert.Equal(1, Scene.m_StageWnd.m_ThemeNo);
        // Stage 10 is the boss of theme 1; only once it is marked cleared does Next page on.
        ScoreInfo.GetData(10).m_isClear = 1;
        Tap("Navi/NextBtn");
        Assert.Equal(2, Scene.m_StageWnd.m_ThemeNo);
        // Dialogs that open on theme 2 are cleared before paging back.
        PastDialogs();
        Tap("Navi/PrevBtn");
        Assert.Equal(1, Scene.m_StageWnd.m_ThemeNo);
        Tap("Navi/MainBtn");
        Wait(1);
        Assert.NotNull(GameObject.Find("UIMain"));
        Assert.Null(GameObject.Find("UIStage"));
    }

    // The interstitial is asked for at loading and shown on the way back to the menu; a result window asks for the
    // banner and hides it when it closes.
    [Fact]
    public void AdsAreAskedForAtLoadingOnAResultAndOnTheWayBack()
    {
        // Ad calls are counted from here, because calls made earlier in the process are already in
        // the list.
        int from = GoogleMobileAds.Common.AdClient.Calls.Count;
        Start();
        PlayStage(1);
        Play.Pairs();
        Wait(8);
        Tap("UIStageClear/NextBtn");
        Wait(1);
        PastDialogs();
        Tap("Navi/MainBtn");
        Wait(1);
        // Every interstitial show is followed by a load, so one is ready for the next time.
        Assert.Equal(new[] { "interstitial load", "banner load", "banner hide", "interstitial show", "interstitial load",
            "interstitial show", "interstitial load" }, GoogleMobileAds.Common.AdClient.Calls.GetRange(from, GoogleMobileAds.Common.AdClient.Calls.Count - from));
    }
}
