/*
 * Runs the page flow of a menu system over pages, layers and actions held in one static
 * MenuListResource. The list must be filled through SetMenusList or AddToMenuList before Instance
 * and Initialize run. Instance attaches the layers and pages as children, and Initialize queues
 * the default page. StartMenu only records the next page and enters the Changing state. Each
 * Process then polls the current page's exit until it finishes, swaps the pages, and surrounds the
 * new page's EnterPage with the manager's own EnterPage hooks. Changing to no page ends the menu
 * and can start termination.
 */
using System;
using System.Collections.Generic;
using Jet;

namespace Jet.Menus
{
	public class Menus : JETNode
	{
    /// <summary>
    /// Idle adds to the idle timer, Changing polls the current page's exit on each Process until it
    /// completes, and Terminating counts down the terminate timer.
    /// </summary>
    enum eMenuState
    {
      eState_Idle,
      eState_Changing,
      eState_Terminating
    };

    /// <summary>
    /// Used only to size the per-player controller table, which has four entries.
    /// </summary>
    enum ControllerCount
    {
      eMaxControllers = 4,
    };

    /// <summary>
    /// Static, so it is shared by every Menus instance; Instance, Initialize, FindMenu and
    /// FindMenuLayer read it directly and need it set first, while GetMenuLayers alone returns null
    /// when it is unset.
    /// </summary>
    public static   MenuListResource  m_MenuList        = null;

    private eMenuState      m_State                     = eMenuState.eState_Idle;
    private int             m_LastInputPlayer           = 0;
		private MenuPage        m_CurrentMenu               = null;
		private MenuPage        m_LastMenu                  = null;
		private MenuPage        m_NextMenu                  = null;
    /// <summary>
    /// Passed to the current page's ExitPage while a change runs; the initial eAction_Select is
    /// also the action Initialize uses for the start page.
    /// </summary>
    private eMenuAction     m_ExitAction                = eMenuAction.eAction_Select;
    private bool            m_TerminateSceneWhenFinished = false;
    /// <summary>
    /// Grows by g_PollRate on each idle Process and goes back to zero in StartMenu and
    /// ResetIdleTimer.
    /// </summary>
    private float           m_IdleTimer                 = 0.0f;
    /// <summary>
    /// Loaded from m_TerminateDelay on entering Terminating, then lowered on each Process with no
    /// floor, so it goes below zero.
    /// </summary>
    private float           m_TerminateTimer            = 0.0f;
    private float           m_TerminateDelay            = 0.0f;
    private bool						m_InputEnabled        = false;
    private bool						m_HasTouchControl     = false;
    /// <summary>
    /// Name of the page left by the latest StartMenu, updated only when that name is non-empty;
    /// unlike m_LastMenu it is set at once, not when the change completes.
    /// </summary>
    private string          m_PreviousMenu            = string.Empty;

    /// <summary>
    /// Maps a player index to a controller ID, starting as player n to controller n; the accessors
    /// do no range check, so a player index outside 0 to 3 throws IndexOutOfRangeException.
    /// </summary>
    private int[]           m_ControllerID              = new int[(int)ControllerCount.eMaxControllers];

    // Constructors and destructors
  
    public Menus() 
    {
      for(int ii = 0; ii < (int)ControllerCount.eMaxControllers; ii++)
      {
        m_ControllerID[ii] = ii;
      }
    }

    public static void SetMenusList(string filename)
    {
      // Replaces any existing list with a new resource loaded from the file.
      m_MenuList = new MenuListResource(filename);
    }

    // Add to the menu list, creating it if needed
    public static MenuListResource AddToMenuList(string filename, bool spreadOverFrames = false)
    {
      // Check if this is the first menu list
      if(m_MenuList == null)      SetMenusList(filename);
      else                        m_MenuList.Load(filename, spreadOverFrames);

      // The first call builds the list through SetMenusList, which does not take spreadOverFrames;
      // later calls load more files into the same list.
      return m_MenuList;
    }

    
    // Overrides
    public override bool Instance()
    {
      // Children are attached only when the base instancing succeeds, and a false from either step
      // makes Instance fail.
      if(base.Instance())     return AttatchChildern();
      return false;
    }

    // Attached all the nodes to the the heirarchy 
    public bool AttatchChildern()
    {
      // Returns false while the list is still loading, with nothing attached.
      if(m_MenuList.IsLoaded())
      {
        // With no pages this returns true before any layer is attached.
        if(m_MenuList.m_MenuPages.Count == 0)   return true;

        // A layer already parented here is not attached again, but it still receives
        // SetMenus(this), so repeated calls relink every layer.
        for(int i = 0; i < m_MenuList.m_MenuLayers.Count; i++)
        {
          if(m_MenuList.m_MenuLayers[i].GetParent() == this)
          {
            Debug.Log(m_MenuList.m_MenuLayers[i].GetName() +" Already attatched to menus skipping");
          }
          else
          {
            AttachNode(m_MenuList.m_MenuLayers[i]);
          }
          m_MenuList.m_MenuLayers[i].SetMenus(this);
        }

        // Newly attached pages start inactive and learn their manager; pages already parented here
        // keep their active state.
        for(int i = 0; i < m_MenuList.m_MenuPages.Count; i++)
        {
          if(m_MenuList.m_MenuPages[i].GetParent() == this)
          {
            Debug.Log(m_MenuList.m_MenuPages[i].GetName() +" Already attatched to menus skipping");            
          }
          else
          {
            AttachNode(m_MenuList.m_MenuPages[i]);
            m_MenuList.m_MenuPages[i].SetPageActive(false);
            m_MenuList.m_MenuPages[i].SetMenuManager(this);
          }
        }
        // A page that was already current is made active again after attachment.
        if(m_CurrentMenu != null)  m_CurrentMenu.SetPageActive(true);

        return true;
      }
      return false;
    }

		public override bool Initialize()
		{
      // The start page is the first page flagged IsDefault, or null when none is.
      MenuPage pStartPage = GetStartPage();

      m_State = eMenuState.eState_Idle;
      
      // Initialize local versions of actions from global action list
      InitializeNewContent();

      // disable all page icons
      for(int i = 0; i < m_MenuList.m_MenuPages.Count; i++)
      {
        // Every page is switched off so that only the page entered by the coming change becomes
        // active.
        m_MenuList.m_MenuPages[i].SetPageActive(false);
      }
      // Start entering the start page
      if(pStartPage != null)   StartMenu(pStartPage, m_ExitAction);
			// StartMenu above only queues the start page, which is entered by a later Process;
			// with no default page the manager stays idle with no current page.
			return base.Initialize();
		}

    // Function run when dlc loaded to clone actions
    public void InitializeNewContent()
    {
			// Every action in the shared list is initialized, including ones initialized before.
			for(int i = 0; i < m_MenuList.m_MenuActions.Count; i++)
      {
				m_MenuList.m_MenuActions[i].Initialize();
			}
    }

    public virtual MenuPage GetStartPage()
    {
      // Find which page is the start page
      for(int i = 0; i < m_MenuList.m_MenuPages.Count; i++)
      {
        if(m_MenuList.m_MenuPages[i].IsDefault() == true)  return m_MenuList.m_MenuPages[i];
      }
      return null;
    }

    /// <summary>
    /// An unknown name yields a null page, which StartMenu treats as leaving the current page with
    /// no successor, ending the menu.
    /// </summary>
    public void StartMenu(string menuName, eMenuAction action = eMenuAction.eAction_Select, bool forceReEnter = false)
    { 
      // Find the menu with the specified name
      MenuPage pPage = FindMenu(menuName);
      StartMenu(pPage, action, forceReEnter);
    }

    public bool IsChangingMenu()
    {
      // True only while a queued page differs from the current one; the swap in Process sets
      // m_NextMenu to null.
      if(m_NextMenu == null)  return false;
      return (m_CurrentMenu != m_NextMenu);
    }

    public void StartMenu(MenuPage page, eMenuAction action = eMenuAction.eAction_Select, bool forceReEnter = false)
    {
      // Asking for the current page again is ignored unless forceReEnter is set, in which case
      // that page exits and is entered again; with no current page, a null request is likewise
      // ignored.
      if(page == m_CurrentMenu && forceReEnter == false)   return;

      if(m_CurrentMenu != null)
      {
        // Focus is removed at once, while the page stays active until its exit completes.
        m_CurrentMenu.SetFocus(false);
        if(m_CurrentMenu.GetName().Length > 0)    m_PreviousMenu = m_CurrentMenu.GetName();
      }

      // A call made before a change completes replaces the queued page and exit action, and the
      // running exit carries on.
      m_NextMenu = page;
      m_ExitAction = action;
      m_IdleTimer = 0.0f;

      // Start exiting from current page
      m_State = eMenuState.eState_Changing;
      if(m_InputEnabled == false)   EnableInput(true);
    }

    public MenuPage FindMenu(string menuName)
		{
			for(int i = 0; i < m_MenuList.m_MenuPages.Count; i++)
			{
				// Returns the first page whose name compares equal; a null menuName throws.
				if(menuName.CompareTo(m_MenuList.m_MenuPages[i].GetName()) == 0)  return m_MenuList.m_MenuPages[i];
			}
      return null;
    }

		public MenuLayer FindMenuLayer(string menuLayerName)
		{
			for(int i = 0; i < m_MenuList.m_MenuLayers.Count; i++)
			{
				if(menuLayerName.CompareTo(m_MenuList.m_MenuLayers[i].GetName()) == 0)  return m_MenuList.m_MenuLayers[i];
			}
      return null;
    }

		public List<MenuLayer> GetMenuLayers()
		{
			List<MenuLayer> layers = null;
			// Hands back the shared list object itself, so changes made by the caller affect the
			// manager.
			if(m_MenuList != null)
			{
				layers = m_MenuList.m_MenuLayers; 
			}
			return layers;
		}

    public override void Process()
    {
			// Update controllers
			MenuControllers.UpdateInput();

      switch(m_State)
      {
        // Normal idle operation
        case eMenuState.eState_Idle:
        // Any unknown state is handled like Idle.
        default:
        {
          m_IdleTimer += g_PollRate;
          break;
        }

        // Changing -  Wait until the two menu pages are ready to change
        case eMenuState.eState_Changing:
        {
          // With no current page there is nothing to exit, so the change completes on this
          // Process.
          bool bFinished = true;
          // Exit back to current
          if(m_CurrentMenu != null)
          {
            // Both exits are polled on each Process; through && the manager's ExitPage is called
            // only once the page's ExitPage returns true, and the page stays active until both are
            // true.
            bFinished = (m_CurrentMenu.ExitPage(m_ExitAction) && ExitPage());
            // Hide at end of exit
            if(bFinished)           m_CurrentMenu.SetPageActive(false);
          }

          // Pages are ready to change
          if(bFinished == true)
          {
            m_State = eMenuState.eState_Idle;

            // Change menus
            m_LastMenu = m_CurrentMenu;
            // The swap clears m_NextMenu, so IsChangingMenu and PageChanging become false and
            // GetLastMenu returns the page just left.
            m_CurrentMenu = m_NextMenu;
            m_NextMenu = null;

            m_State = eMenuState.eState_Idle;
            
            // Enter current page
            if(m_CurrentMenu != null)
            {
              m_CurrentMenu.SetPageActive(true);
              m_CurrentMenu.SetFocus(true);
              // The manager's EnterPage runs with true before the page's EnterPage and with false
              // after it, giving subclasses a hook on each side.
              EnterPage(true);
              m_CurrentMenu.EnterPage();
              EnterPage(false);
            }
            // If no current menu then menu completely finished
            else
            {
              // This happens after pressing 'BACK' on MAIN menu
              if(m_TerminateSceneWhenFinished)
              {
                // Reached only when a change ends with no page and TerminateSceneWhenFinished was
                // called; SceneWillTerminate runs once here, and nothing in this class leaves
                // Terminating afterwards.
                SceneWillTerminate();
                m_State = eMenuState.eState_Terminating;
                m_TerminateTimer = m_TerminateDelay;
              }
            }
          }
          break;
        }

        // Terminating - counts down the terminate delay
        case eMenuState.eState_Terminating:
        {
          m_TerminateTimer -= g_PollRate;
          break;
        }
      }
      // Base processing runs after the state handling, in every state.
      base.Process();
    }


    /*========================================================================================================
  
    Enable Input 
  
    ========================================================================================================*/
    private void EnableInput(bool enable)
    {
      m_InputEnabled = enable;
    }

    private void ClearInput()
    {
    }


    /*========================================================================================================

    ENTER Page - Called by all child objects

    ========================================================================================================*/
    public virtual void     EnterPage(bool beforeMenuPage)
    {
    }

    public virtual bool     ExitPage()
    {
      return true;
    }

    /*========================================================================================================
  
    SCENE TERMINATING TO BE OVERRIDEEN
  
    ========================================================================================================*/
    public virtual void     SceneWillTerminate()
    {
    }
    
    /*========================================================================================================

    Menu manager utilities access BY MENU PAGES

    ========================================================================================================*/
    public void SetTerminateDelay(float t)
    {
      m_TerminateDelay = t;
    }

    private MenuListResource GetMenuList()
    {
      return m_MenuList;
    }

    /*========================================================================================================

    Has touch control - set on boot up.

    ========================================================================================================*/
    public void SetTouchControl(bool b)
    {
      m_HasTouchControl = b;
    }

    public bool HasTouchControl()
    {
      return m_HasTouchControl;
    }


    /*========================================================================================================

    Multi player controller access

    ========================================================================================================*/
    public void SetControllerForPlayer(int playerNum, int controllerID)
    {
      m_ControllerID[playerNum] = controllerID;
    }

    public int GetControllerForPlayer(int playerNum)
    {
      return m_ControllerID[playerNum];
    }

    public void SetLastInputPlayer(int playerNum)
    {
      m_LastInputPlayer = playerNum;
    }

    public int GetLastInputPlayer()
    {
      return m_LastInputPlayer;
    }


    /*========================================================================================================

    Idle timer

    ========================================================================================================*/
    public bool IsIdle()    { return (m_State == eMenuState.eState_Idle); }
    public void ResetIdleTimer()    { m_IdleTimer = 0.0f; }


    /*========================================================================================================

    Page changing or exiting

    ========================================================================================================*/
    public bool PageChanging()    { return (m_NextMenu != null && m_CurrentMenu != m_NextMenu); }
    /// <summary>
    /// True for the whole Changing state, including the single Process it lasts when there is no
    /// current page.
    /// </summary>
    public bool PageExiting()     { return (m_State == eMenuState.eState_Changing); }


    /*========================================================================================================

    MENU FINISHED

    ========================================================================================================*/
    public bool  MenuFinished()
    {
      // True after a change to no page without a termination request; once Terminating is entered
      // it stays false.
      return (m_CurrentMenu == null && m_NextMenu == null && m_State == eMenuState.eState_Idle);
    }


    /*========================================================================================================

    When the menu has finished (no more menu pages) Terminate the scene

    ========================================================================================================*/
    public void TerminateSceneWhenFinished()   { m_TerminateSceneWhenFinished = true; }


    /*========================================================================================================

    Helper funcitons

    ========================================================================================================*/
    public MenuPage     GetCurrentMenu()      { return m_CurrentMenu; }
    public MenuPage     GetNextMenu()         { return m_NextMenu; }
    public MenuPage     GetLastMenu()         { return m_LastMenu; }

    public string       GetPreviousMenu()     { return m_PreviousMenu; }

  } // End of class Menus
} // End of namespace Jet.Menus
