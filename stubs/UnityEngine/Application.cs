// Stand-in for the Unity engine's Application, Debug, Input, Random and Resources (UnityEngine).
// Quit tells every behaviour, writes PlayerPrefs and tells the host to stop; LoadLevel and OpenURL
// print what they were asked; the system language comes from the current UI culture.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        French,
        Spanish,
        Unknown
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "es": return SystemLanguage.Spanish;
                    case "fr": return SystemLanguage.French;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static void Quit()
        {
            if (Engine.hasQuit) return;
            Engine.Send("OnApplicationQuit");
            PlayerPrefs.Write();
            Engine.hasQuit = true;
        }

        public static void LoadLevel(int index)
        {
            Console.WriteLine("[engine] load level " + index);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[engine] open " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("[log] " + message);
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // From min to max - 1.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Resources
    {
        // A blank placeholder named after the path.
        public static T Load<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }
}
