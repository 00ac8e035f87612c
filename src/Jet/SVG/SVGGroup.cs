using System.Collections.Generic;
using UnityEngine;

namespace Jet.SVG
{
	/// <summary>
	/// A group of entities. Its offset scrolls its children; its pivot, once created, holds them
	/// so that an animation can move them together.
	/// </summary>
	public class SVGGroup : SVGEntity
	{
		private SVGEntity m_Pivot;

		public SVGGroup()
		{
			SetSVGEntityType(SVGEntityType.SVGEntityType_Group);
		}

		public Vector4 GetOffset()
		{
			return m_Frame.GetChildOffset();
		}

		public void SetOffset( Vector4 offset )
		{
			SVGMetrics.NodesTouched++;
			m_Frame.SetChildOffset(offset);
		}

		/// <summary>
		/// Puts a new entity between the group and its children, once.
		/// </summary>
		public SVGEntity CreatePivot()
		{
			if (m_Pivot == null)
			{
				m_Pivot = new SVGEntity();
				SVGEntity child = FirstChild();
				while (child != null)
				{
					SVGEntity next = child.NextSibling();
					RemoveChild(child);
					m_Pivot.AddChild(child);
					child = next;
				}
				AddChild(m_Pivot);
			}
			return m_Pivot;
		}

		public new SVGEntity GetPivot()
		{
			return m_Pivot;
		}

		/// <summary>
		/// The pivot: an animation's anchor keys place it within the group.
		/// </summary>
		public SVGEntity GetAnchor()
		{
			return m_Pivot;
		}
	}

	/// <summary>
	/// A loaded document's top group, with every node below it in document order.
	/// </summary>
	public class SVGHierarchy : SVGGroup
	{
		private List<SVGEntity> m_Nodes = new List<SVGEntity>();

		public void AddHierarchyNode( SVGEntity node )		{ m_Nodes.Add(node);		}
		public int GetNumHierarchyNodes()					{ return m_Nodes.Count;		}
		public SVGEntity GetHierarchyNode( int index )		{ return m_Nodes[index];	}
	}
}
