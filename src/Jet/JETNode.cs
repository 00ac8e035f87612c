using System.Collections.Generic;
using UnityEngine;

namespace Jet
{
  /// <summary>
  /// A named node of the menu tree. Instance and Initialize are handed on to every child;
  /// Process, Animate and Render to the active children, in the order they were attached.
  /// </summary>
  public class JETNode
  {
    /// <summary>
    /// Seconds per Process call.
    /// </summary>
    public static float   g_PollRate = 1.0f / 30.0f;

    private string          m_Name = string.Empty;
    private JETNode         m_Parent = null;
    private bool            m_Active = true;
    protected List<JETNode> m_Children = new List<JETNode>();

    public JETNode()
    {
    }

    public string   GetName()               { return m_Name; }
    public void     SetName(string name)    { m_Name = name; }
    public JETNode  GetParent()             { return m_Parent; }
    public bool     IsActive()              { return m_Active; }
    public void     SetActive(bool active)  { m_Active = active; }

    public void AttachNode(JETNode node)
    {
      node.m_Parent = this;
      m_Children.Add(node);
    }

    /// <summary>
    /// True once this node and all its children are ready; false asks for another try later.
    /// </summary>
    public virtual bool Instance()
    {
      bool ready = true;
      for(int i = 0; i < m_Children.Count; i++)   ready &= m_Children[i].Instance();
      return ready;
    }

    public virtual bool Initialize()
    {
      bool ok = true;
      for(int i = 0; i < m_Children.Count; i++)   ok &= m_Children[i].Initialize();
      return ok;
    }

    public virtual void Process()
    {
      for(int i = 0; i < m_Children.Count; i++)   if(m_Children[i].m_Active)  m_Children[i].Process();
    }

    /// <summary>
    /// True while this node or a child still animates.
    /// </summary>
    public virtual bool Animate()
    {
      bool animating = false;
      for(int i = 0; i < m_Children.Count; i++)   if(m_Children[i].m_Active)  animating |= m_Children[i].Animate();
      return animating;
    }

    public virtual void Render(float delta)
    {
      for(int i = 0; i < m_Children.Count; i++)   if(m_Children[i].m_Active)  m_Children[i].Render(delta);
    }

    /// <summary>
    /// The bounds of the children that have any, in their document's units; false when none has.
    /// </summary>
    public virtual bool GetBounds(out Vector2 tl, out Vector2 br)
    {
      bool any = false;
      tl = br = Vector2.zero;
      for(int i = 0; i < m_Children.Count; i++)
      {
        Vector2 childTL, childBR;
        if(m_Children[i].GetBounds(out childTL, out childBR))
        {
          tl = any ? new Vector2(Mathf.Min(tl.x, childTL.x), Mathf.Min(tl.y, childTL.y)) : childTL;
          br = any ? new Vector2(Mathf.Max(br.x, childBR.x), Mathf.Max(br.y, childBR.y)) : childBR;
          any = true;
        }
      }
      return any;
    }
  }
}
