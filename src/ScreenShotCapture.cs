using UnityEngine;

public class ScreenShotCapture : MonoBehaviour
{
    private static int m_destX = 0;
    private static int m_destY;
    private static Rect m_captureRect;
    private static Texture2D m_Target;
    private static bool m_CaptureQueued;

    /// <summary>
    /// Unity calls this after the camera renders, so ReadPixels copies the finished frame into the
    /// target at the stored offset.
    /// </summary>
    private void OnPostRender()
    {
        if (m_CaptureQueued && m_Target != null)
        {
            m_Target.ReadPixels(m_captureRect, m_destX, m_destY);
            m_Target.Apply();
            // Clearing the flag limits each queued request to one capture.
            m_CaptureQueued = false;
        }
    }

    /// <summary>
    /// The state is static, so a second call before the next render replaces the pending request.
    /// </summary>
    public static void QueueCapture(Texture2D target, Rect captureRect, int destX, int destY)
    {
        m_Target = target;
        m_destX = destX;
        m_destY = destY;
        m_captureRect = captureRect;
        m_CaptureQueued = true;
    }
}
