// Stand-in for the Facebook SDK for Unity (FB, FBResult, FacebookDelegate and the Init delegates). No
// Facebook here: Init completes, Login logs in, Feed prints what it would post and answers with no error;
// with the network unreachable (GAME_OFFLINE=1) Login and Feed fail as the SDK's do, answering with an error.
using System;
using UnityEngine;

namespace Facebook
{
    public delegate void FacebookDelegate(FBResult result);
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
}

public class FBResult
{
    public string Error { get; private set; }
    public FBResult(string error = null) { Error = error; }
}

public static class FB
{
    public static bool IsLoggedIn { get; private set; }
    public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity = null)
    {
        onInitComplete();
    }
    public static void Login(string scope = "", Facebook.FacebookDelegate callback = null)
    {
        bool offline = Application.internetReachability == NetworkReachability.NotReachable;
        if (!offline) IsLoggedIn = true;
        if (callback != null) callback(offline ? new FBResult("network unreachable") : new FBResult());
    }
    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
                            string linkDescription = "", string picture = "", string mediaSource = "",
                            string actionName = "", string actionLink = "", string reference = "",
                            Facebook.FacebookDelegate callback = null)
    {
        bool offline = Application.internetReachability == NetworkReachability.NotReachable;
        if (!offline) Console.WriteLine("[Facebook] feed: " + linkName + " | " + linkCaption + " | " + link);
        if (callback != null) callback(offline ? new FBResult("network unreachable") : new FBResult());
    }
}
