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
}
