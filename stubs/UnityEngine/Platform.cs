// Stand-in for the Unity engine's platform services: application, screen, input, time, saved
// settings and the device. The host (Host.cs) sets what a device would report.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Gives the scripts their platform services. Level loads and quitting are flags for Host to
    /// act on, and device readings are values Host can set. PlayerPrefs reads a tab-separated file
    /// on first use after a Reload, and Save writes it back.
    /// </summary>
    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;

        // The level is loaded at the end of the frame, through the builder that the host registered.
        public static void LoadLevel(int index) => Host.pendingLevel = index;
        public static void OpenURL(string url) => Host.Say("open " + url);

        // Does nothing in the editor.
        public static void Quit()
        {
            if (platform == RuntimePlatform.WindowsEditor) return;
            Host.Say("quit");
            Host.HasQuit = true;
        }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

    public static class Screen
    {
        public static int width { get; internal set; } = 800;
        public static int height { get; internal set; } = 480;
        public static float dpi { get; internal set; } = 160;
        public static int sleepTimeout;

        static ScreenOrientation m_Orientation = ScreenOrientation.LandscapeLeft;
        public static ScreenOrientation orientation
        {
            get => m_Orientation;
            set
            {
                m_Orientation = value;
                Host.Say("screen orientation " + value);
            }
        }
    }

    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3, AutoRotation = 5 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Input
    {
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static Vector3 acceleration { get; internal set; }
        public static Gyroscope gyro { get; } = new Gyroscope();

        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public class Gyroscope
    {
        internal Quaternion reading = Quaternion.identity;

        // Reads identity until it is enabled, as on a device.
        public bool enabled;
        public Quaternion attitude => enabled ? reading : Quaternion.identity;
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope { get; internal set; } = true;
    }

    // Game time advances in fixed frame steps.
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Here smoothDeltaTime is just deltaTime, unlike Unity, where it is smoothed over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
    }

    // Settings kept in a file, so that they last from one run to the next once saved.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(Host.PrefsPath))
                        foreach (string line in File.ReadAllLines(Host.PrefsPath).Where(l => l.Contains('\t')))
                            values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
                }
                return values;
            }
        }

        internal static void Reload() => values = null;

        public static string GetString(string key) => Values.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) => Values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Host.PrefsPath)));
            File.WriteAllLines(Host.PrefsPath, Values.Select(v => v.Key + "\t" + v.Value));
        }
    }

    public static class Handheld
    {
        static AndroidActivityIndicatorStyle style = AndroidActivityIndicatorStyle.DontShow;

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle newStyle) => style = newStyle;
        public static void StartActivityIndicator() => Host.Say("activity indicator " + style + " shown");
    }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class Debug
    {
        public static void Log(object message) => Host.Say(message?.ToString());
    }
}
