// Stand-in for the Facebook SDK (a sign-in and posting service): FB.Init, Login, Logout, Feed and API call their
// callbacks as the SDK does. Login always succeeds; a post is accepted and written to the log (what was sent and
// its size); nothing leaves the machine.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod { GET, POST, DELETE }
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate(FBResult result);
}

namespace Facebook.MiniJSON
{
}

public class FBResult
{
    public FBResult(string text, string error) { Text = text; Error = error; }
    public string Text { get; private set; }
    public string Error { get; private set; }
}

public static class FB
{
    static bool s_LoggedIn;
    public static bool IsLoggedIn { get { return s_LoggedIn; } }
    // The posts accepted so far, as logged.
    public static List<string> Posts = new List<string>();

    public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        if (onInitComplete != null) onInitComplete();
    }

    public static void Login(string scope = "", Facebook.FacebookDelegate callback = null)
    {
        s_LoggedIn = true;
        if (callback != null) callback(new FBResult("{\"scope\":\"" + scope + "\"}", null));
    }

    public static void Logout() { s_LoggedIn = false; }

    static void Post(string what, Facebook.FacebookDelegate callback)
    {
        Posts.Add(what);
        Debug.Log("Facebook post: " + what);
        if (callback != null) callback(new FBResult("{\"id\":\"" + Posts.Count + "\"}", null));
    }

    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
        string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "",
        Dictionary<string, string[]> properties = null, Facebook.FacebookDelegate callback = null)
    {
        Post(string.Format("feed link={0} name={1} caption={2} description={3} picture={4}", link, linkName, linkCaption, linkDescription, picture), callback);
    }

    public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback = null, WWWForm formData = null)
    {
        string sent = formData == null ? "" : string.Join(" ", formData.Fields.Select(f => f.Key + "=" + f.Value).Concat(formData.Files.Select(f => f.Key + " (" + f.Value.Length + " bytes)")));
        Post(method + " " + query + " " + sent, callback);
    }
}
