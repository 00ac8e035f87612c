// Stand-in for Unity: the immediate-mode GUI. Label keeps what was drawn this frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextClipping { Overflow, Clip }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public TextClipping clipping = TextClipping.Clip;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        internal static List<string> s_Labels = new List<string>();
        internal static List<Rect> s_LabelPositions = new List<Rect>();

        public static GUISkin skin { get; set; } = new GUISkin();
        public static int depth { get; set; }

        /// <summary>The labels drawn in this frame's OnGUI pass, in order.</summary>
        public static IList<string> labels { get { return s_Labels; } }

        /// <summary>Where each of those labels was drawn.</summary>
        public static IList<Rect> labelPositions { get { return s_LabelPositions; } }

        internal static void Clear()
        {
            s_Labels.Clear();
            s_LabelPositions.Clear();
        }

        public static void Label(Rect position, string text)
        {
            s_Labels.Add(text);
            s_LabelPositions.Add(position);
        }
    }
}
