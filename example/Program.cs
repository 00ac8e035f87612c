// Plays Unity's part for the project: builds the boot scene as its scene file would, sets the
// host values, runs the frames its input asks for and prints what the host saw each frame.
//
// Input (a file named on the command line, else standard input), one line per step:
//   <frames> <deltaTime> [<finger>:<phase>:<x>,<y> ...]
// e.g. "1 0.033 0:Began:512,300" runs one frame of 33 ms with finger 0 touching at (512, 300).
// Lines starting with # are comments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;

        Screen.width = 1024;
        Screen.height = 768;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "JetExample");

        // The boot scene.
        GameObject boot = new GameObject("Main");
        boot.AddComponent<Engine>();
        boot.AddComponent<DebugTools>();
        boot.AddComponent<Game>();
        boot.AddComponent<ScreenShotCapture>();
        s_Renderer = boot.AddComponent<UnitySpriteRenderer>();
        boot.AddComponent<MenuRoot>().m_SpriteRenderer = s_Renderer;

        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = int.Parse(parts[0], CultureInfo.InvariantCulture);
            Time.deltaTime = float.Parse(parts[1], CultureInfo.InvariantCulture);
            Input.touches = ParseTouches(parts);
            for (int i = 0; i < frames; i++)
            {
                UnityHost.RunFrame();
                PrintFrame();
            }
        }
        return 0;
    }

    private static Touch[] ParseTouches(string[] parts)
    {
        List<Touch> touches = new List<Touch>();
        for (int i = 2; i < parts.Length; i++)
        {
            string[] t = parts[i].Split(':');
            string[] xy = t[2].Split(',');
            Touch touch = new Touch();
            touch.fingerId = int.Parse(t[0], CultureInfo.InvariantCulture);
            touch.phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), t[1], true);
            touch.position = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
            touches.Add(touch);
        }
        return touches.ToArray();
    }

    private static string s_LastLabels = null;
    private static UnitySpriteRenderer s_Renderer;

    private static void PrintFrame()
    {
        string scenes = string.Empty;
        foreach (SceneID id in Enum.GetValues(typeof(SceneID)))
        {
            SceneInfo info = Game.GetSceneInfo(id);
            if (info != null && info.m_FileName.Length > 0 && GameObject.Find(info.m_FileName) != null) scenes += " " + info.m_FileName;
        }
        Console.WriteLine("--- frame " + Time.frameCount + ", dt " + Time.deltaTime.ToString(CultureInfo.InvariantCulture) + ", scene:" + scenes + ", sprites: " + s_Renderer.GetSprites().Count);
        string labels = string.Empty;
        for (int i = 0; i < GUI.labels.Count; i++)
        {
            Rect at = GUI.labelPositions[i];
            labels += "  label in " + GUI.skin.label.normal.textColor + " at (" + at.x + ", " + at.y + "): " + GUI.labels[i].TrimEnd('\n').Replace("\n", "\n         ") + "\n";
        }
        Console.Write(labels == s_LastLabels ? "  labels as in the frame before\n" : labels);
        s_LastLabels = labels;
    }
}
