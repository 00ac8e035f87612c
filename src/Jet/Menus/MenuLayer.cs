using Jet.SVG;
using UnityEngine;

namespace Jet.Menus
{
  /// <summary>
  /// An SVG document shown by the menus, with the scroll panels over it. Hidden and without focus
  /// until a page shows it.
  /// </summary>
  public class MenuLayer : JETNode
  {
    private SVGResource   m_SVGResource = new SVGResource();
    private Menus         m_Menus = null;
    private bool          m_Focus = false;

    public MenuLayer()
    {
    }

    public bool LoadSVG(string path)
    {
      bool loaded = m_SVGResource.Load(path);
      if(loaded)  SetVisible(false);
      return loaded;
    }

    public SVGResource  GetSVGResource()          { return m_SVGResource; }
    public void         SetMenus(Menus menus)     { m_Menus = menus; }
    public Menus        GetMenus()                { return m_Menus; }
    public bool         HasFocus()                { return m_Focus; }
    public void         SetFocus(bool focus)      { m_Focus = focus; }
    public bool         IsVisible()               { return m_SVGResource.GetHierarchy().IsVisible(); }

    public void SetVisible(bool visible)
    {
      m_SVGResource.GetHierarchy().SetVisible(visible ? -1 : 0);
    }

    public virtual void EnterPage()
    {
      for(int i = 0; i < m_Children.Count; i++)
      {
        MenuScrollPanelOLD panel = m_Children[i] as MenuScrollPanelOLD;
        if(panel != null)   panel.EnterPage();
      }
    }

    /// <summary>
    /// A fraction of the screen (0 to 1, top-left origin) in document units.
    /// </summary>
    public Vector2 ScreenSpaceToSVGSpace(Vector2 screen)
    {
      Vector2 size = m_SVGResource.GetHierarchy().m_Size;
      return new Vector2(screen.x * size.x, screen.y * size.y);
    }

    /// <summary>
    /// Where a touch is, in document units; clamp keeps it on the screen.
    /// </summary>
    public Vector2 GetSVGPos(int touch, bool clamp)
    {
      Vector3 pixels = MenuControllers.GetTouchData(touch).position;
      // Touches count pixels up from the bottom; the document counts down from the top.
      Vector2 screen = new Vector2(pixels.x / Screen.width, 1.0f - pixels.y / Screen.height);
      if(clamp)   screen = new Vector2(Mathf.Clamp(screen.x, 0.0f, 1.0f), Mathf.Clamp(screen.y, 0.0f, 1.0f));
      return ScreenSpaceToSVGSpace(screen);
    }

    public bool PointInBounds(Vector2 point, Vector2 tl, Vector2 br)
    {
      return point.x >= tl.x && point.x <= br.x && point.y >= tl.y && point.y <= br.y;
    }

    public override void Render(float delta)
    {
      if(IsVisible())   m_SVGResource.GetHierarchy().Render();
      base.Render(delta);
    }
  }
}
