using System;
using System.Globalization;
using Area730.Notifications;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the example's scene, as the phone would.
static class Play
{
    // A first start on a new phone in the given language: no save and no reminders.
    public static MainScene FirstStart(string culture = "en-US")
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        PlayerPrefs.file = null;
        PlayerPrefs.DeleteAll();
        AndroidNotifications.clearAll();
        MainScene scene = MainScene.Build();
        Engine.Load();
        return scene;
    }

    // A first start, the start button and the 4 s hatching: the pet lives on the home screen.
    public static MainScene Hatched(string culture = "en-US")
    {
        MainScene scene = FirstStart(culture);
        Assert.True(scene.Press("start"));
        Engine.Run(4.5f);
        return scene;
    }

    // The game starts again on the same phone, with what it saved.
    public static MainScene Restart()
    {
        MainScene scene = MainScene.Build();
        Engine.Load();
        return scene;
    }

    // As if the game had been closed that many hours ago.
    public static void Away(double hours)
    {
        PlayerPrefs.SetString("timeLapseOff", DateTime.Now.AddHours(-hours).ToBinary().ToString());
    }
}
