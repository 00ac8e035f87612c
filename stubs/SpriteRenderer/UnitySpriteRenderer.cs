// Stand-in for Unity: the renderer. It draws nothing; it keeps the sprites submitted in the
// current frame so a run can count and read them.
using System.Collections.Generic;
using UnityEngine;

public class UnitySpriteRenderer : SDSSpriteRenderer
{
    private List<Sprite> m_Sprites = new List<Sprite>();
    private int m_Frame = 0;

    /// <summary>The sprites submitted in the frame Time.frameCount names.</summary>
    public List<Sprite> GetSprites()
    {
        if (m_Frame != Time.frameCount)
        {
            m_Sprites.Clear();
            m_Frame = Time.frameCount;
        }
        return m_Sprites;
    }

    public override void SubmitSprite(Sprite sprite)
    {
        Jet.SVG.SVGMetrics.QuadsRendered++;
        GetSprites().Add(sprite);
    }
}
