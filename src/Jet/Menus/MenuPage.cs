using System.Collections.Generic;

namespace Jet.Menus
{
  /// <summary>
  /// A page of the menus: the layers shown together while it is the current page.
  /// </summary>
  public class MenuPage : JETNode
  {
    private bool            m_Default;
    private Menus           m_Menus = null;
    private List<MenuLayer> m_Layers = new List<MenuLayer>();

    public MenuPage(string name, bool isDefault)
    {
      SetName(name);
      m_Default = isDefault;
    }

    public void AddLayer(MenuLayer layer)       { m_Layers.Add(layer); }
    public bool IsDefault()                     { return m_Default; }
    public void SetMenuManager(Menus menus)     { m_Menus = menus; }

    /// <summary>
    /// Shows and runs its layers, or hides and stops them.
    /// </summary>
    public void SetPageActive(bool active)
    {
      SetActive(active);
      for(int i = 0; i < m_Layers.Count; i++)
      {
        m_Layers[i].SetActive(active);
        m_Layers[i].SetVisible(active);
      }
    }

    public void SetFocus(bool focus)
    {
      for(int i = 0; i < m_Layers.Count; i++)   m_Layers[i].SetFocus(focus);
    }

    public virtual void EnterPage()
    {
      for(int i = 0; i < m_Layers.Count; i++)   m_Layers[i].EnterPage();
    }

    /// <summary>
    /// True once the page has finished leaving; a plain page leaves at once.
    /// </summary>
    public virtual bool ExitPage(eMenuAction action)
    {
      return true;
    }
  }
}
