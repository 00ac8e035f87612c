/*
 * Wraps Unity's TouchScreenKeyboard. Open shows an on-screen keyboard with starting text, and
 * callers then poll IsActive, IsDone and GetInputString. Open must come first, because
 * GetInputString reads the keyboard without a null check.
 */
using UnityEngine;

namespace Jet
{
    public class Keyboard
    {
        private string m_Text = string.Empty;
        private bool m_Active = false;
        private bool m_AllChars = false;
        // unity variable
        private TouchScreenKeyboard m_TouchScreenKeyboard = null;

        public Keyboard()
        {
            m_Active = false;
        }

        public void Open(string initializeWithText, bool allChars = false, bool secure = false)
        {
            // Arguments are default keyboard type, autocorrection off, single line, and the
            // caller's secure flag.
            m_TouchScreenKeyboard = TouchScreenKeyboard.Open(initializeWithText, TouchScreenKeyboardType.Default, false, false, secure);
            m_Active = true;
            m_AllChars = allChars;
            m_Text = initializeWithText;
        }

        public string GetInputString()
        {
            m_Text = m_TouchScreenKeyboard.text;
            return m_Text;
        }

        public bool IsActive()
        {
            // Refreshed from the Unity keyboard on every call, so it drops to false once the user
            // dismisses it.
            m_Active = (m_TouchScreenKeyboard != null) && m_TouchScreenKeyboard.active;
            return m_Active;
        }

        public void Close()
        {
            if (m_TouchScreenKeyboard != null)
            {
                // Only hides the keyboard; the object is kept, so IsDone and GetInputString still
                // read it afterwards.
                m_TouchScreenKeyboard.active = false;
            }
        }

        public bool IsDone()
        {
            return m_TouchScreenKeyboard != null && m_TouchScreenKeyboard.done;
        }

        public void Poll()
        {
        }
    }
}
