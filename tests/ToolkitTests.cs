using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The toolkit pieces of the example (`-- toolkit`), built as it builds them.
public class ToolkitTests : GameTest
{
    [Fact]
    public void Btn1PagesTheScrollViewAndWrapsAfterTheLastPage()
    {
        Host.Reset(1);
        NScrollView scroll = Toolkit.TestScene();
        List<int> pages = new List<int>();
        for (int i = 0; i < 3; i++) { Tap("Btn1"); pages.Add(scroll.currentPage); }
        Assert.Equal(new[] { 2, 3, 1 }, pages);
    }

    // ActivePage writes page n one unit past its start; each direction reads it back as page n.
    [Fact]
    public void AHorizontalAndATwoWayViewReadBackEveryPageTheyJumpedTo()
    {
        Host.Reset(1);
        Assert.Equal(new[] { 1, 2, 3 }, JumpThrough(eScrollDirection.Horizontal, 400, 3));
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, JumpThrough(eScrollDirection.Both, 1200, 9));
    }

    static List<int> JumpThrough(eScrollDirection direction, float height, int count)
    {
        NScrollView scroll = new GameObject("ScrollView").AddComponent<NScrollView>();
        scroll.m_Property.m_Position = new Rect(0, 0, 640, 400);
        scroll.m_ScrollViewProperty.m_ViewRect = new Rect(0, 0, 1920, height);
        scroll.scrollDirection = direction;
        SceneHost.Run(0.1f);
        List<int> pages = new List<int>();
        for (int i = 1; i <= count; i++) { scroll.activePage = i; SceneHost.Run(0.1f); pages.Add(scroll.currentPage); }
        return pages;
    }

    // A gap of 23 with factor 5 steps by 4 until less than a step is left, then lands on the target and notifies.
    [Fact]
    public void AnAnimateNumberCountsToItsTargetAndNotifiesOnce()
    {
        Host.Reset(1);
        NAnimateNumber number = Toolkit.Counter();
        List<int> values = new List<int>();
        for (int i = 0, last = 0; i < 100; i++)
        {
            Host.Frame(SceneHost.Step);
            if (number.value != last) values.Add(last = number.value);
        }
        Assert.Equal(new[] { 4, 8, 12, 16, 20, 23 }, values);
        Assert.Equal(1, number.GetComponent<Toolkit.Listener>().m_Notified);
    }

    // A target moved behind the shown value, while the count runs, turns the count around.
    [Fact]
    public void AnAnimatedNumberAndLabelTurnBackToATargetMovedBehindThem()
    {
        Host.Reset(1);
        NAnimateNumber number = Toolkit.Counter();
        NAnimateLabel label = new GameObject("Label").AddComponent<NAnimateLabel>();
        label.InitValue(0);
        label.AddValue(23);
        Host.Frame(SceneHost.Step);
        Host.Frame(SceneHost.Step);
        Host.Frame(SceneHost.Step);
        number.AddValue(-20);
        label.AddValue(-20);
        for (int i = 0; i < 100; i++) Host.Frame(SceneHost.Step);
        Assert.Equal(3, number.value);
        Assert.Equal(1, number.GetComponent<Toolkit.Listener>().m_Notified);
        Assert.Equal(3, label.GetValue());
    }
}
