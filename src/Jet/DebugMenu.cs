namespace Jet
{
    /// <summary>
    /// The in-game debug menu; input is ignored while it is open or blocking.
    /// </summary>
    public class DebugMenu
    {
        private bool m_IsOpen = false;
        private bool m_BlockInput = false;

        private DebugMenu()
        {
        }

        public bool IsOpen()
        {
            return m_IsOpen;
        }

        public bool ShouldBlockInput()
        {
            return m_BlockInput;
        }
    }
}
