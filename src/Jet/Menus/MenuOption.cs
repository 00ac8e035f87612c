using Jet.SVG;
using UnityEngine;

namespace Jet.Menus
{
  /// <summary>
  /// A touchable SVG entity: a touch that begins on it takes focus, and releasing it there runs
  /// its action.
  /// </summary>
  public class MenuOption : JETNode
  {
    private SVGEntity   m_Entity;
    private MenuAction  m_Action;
    private bool        m_Focus = false;

    public MenuOption(SVGEntity entity, MenuAction action)
    {
      m_Entity = entity;
      m_Action = action;
      SetName(entity.GetName());
    }

    public SVGEntity GetEntity()    { return m_Entity; }

    /// <summary>
    /// Called when a recycled slot comes to show the item at virtualIndex.
    /// </summary>
    public virtual void Refresh(int virtualIndex)
    {
    }

    /// <summary>
    /// Drops the focus, so the touch that is down no longer taps the option.
    /// </summary>
    public virtual void LoseFocus(bool cancelTap)
    {
      m_Focus = false;
    }

    public override bool GetBounds(out Vector2 tl, out Vector2 br)
    {
      m_Entity.GetBounds(out tl, out br);
      return true;
    }

    public override void Process()
    {
      base.Process();
      MenuLayer layer = null;
      for(JETNode node = GetParent(); node != null && layer == null; node = node.GetParent())   layer = node as MenuLayer;
      if(layer == null || !layer.HasFocus() || !m_Entity.IsVisible())
      {
        m_Focus = false;
        return;
      }

      // Only a touch beginning, or a focused touch ending, needs to know where the option is.
      TouchData touch = MenuControllers.GetTouchData(0);
      if(!touch.touchThisFrame && !(touch.releaseThisFrame && m_Focus))   return;

      Vector2 tl, br;
      m_Entity.GetBounds(out tl, out br);
      bool inside = layer.PointInBounds(layer.GetSVGPos(0, false), tl, br);
      if(touch.touchThisFrame)
      {
        m_Focus = inside;
      }
      else
      {
        m_Focus = false;
        if(inside && m_Action != null)  m_Action.Run(layer.GetMenus());
      }
    }
  }
}
