namespace Jet.Menus
{
  public enum eMenuAction
  {
    eAction_Select,
    eAction_Cancel
  }

  /// <summary>
  /// Starts a page, leaving the current one with its exit action.
  /// </summary>
  public class MenuAction
  {
    private string        m_Name;
    private string        m_PageName;
    private eMenuAction   m_Action;
    private MenuPage      m_Page = null;

    public MenuAction(string name, string pageName, eMenuAction action)
    {
      m_Name = name;
      m_PageName = pageName;
      m_Action = action;
    }

    public string GetName()     { return m_Name; }

    /// <summary>
    /// Finds its page in the menu list, which may have been loaded after the action.
    /// </summary>
    public void Initialize()
    {
      m_Page = null;
      for(int i = 0; i < Menus.m_MenuList.m_MenuPages.Count; i++)
      {
        if(Menus.m_MenuList.m_MenuPages[i].GetName() == m_PageName)   m_Page = Menus.m_MenuList.m_MenuPages[i];
      }
    }

    public void Run(Menus menus)
    {
      menus.StartMenu(m_Page, m_Action);
    }
  }
}
