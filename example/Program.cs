// The host's start: loads the main scene (PlayerPrefs in the file named on the command line, else
// game.prefs in the working folder), then reads lines, each a button to press or one of: wait N,
// back, pause, resume, quit, ? (lists the buttons). After each line it prints the screen.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.file = args.Length > 0 ? args[0] : "game.prefs";
        MainScene scene = MainScene.Build();
        Engine.Load();
        Engine.Frame();
        Console.Write(scene.Screen());

        string line;
        while (!Engine.hasQuit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1] : null;
            switch (words[0])
            {
                case "":
                    continue;
                case "wait":
                    float seconds;
                    if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) seconds = 1;
                    Engine.Run(seconds);
                    break;
                case "back":
                    Engine.PressKey(KeyCode.Escape);
                    Engine.Frame();
                    break;
                case "pause":
                    Engine.Pause(true);
                    break;
                case "resume":
                    Engine.Pause(false);
                    Engine.Frame();
                    break;
                case "quit":
                    Application.Quit();
                    break;
                case "?":
                    Console.WriteLine("buttons: " + string.Join(" ", scene.ButtonNames) + "\nalso: wait N, back, pause, resume, quit, ?");
                    continue;
                default:
                    if (!scene.Press(words[0], argument)) Console.WriteLine("(" + words[0] + " is not on screen)");
                    break;
            }
            Console.Write(scene.Screen());
        }
    }
}
