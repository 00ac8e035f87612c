/*
 * Draws an on-screen debug overlay in the top-left corner. It can show a version string, a
 * frame-rate readout, render stats, text other code appends during the frame, and counters read
 * from SVGMetrics. Update averages frame time over batches of frames and rebuilds the FPS text.
 * OnGUI composes and draws the label, then clears the appended text, so callers must add it again
 * each frame. Start publishes the instance through the static field, so code reaching AddDebugText
 * through it depends on Start having run.
 */
using UnityEngine;
using Jet.SVG;

public class DebugTools : MonoBehaviour
{
    // internal reference
    public static DebugTools s_DebugTools;

    // public members
    public bool m_ShowFPSCounter = true;
    public string m_VersionNumber = string.Empty;
    public bool m_ShowVersionNumber = false;
    public bool m_ShowRenderStats = true;

    public GUISkin m_Skin;

    // private members :

    // location of ( top -left) debug text
    private Rect m_TextBounds = new Rect(10, 10, Screen.width, 100);

    // accumulates debug text per frame
    private static string s_DebugText = string.Empty;

    // stores render stats
    private static string s_RenderStats = string.Empty;

    // FPS display
    private float m_FPSFrames = 0;
    private float m_FPSCounter = 0;
    private string m_FPSCounterText = "FPS:";

    // track render registration
    private bool m_RenderRegistered = false;

    // AddDebugText .. to be called by any class that needs debugging
    public void AddDebugText(string text)
    {
        // Text piles up across calls until the next OnGUI clears it, so callers supply their own
        // newlines.
        s_DebugText += text;
    }

    // Use this for initialization
    void Start()
    {
        if (m_Skin == null)
        {
            m_Skin = new GUISkin();
        }
        // Overflow lets long lines spill past the label rect instead of being cut off.
        m_Skin.label.clipping = TextClipping.Overflow;

        s_DebugTools = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_RenderRegistered)
        {
            m_RenderRegistered = true;
        }
        m_FPSCounter += Time.deltaTime;
        m_FPSFrames += 1;
        // The readout refreshes every 16 frames: for example, 16 frames totalling 0.32 s give an
        // average of 0.02 s, shown as "FPS:50" and "MS:20".
        if (m_FPSFrames > 15)
        {
            float avgFrametime = m_FPSCounter / m_FPSFrames;
            float fps = 1 / avgFrametime;
            m_FPSCounterText = "FPS:" + fps.ToString("###.#") + "\nMS:" + (avgFrametime * 1000).ToString("###.#");
            m_FPSFrames = 0;
            m_FPSCounter = 0;
            if (m_Skin != null)
            {
                // The color is set on the skin's shared label style, so every label drawn with
                // this skin turns red below 30 FPS.
                if (fps < 30)
                {
                    m_Skin.label.normal.textColor = Color.red;
                }
                else
                {
                    m_Skin.label.normal.textColor = Color.black;
                }
            }
        }
    }

    void OnGUI()
    {
        if (m_ShowFPSCounter || m_ShowVersionNumber)
        {
            if (m_Skin != null)
            {
                GUI.skin = m_Skin;
            }
            // Unity draws GUI with lower depth on top, so the minimum value keeps the overlay
            // above other OnGUI output.
            GUI.depth = int.MinValue;

            string text = string.Empty;

            if (m_ShowVersionNumber)
            {
                text += m_VersionNumber + "\n";
            }
            if (m_ShowFPSCounter)
            {
                text += m_FPSCounterText + "\n";
            }

            if (m_ShowRenderStats)
            {
                text += s_RenderStats + "\n";
            }

            text += s_DebugText;
            
            // The SVG counters are appended whenever the overlay is shown, regardless of the
            // individual show flags.
            text += "SVG NodesTraversed: " + SVGMetrics.NodesTraversed + "\n";
            text += "SVG NodesRendered: " + SVGMetrics.NodesRendered + "\n";
            text += "SVG QuadsRendered: " + SVGMetrics.QuadsRendered + "\n";
            text += "SVG BoundsUpdated: " + SVGMetrics.BoundsUpdated + "\n";
            text += "SVG NodesTouched: " + SVGMetrics.NodesTouched + "\n";
            text += "SVG WorldMatrixCalculated: " + SVGMetrics.WorldMatrixCalculated + "\n";
            
            text += "SVG AnimationTraversals: " + SVGMetrics.AnimationTraversals + "\n";
            // Time values are multiplied by 1000 for the millisecond labels and printed with three
            // decimals.
            text += "SVG AnimationTime (ms): " + (SVGMetrics.AnimationTime * 1000).ToString("F3") + "\n";
            text += "SVG RenderTime (ms): " + (SVGMetrics.RenderTime * 1000).ToString("F3") + "\n";
            text += "SVG MenuTime (ms): " + (SVGMetrics.MenuTime * 1000).ToString("F3") + "\n";
            text += "SVG LoadTime (ms): " + (SVGMetrics.LoadTime * 1000).ToString("F3") + "\n";

            text += "SVG FindCalls: " + SVGMetrics.FindCalls + "\n";
            text += "SVG FindTime (ms): " + (SVGMetrics.FindTime * 1000).ToString("F3") + "\n";
            text += "SVG FindTraversals: " + SVGMetrics.FindTraversals + "\n";

            GUI.Label(m_TextBounds, text);
        }
        // Clearing happens even when the overlay is hidden, so text added while it is off is
        // simply dropped.
        s_DebugText = string.Empty;
    }
}
