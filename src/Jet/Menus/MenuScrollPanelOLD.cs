using System;
using System.Xml;
using System.Collections.Generic;
using Jet;
using Jet.SVG;
using UnityEngine;

namespace Jet.Menus
{
  /// <summary>
  /// Scroll panel that moves an SVG group by an offset, driven by touch drag, with velocity decay
  /// and rubber-band bounce at both ends. When a clip box is set it recycles the few option slots
  /// over a longer virtual list.
  /// </summary>
  public class MenuScrollPanelOLD : JETNode
  {
    private MenuLayer             m_MenuLayer = null;
    private SVGGroup              m_SVGGroup = null;
    private SVGEntity             m_ClipBox = null;

    protected List<MenuOption>    m_MenuOptions = new List<MenuOption>();

    private Vector2               m_TouchPos;
    private Vector2               m_LastPos;
    private bool                  m_Touched = false;


    private Vector4               m_Velocity;
    /// <summary>
    /// Only one of x or y is 1, the other 0, so velocity is confined to the panel's scroll axis.
    /// </summary>
    private Vector4               m_VelocityMask;

    private Vector3               m_ScrollAreaTL = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3               m_ScrollAreaBR = new Vector3(0.0f, 0.0f, 0.0f);

    /// <summary>
    /// A very large default means the bottom clamp has no effect until SetScreenBottom is called.
    /// </summary>
    private float                 m_ScreenBottomClamp = 100000.0f;

    private float                 m_Border = 0.0f;
    
    private bool                  m_Locked = false;
    private bool                  m_AnimateToLockedPos = false;
    private bool                  m_ReleaseLockWhenAnimatedToLockPos = false;
    private MenuScrollPanel       m_ParentScrollPanel = null;
    private Vector4               m_LockedPos = new Vector4(0.0f, 0.0f, 0.0f, 0.0f);

    // Keeping track of vertical or not to make sure the start position isn't set twice
    private bool   m_Vertical = false;

    // Recyling menu data
    private bool   m_GotStartPositionAndSpacing = false;
    private Vector3 m_StartPosition = new Vector3();
    private Vector3 m_Spacing = new Vector3();
    /// <summary>
    /// Ring index of the slot that currently holds virtual item m_StartIndex, the first visible
    /// item.
    /// </summary>
    private int    m_OptionIndex = 0;
    /// <summary>
    /// Virtual index of the first item shown; kept within 0 to m_VirtualSize - m_MenuOptions.Count
    /// by the recycle step.
    /// </summary>
    private int    m_StartIndex = 0;
    private int    m_VirtualSize = 0;
    bool    m_Recycling = false;

    // Full screen stuff
    private bool   m_FullScreen = false;
    /// <summary>
    /// A fraction of the screen, not pixels; 0.1 insets the area by 10% on each side.
    /// </summary>
    private float  m_FullScreenScrollAreaBorder;


    /*========================================================================================================

    Constructor/destructore

    ========================================================================================================*/
    public MenuScrollPanelOLD()
    {
      m_Locked = false;
    }

    /*========================================================================================================

    Accessors

    ========================================================================================================*/
    public MenuLayer     GetLayer()          { return m_MenuLayer; }
    public SVGEntity     GetSVGEntity()      { return m_SVGGroup; }

    /*========================================================================================================

    Set menu data

    ========================================================================================================*/
    public virtual void     SetMenuData(MenuLayer layer,
                                        SVGResource svg,
                                        XmlElement element)
    {
      m_MenuLayer = layer;

      m_SVGGroup = null;

      // Check for name
      string sAttribName;
      // Starts empty so a missing name attribute gives FindGroup an empty string.
      string sAttribValue = string.Empty;
      sAttribName = "name";
      XmlAttribute Attrib = element.GetAttributeNode(sAttribName);
      if(Attrib == null)
      {
        // A missing name only asserts when an SVG is given; with no SVG the panel has no group and
        // Process returns early.
        if(svg != null)  Debug.Assert(false, "MenuScrollPanel::SetMenuData invalid name!");
      }
      else
      {
        sAttribValue = element.GetAttribute(sAttribName);
        SetName(sAttribValue);
      }

      // Find SVG group
      if(svg != null)   m_SVGGroup = svg.FindGroup(sAttribValue);
      if(m_SVGGroup != null)  m_SVGGroup.CreatePivot();


      // Check for velocity mask
      m_VelocityMask.Set(1.0f, 0.0f, 0.0f, 0.0f);
      sAttribName = "vertical";
      Attrib = element.GetAttributeNode(sAttribName);
      if(Attrib != null)
      {
        // Convert.ToInt32 throws on a non-numeric vertical value. Any non-zero value switches the
        // panel to vertical scrolling.
        int iVal = Convert.ToInt32(element.GetAttribute(sAttribName));
        m_Vertical = (iVal != 0);
        if(m_Vertical)  m_VelocityMask.Set(0.0f, 1.0f, 0.0f, 0.0f);
      }

      // Check for clip box
      sAttribName = "clipbox";
      Attrib = element.GetAttributeNode(sAttribName);
      if(Attrib != null)
      {
        sAttribValue = element.GetAttribute(sAttribName);
        if(svg != null) m_ClipBox = svg.Find(sAttribValue);
      }

      // Full screen?
      m_FullScreen = false;
      sAttribName = "fullScreen";
      Attrib = element.GetAttributeNode(sAttribName);
      if(Attrib != null)
      {
        sAttribValue = element.GetAttribute(sAttribName);
        // Only the exact lowercase string "true" turns full screen on.
        if(sAttribValue == "true")  m_FullScreen = true;
      }

      // Turn recycling on by default
      if(m_ClipBox != null)   m_Recycling = true;


      if(m_ClipBox != null && m_FullScreen == false)
      {
        Vector2 v2TL, v2BR;
        m_ClipBox.GetBounds(out v2TL, out v2BR);

        m_ScrollAreaTL = v2TL;
        m_ScrollAreaBR = v2BR;
      }
      else
      {
        // GetLayer() must already be set, because this branch converts screen fractions to SVG
        // space.
        m_ScrollAreaTL = GetLayer().ScreenSpaceToSVGSpace(new Vector2(m_FullScreenScrollAreaBorder, m_FullScreenScrollAreaBorder));
        m_ScrollAreaBR = GetLayer().ScreenSpaceToSVGSpace(Vector2.one - new Vector2(m_FullScreenScrollAreaBorder, m_FullScreenScrollAreaBorder));
      }

      // Work out border
      if(m_SVGGroup != null)
      {
        Vector2       v2TL, v2BR;
        m_SVGGroup.GetBounds(out v2TL, out v2BR);
        if(m_VelocityMask.x != 0.0f)
        {
          // The group's leading edge is stored as a border, so the end limit still lets the first
          // item reach its resting place.
          m_Border = v2TL.x;
        }
        else
        {
          m_Border = v2TL.y;
        }
      }
    }

    // Get start position and spacing
    private void GetStartPositionAndSpacing()
    {
      // Runs once, when the second option arrives; spacing is the gap between options 0 and 1.
      // Example: y positions 10 and 50 give a spacing of 40 and a start of 10.
      if(m_GotStartPositionAndSpacing == false && m_MenuOptions.Count >= 2 && m_MenuOptions[0] != null && m_MenuOptions[1] != null)
      {
        m_StartPosition = m_MenuOptions[0].GetEntity().GetPosition();
        m_Spacing = m_MenuOptions[1].GetEntity().GetPosition() - m_MenuOptions[0].GetEntity().GetPosition();

        m_GotStartPositionAndSpacing = true;
      }
    }

    // Manage menu options
    public void AddMenuOption(MenuOption option)
    {
      m_MenuOptions.Add(option);
      
      // Try and get start position
      GetStartPositionAndSpacing();

      // Adding an option resets the virtual size to the real count, so SetVirtualSize must be
      // called after all options are added.
      m_VirtualSize = m_MenuOptions.Count;
    }

    public void SetVirtualSize(int vSize)
    {
      m_VirtualSize = vSize;
      int iNumItemsToDisplay = m_VirtualSize;
      // Slots beyond the virtual size are hidden; 3 virtual items over 5 slots hide slots 3 and 4.
      if(m_VirtualSize > m_MenuOptions.Count)     iNumItemsToDisplay = m_MenuOptions.Count;

      for(int ii = 0; ii < m_MenuOptions.Count; ii++)
      {
        // -1 shows the entity and 0 hides it.
        m_MenuOptions[ii].GetEntity().SetVisible(ii < iNumItemsToDisplay ? -1 : 0);
      }
    }


    /*========================================================================================================

    Scroll panels can have at most 1 menu option touched (scrolling) at any given time.

    ========================================================================================================*/
    public bool IsTouched()     { return m_Touched; }

    public int  GetNumMenuOptions() { return m_MenuOptions.Count; }
    public MenuOption GetMenuOption(int index)
    {
      MenuOption    pOpt = null;

      // A negative index is not checked and throws. An index past the end returns null.
      if(index < m_MenuOptions.Count)   pOpt = m_MenuOptions[index];

      return pOpt;
    }

    /*========================================================================================================

    Process think Render--

    ========================================================================================================*/
    public override void    Process()
    {
      base.Process();
      // No input or movement happens while the layer lacks focus, so velocity is frozen, not
      // decayed.
      if(GetLayer().HasFocus() == false)  return;
      if(m_SVGGroup == null || m_SVGGroup.IsVisible() == false)  return;

      if(Input.GetKeyDown(KeyCode.R))     Reset();


      // Check for touch
      Vector2 v2TL, v2BR;
      // A touch only grabs the panel if it starts inside the panel bounds on this frame; later
      // moves reuse that grab.
      if(MenuControllers.GetTouchData(0).touchThisFrame &&
         GetBounds(out v2TL, out v2BR) &&
         m_SVGGroup.IsVisible() == true)
      {
        Vector2 v2Pos = GetLayer().GetSVGPos(0, false);
        if(GetLayer().PointInBounds(v2Pos, v2TL, v2BR))
        {
          m_Touched = true;
          m_TouchPos = v2Pos;
          m_LastPos = v2Pos;
        }
      }

      // Touching?
      if(MenuControllers.GetTouchData(0).touchDown && m_Touched == true && m_Locked == false)
      {
        Vector2 v2Pos = GetLayer().GetSVGPos(0, false);

        // Frame displacement divided by the poll rate gives velocity in units per second, so the
        // release keeps the finger's speed.
        Vector4 v4Speed = v2Pos - m_LastPos;
        m_Velocity = v4Speed / g_PollRate;

        // Mask velocity to certian axis
        m_Velocity.x *= m_VelocityMask.x;
        m_Velocity.y *= m_VelocityMask.y;

        // Set touched to false if we have moved more than n pixels.
        if((v2Pos-m_TouchPos).magnitude > 60.0f)
        {
          // Clear filters on children hit detect
          for(int ii = m_MenuOptions.Count, jj = 0; jj < ii; jj++)  m_MenuOptions[jj].LoseFocus(true);
        }

        m_LastPos = v2Pos;
      }

      // Stop touch?
      if(!MenuControllers.GetTouchData(0).touchDown)
      {
        m_Touched = false;
      }

      // Do our scrolling thing
      Vector2 v2SVGGroupSize;
      m_SVGGroup.GetBounds(out v2TL, out v2BR);
      v2SVGGroupSize = v2BR - v2TL;

      Vector4 v4NewScrollPos = m_SVGGroup.GetOffset();
      if(m_Locked == true && m_AnimateToLockedPos == true)
      {
        // Animate to new position
        float fLerpSpeed = g_PollRate * 10.0f;
        float fSnapDistance = 1.0f;

        Vector4 v4OffsetToTarget = m_LockedPos - v4NewScrollPos;
        // A lerp factor above 1 would overshoot; within snap distance (squared length under 1) the
        // panel jumps straight to the target.
        if(fLerpSpeed > 1.0f || v4OffsetToTarget.sqrMagnitude < fSnapDistance)
        {
          // No backward lerping
          fLerpSpeed = 1.0f;
        }
        v4NewScrollPos += v4OffsetToTarget * fLerpSpeed;

        m_Velocity.Set(0.0f, 0.0f, 0.0f, 0.0f);

        // If the animation has finished, then clear the locking so the panel
        // can be scrolled
        if(m_ReleaseLockWhenAnimatedToLockPos == true && v4NewScrollPos == m_LockedPos)
        {
          ClearLock();
        }
      }
      else if(m_Locked == true && m_ParentScrollPanel != null)
      {
        // Tie into position of parent panel
        v4NewScrollPos = m_ParentScrollPanel.GetScrollOffset();

        m_Velocity.Set(0.0f, 0.0f, 0.0f, 0.0f);
      }
      else
      {
        // Adjust positions based on velocity
        v4NewScrollPos = v4NewScrollPos + (m_Velocity * g_PollRate);
      }

      // This scroll panel could have been locked whilst scrolling was occuring
      if(m_Locked == false)
      {
        // Apply rubber band to scroll panel if the velocity mask has a positive x for a horiztonal
        // scrolling panel or a positive y for a vertical scrolling panel.
        if(m_VelocityMask.x != 0.0f)
        {
          // Check for screen bounds
          if(v4NewScrollPos.x > 0.0f && m_Velocity.x >= 0.0f)
          {
            // We are off the screen beyond the top...........(LEFT)
            if(m_Touched == true)     v4NewScrollPos -= m_Velocity * g_PollRate * 0.5f;
            else                      v4NewScrollPos.x *= 0.8f;
            m_Velocity.Set(0.0f, 0.0f, 0.0f, 0.0f);
          }
          else
          {
            // The most negative offset still fills the view: group width minus view width plus the
            // border. Example: a 1000 wide group, a 300 wide view and a border of 20 give
            // -1000+300-20 = -720.
            float     fBottomMax = -(v2SVGGroupSize.x) + (m_ScrollAreaBR.x - m_ScrollAreaTL.x) - m_Border;
            if(v4NewScrollPos.x < fBottomMax && m_Velocity.x <= 0.0f)
            {
              // We are off the screen beyond the bottom...........(RIGHT)
              if(m_Touched == true)   v4NewScrollPos -= m_Velocity * g_PollRate * 0.5f;
              else
              {
                float     fDifA = v4NewScrollPos.x - fBottomMax;
                fDifA *= 0.8f;
                v4NewScrollPos.x = fBottomMax + fDifA;
              }
              m_Velocity.Set(0.0f, 0.0f, 0.0f, 0.0f);
            }
          }
        }

        // Apply rubber band to scroll panel if the the Velocity Mask has a positive y for a
        // vertically scrolling panel.
        if(m_VelocityMask.y != 0.0f)
        {
          if(v4NewScrollPos.y > 0.0f && m_Velocity.y >= 0.0f)
          {
            // We are off the screen beyond the top.............(UP)
            if(m_Touched == true)   v4NewScrollPos -= m_Velocity * g_PollRate * 0.5f;
            else                    v4NewScrollPos.y *= 0.8f;
            m_Velocity.Set(0.0f, 0.0f, 0.0f, 0.0f);
          }
          else
          {
            // This limit uses the virtual count times spacing rather than the group bounds,
            // because recycled slots cover only part of the list. Example: 20 items, spacing 40,
            // view 300 gives -800+300+20 = -480.
            float fBottomMax = -m_VirtualSize * m_Spacing.y + (m_ScrollAreaBR.y - m_ScrollAreaTL.y) + m_Spacing.y / 2;
            if(v4NewScrollPos.y < fBottomMax && m_Velocity.y <= 0.0f)
            {
              // We are off the screen beyond the bottom...........(Down)
              if(m_Touched == true)       v4NewScrollPos -= m_Velocity * g_PollRate * 0.5f;
              else
              {
                float     fDifA = v4NewScrollPos.y - fBottomMax;
                fDifA *= 0.8f;
                v4NewScrollPos.y = fBottomMax + fDifA;
              }
              m_Velocity.Set(0.0f, 0.0f, 0.0f, 0.0f);
            }
          }
        }
      }

      m_SVGGroup.SetOffset(v4NewScrollPos);

      // Recycling (if on and if the scroll panel is clipped)
      if(m_Recycling == true && m_ClipBox != null)
      {
        // Get bounds
        Vector2       v2TL_temp, v2BR_temp;
        m_ClipBox.GetBounds(out v2TL_temp, out v2BR_temp);

        // Clamp
        if(v2BR_temp.y > m_ScreenBottomClamp)   v2BR_temp.y = m_ScreenBottomClamp;

        bool      bVertical = (m_VelocityMask.y != 0.0f);
        Vector2   v2Options, v2OptionsBR;
        // Only the slot at the ring head is tested; it is the first visible item.
        m_MenuOptions[m_OptionIndex].GetEntity().GetBounds(out v2Options, out v2OptionsBR);

        // Determine if anything needs to change
        if((bVertical == true  && v2OptionsBR.y < v2TL_temp.y) || !bVertical && v2OptionsBR.x < v2TL_temp.x)
        {
          // Check if we have enough items
          if(m_StartIndex < m_VirtualSize - m_MenuOptions.Count)
          {
            // Update position
            Vector3 v3NewOptionPosition = m_StartPosition + m_Spacing * (m_StartIndex + m_MenuOptions.Count);

            // Updated indices
            m_StartIndex ++;

            // Move item to new place
            m_MenuOptions[m_OptionIndex].GetEntity().SetPosition(v3NewOptionPosition);
            // After the increment, the tail holds virtual item m_StartIndex + Count - 1.
            m_MenuOptions[m_OptionIndex].Refresh(m_StartIndex + m_MenuOptions.Count - 1);

            // Update local ptr
            if((++m_OptionIndex) >= m_MenuOptions.Count)    m_OptionIndex = 0;
          }
        }
        else if((bVertical == true  && v2Options.y > v2TL_temp.y) || !bVertical && v2Options.x > v2TL_temp.x)
        {
          // Check for the end of the start outline
          if(m_StartIndex > 0)
          {
            m_StartIndex --;

            // Update position
            Vector3 v3NewOptionPosition = m_StartPosition + m_Spacing * m_StartIndex;

            // Update index
            if((--m_OptionIndex) < 0)     m_OptionIndex = m_MenuOptions.Count - 1;

            // Move
            m_MenuOptions[m_OptionIndex].GetEntity().SetPosition(v3NewOptionPosition);
            m_MenuOptions[m_OptionIndex].Refresh(m_StartIndex);
          }
        }
      }

      // Velocity decays by 10% per frame after release, so a fling coasts to a stop.
      m_Velocity *= 0.9f;
    }


    /*========================================================================================================

    Locking/unlocking

    ========================================================================================================*/
    public Vector4 GetScrollOffset()                    { return m_SVGGroup.GetOffset(); }
    public void    SetScrollOffset(Vector4 offset)      { m_SVGGroup.SetOffset(offset); }

    public void    SetParentScrollPanel(MenuScrollPanel panel)
    {
      m_ParentScrollPanel = panel;
      // A parent panel locks this one to the parent's offset; passing null unlocks it.
      m_Locked = (m_ParentScrollPanel != null);
    }

    /// <summary>
    /// Clamps pos to the scroll range, then holds it. With animateTransition the panel eases there
    /// in Process; otherwise it jumps now.
    /// </summary>
    public void    LockScrollOffset(Vector4 pos, bool animateTransition = false, bool releaseLockWhenAnimated = false)
    {
      m_AnimateToLockedPos = animateTransition;
      m_ReleaseLockWhenAnimatedToLockPos = releaseLockWhenAnimated;

      // A clip box keeps the area that SetMenuData or Reset took from it.
      if(m_ClipBox == null || m_FullScreen == true)
      {
        m_ScrollAreaTL = GetLayer().ScreenSpaceToSVGSpace(new Vector2(m_FullScreenScrollAreaBorder, m_FullScreenScrollAreaBorder));
        m_ScrollAreaBR = GetLayer().ScreenSpaceToSVGSpace(Vector2.one - new Vector2(m_FullScreenScrollAreaBorder, m_FullScreenScrollAreaBorder));
      }

      // In case start position wasn't retrieved by this point
      GetStartPositionAndSpacing();

      Vector2 v2TL, v2BR;
      m_SVGGroup.GetBounds(out v2TL, out v2BR);

      // Bounds checking and decide direction of scrolling

      if(m_Vertical)
      {
        int iRemainingSize = 0;
        // Get excess size if we are recycling
        if(m_Recycling)
        {
          // Work out how many elements are off the screen (by count)
          iRemainingSize = m_VirtualSize - ( (int)((m_ScrollAreaBR.y - m_ScrollAreaTL.y) / m_Spacing.y) + 2);
        }

          float     fBottomMax = -(v2BR.y - v2TL.y) + (m_ScrollAreaBR.y - m_ScrollAreaTL.y) - m_Border - iRemainingSize * m_Spacing.y;
          // Offsets run from 0 at the start down to negative values, so positive values are
          // clamped to 0.
          if(pos.y > 0.0f) pos.y = 0.0f;
          if(pos.y < fBottomMax) pos.y = fBottomMax;
      }
      else
      {
        int iRemainingSize = 0;
        // Get excess size if we are recycling
        if(m_Recycling)
        {
          // Work out how many elements are off the screen (by count)
          iRemainingSize = m_VirtualSize - ( (int)((m_ScrollAreaBR.x - m_ScrollAreaTL.x) / m_Spacing.x) + 2);
        }

          float     fBottomMax = -(v2BR.x - v2TL.x) + (m_ScrollAreaBR.x - m_ScrollAreaTL.x) - m_Border - iRemainingSize * m_Spacing.x;
          if(pos.x > 0.0f) pos.x = 0.0f;
          if(pos.x < fBottomMax) pos.x = fBottomMax;
      }


      // Set locked pos
      m_LockedPos = pos;
      if(animateTransition == false)  m_SVGGroup.SetOffset(m_LockedPos);
      m_Velocity.Set(0.0f, 0.0f, 0.0f, 0.0f);
      m_Locked = true;
    }

    public void    ClearLock()
    {
      m_Locked = false;
    }

    public bool    IsLocked()
    {
      return m_Locked;
    }


    /*========================================================================================================

    CONTINUOUS UPDATE via MenuLayer

    ========================================================================================================*/
    public override bool    Animate()
    {
      // Always true keeps the panel in the layer's continuous update.
      return true;
    }

    public override void    Render( float Delta ) {}


    /*========================================================================================================

    ENTER Page - Called by all child objects

    ========================================================================================================*/
    public virtual void     EnterPage()
    {
      // Reset pos
      Reset();
    }


    /// <summary>
    /// Restores the first-item state: scroll area, slots laid out in order from the start position,
    /// zero velocity and zero offset.
    /// </summary>
    public void Reset()
    {
      m_Touched = false;

      if(m_ClipBox != null && m_FullScreen == false)
      {
        Vector2     v2TL, v2BR;
        m_ClipBox.GetBounds(out v2TL, out v2BR);

        m_ScrollAreaTL = v2TL;
        m_ScrollAreaBR = v2BR;
      }
      else
      {
        m_ScrollAreaTL = GetLayer().ScreenSpaceToSVGSpace(new Vector2(m_FullScreenScrollAreaBorder, m_FullScreenScrollAreaBorder));
        m_ScrollAreaBR = GetLayer().ScreenSpaceToSVGSpace(Vector2.one - new Vector2(m_FullScreenScrollAreaBorder, m_FullScreenScrollAreaBorder));
      }

      // Clamp scroll panel region
      if(m_ScrollAreaBR.y > m_ScreenBottomClamp)   m_ScrollAreaBR.y = m_ScreenBottomClamp;

      // Place all menu options accordingly (0, 1, 2, etc...)
      if(m_Recycling == true)
      {
        for(int ii = 0; ii < m_MenuOptions.Count; ii++)
        {
          Vector3     v3OptionPosition = m_StartPosition + (m_Spacing * ii);
          m_MenuOptions[ii].GetEntity().SetPosition(v3OptionPosition);
        }
      }
      m_StartIndex = 0;
      m_OptionIndex = 0;
      m_Velocity = Vector3.zero;


      m_SVGGroup.SetOffset(Vector3.zero);
    }

    // Refresh items
    public virtual void RefreshItems()
    {
      // The modulo maps the first virtual item to the slot that holds it. An empty option list
      // throws here.
      int iIndex = m_StartIndex % m_MenuOptions.Count;
      for(int ii = 0; ii < m_MenuOptions.Count; ii++)
      {
        m_MenuOptions[iIndex].Refresh(m_StartIndex + ii);
        if((++iIndex) >= m_MenuOptions.Count)   iIndex = 0;
      }
    }

    // Returns the virtual index at the give item index (the option in the list not virtual)
    public int    GetVirtualIndex(int itemIndex)
    {
      // Works out the virtual item shown by a slot. Example: 5 slots, start 7, slot 1: local index
      // 2, 1-2+5 = 4, giving virtual item 11.
      int     iLocalIndex = m_StartIndex % m_MenuOptions.Count;
      itemIndex -= iLocalIndex;

      if(itemIndex < 0) itemIndex += m_MenuOptions.Count;

      return (m_StartIndex + itemIndex);
    }

    public Vector4 GetItemPositionAtIndex(int itemIndex)
    {
      Vector4     v4Pos = new Vector4();
      if(m_Vertical)
      {
        // This uses the item index from the start position, with no scroll offset.
        v4Pos.Set(0.0f, m_StartPosition.y + m_Spacing.y * itemIndex, 0.0f, 0.0f);
      }
      else
      {
        v4Pos.Set(m_StartPosition.x + m_Spacing.x * itemIndex, 0.0f, 0.0f, 0.0f);
      }
      return v4Pos;
    }

    // Set the border of the full screen scroll area - in perentage of the screen
    public void SetFullScreenScrollAreaBorder(float percent)
    {
      m_FullScreenScrollAreaBorder = percent;

      m_ScrollAreaTL = GetLayer().ScreenSpaceToSVGSpace(new Vector2(m_FullScreenScrollAreaBorder, m_FullScreenScrollAreaBorder));
      m_ScrollAreaBR = GetLayer().ScreenSpaceToSVGSpace(Vector2.one - new Vector2(m_FullScreenScrollAreaBorder, m_FullScreenScrollAreaBorder));
    }
    
    // Set screen bottom
    public void   SetScreenBottom(float y)  { m_ScreenBottomClamp = y; }

  } // End of MenuScrollPanelOLD
} // End of Jet.Menus
