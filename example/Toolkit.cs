// The toolkit example (`dotnet run --project example -- toolkit`): the GUI pieces that no screen of the game uses,
// each in a scene built in code as Unity's scene would hold it. It does the host's part, prints and ends.
using System;
using UnityEngine;

public static class Toolkit
{
    // The target of NAnimateNumber's notify.
    public class Listener : MonoBehaviour
    {
        public int m_Notified;
        void OnCounted() { m_Notified++; }
    }

    static void Button(string name, GameObject target, string func, float x)
    {
        NButton btn = new GameObject(name).AddComponent<NButton>();
        btn.m_Property.m_Position = new Rect(x, 600, 200, 80);
        btn.m_Property.m_Text = name;
        btn.SetNotify(target, func);
    }

    // Test's scene: a scroll view of one page over content three pages tall, and the buttons Btn1 and Btn2.
    public static NScrollView TestScene()
    {
        GameObject view = new GameObject("ScrollView");
        NScrollView scroll = view.AddComponent<NScrollView>();
        scroll.m_Property.m_Position = new Rect(0, 0, 640, 400);
        scroll.m_ScrollViewProperty.m_ViewRect = new Rect(0, 0, 640, 1200);
        view.AddComponent<Test>();
        Button("Btn1", view, "OnClickBtn1", 20);
        Button("Btn2", view, "OnClickBtn2", 420);
        SceneHost.Run(0.1f);
        return scroll;
    }

    // An NAnimateNumber from InitValue(0) with AddValue(23); its notify goes to a Listener beside it.
    public static NAnimateNumber Counter()
    {
        GameObject counter = new GameObject("Counter");
        NAnimateNumber number = counter.AddComponent<NAnimateNumber>();
        counter.AddComponent<Listener>();
        number.SetNotify(counter, "OnCounted");
        number.InitValue(0);
        number.AddValue(23);
        return number;
    }

    public static void Run()
    {
        Host.Reset(1);
        new GameObject("Main Camera").AddComponent<Camera>();

        NScrollView scroll = TestScene();
        Console.WriteLine("NScrollView through Test, {0} pages:", scroll.pages);
        for (int i = 0; i < 4; i++)
        {
            SceneHost.Tap("Btn1");
            Console.WriteLine("  Btn1: page {0}", scroll.currentPage);
        }
        SceneHost.Tap("Btn2");

        NAnimateNumber number = Counter();
        Listener listener = number.GetComponent<Listener>();
        Console.WriteLine("NAnimateNumber 0 + 23:");
        Console.WriteLine("  {0}", number.value);
        for (int last = number.value, i = 0; listener.m_Notified == 0 && i < 300; i++)
        {
            Host.Frame(SceneHost.Step);
            if (number.value != last) Console.WriteLine("  {0}", last = number.value);
        }
        SceneHost.Run(1f);
        Console.WriteLine("  notify fired {0} time(s)", listener.m_Notified);

        // A Billboard off to one side of the main camera.
        GameObject board = new GameObject("Billboard");
        board.transform.position = Camera.main.transform.position + new Vector3(5f, 0f, 5f);
        board.AddComponent<Billboard>();
        Host.Frame(SceneHost.Step);
        Vector3 forward = board.transform.rotation * Vector3.forward;
        Vector3 toCamera = (Camera.main.transform.position - board.transform.position).normalized;
        Console.WriteLine("Billboard: forward {0}, toward the camera {1}, facing it: {2}", forward, toCamera,
            Vector3.Dot(forward, toCamera) > 0.999f);
    }
}
