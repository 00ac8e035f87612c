// Stand-in for Unity: Time, Screen, Application and Debug. The values are set by whoever plays
// the host; Debug writes to the console.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; set; } = 1.0f / 60.0f;

        /// <summary>The frame being run, counted from 1; UnityHost.RunFrame moves it on.</summary>
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;

        /// <summary>The rendered frame, width * height, row 0 at the bottom; read by Texture2D.ReadPixels.</summary>
        public static Color[] pixels { get; set; }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "JetPersistentData");

        /// <summary>The folder holding Resources/, the shipped data.</summary>
        public static string dataPath { get; set; } = AppContext.BaseDirectory;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}
