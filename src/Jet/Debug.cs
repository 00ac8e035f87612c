namespace Jet
{
    /// <summary>
    /// Engine logging, handed on to Unity's log. A failed assert logs an error and carries on.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void LogError(object message)
        {
            UnityEngine.Debug.LogError(message);
        }

        public static void Assert(bool condition, string message)
        {
            if (!condition)
            {
                UnityEngine.Debug.LogError("Assertion failed: " + message);
            }
        }
    }
}
