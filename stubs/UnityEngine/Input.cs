// Stand-in for Unity: touch, key and on-screen keyboard input, fed by whoever plays the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended }

    public enum KeyCode { R = 114 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Touch[] touches { get; set; } = new Touch[0];

        /// <summary>Keys pressed this frame.</summary>
        public static HashSet<KeyCode> keysDown { get; } = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public enum TouchScreenKeyboardType { Default }

    public class TouchScreenKeyboard
    {
        /// <summary>The keyboard opened last, so the host can type into it.</summary>
        public static TouchScreenKeyboard current { get; private set; }

        public string text { get; set; }
        public bool active { get; set; }
        public bool done { get; set; }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure)
        {
            current = new TouchScreenKeyboard { text = text, active = true };
            return current;
        }
    }
}
