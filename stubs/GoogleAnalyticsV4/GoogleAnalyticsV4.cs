// Stand-in for the analytics service (GoogleAnalyticsV4, AppViewHitBuilder): nothing is sent; each
// call prints what it would send.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    void Awake()
    {
        instance = this;
    }

    public void StartSession()
    {
        Console.WriteLine("[analytics] start session");
    }

    public void StopSession()
    {
        Console.WriteLine("[analytics] stop session");
    }

    public void LogScreen(AppViewHitBuilder builder)
    {
        Console.WriteLine("[analytics] screen " + builder.screenName);
    }
}

public class AppViewHitBuilder
{
    internal string screenName;

    public AppViewHitBuilder SetScreenName(string screenName)
    {
        this.screenName = screenName;
        return this;
    }
}
