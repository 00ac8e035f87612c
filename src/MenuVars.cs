/*
 * Holds menu state values, namely event codes, pause and back-button flags and a store submenu
 * index, as properties with no validation, all starting at zero or false.
 */
using Jet;


public class MenuVars
{

  private int     m_HUDMenuEvent;
  private int     m_MenuEvent;
  private bool    m_Paused;
  private bool    m_BackButton;
  private int     m_StoreSubMenu;

  // Constructors and destructors
  public MenuVars()
  {

  }

  public int MenuEvent
  {
    get  {return m_MenuEvent;}
    set  {m_MenuEvent = value;}
  }

  // hud menu event
  public int HUDMenuEvent
  {
    get     {return m_HUDMenuEvent;}
    set     {m_HUDMenuEvent = value;}
  }

  public bool  Paused
  {
    get { return m_Paused;}
    set { m_Paused = value;}
  }

  public bool BackButton
  {
    get {return m_BackButton;}
    set { m_BackButton = value;}
  }

  public int StoreSubMenu
  {
    get { return m_StoreSubMenu;}
    set { m_StoreSubMenu = value;}
  }

  public int CoalitionBadge
  {
    // CoalitionBadge always reads 0 and ignores writes.
    get { return(0); }
    set { }
  }

}
