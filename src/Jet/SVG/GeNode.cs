/*
 * Builds a scene tree in which each node keeps its parent, first and last child and both siblings,
 * so children form a doubly linked list in insertion order. Adding, inserting and removing update
 * those links, rebind the node's TransformFrame to the parent's frame, and call TouchHierarchy,
 * which climbs parent by parent to the root. Name lookups, cursor iteration and recursive
 * traversal walk the same links, and the position, rotation and scale wrappers forward to the
 * node's own frame. A static counter gives each new node the next UID.
 */
using System;
using UnityEngine;

namespace Jet.SVG
{
	public class GeNode
	{
		#region Core fields & constructor

		static int  s_CurrentUID = 0;

		GeNode		m_Parent;
		GeNode		m_FirstChild;
		GeNode		m_LastChild;
		GeNode		m_Prev;
		GeNode		m_Next;
		int			m_Id;

		public int	m_UID;
		string		m_Name;

		protected TransformFrame	m_Frame = new TransformFrame( null );

		public GeNode()
		{
			// The shared counter starts at 0 and advances once per constructed node.
			this.m_UID = s_CurrentUID++;
		}

		#endregion


		#region Helpers

		/// <summary>
		/// Converts the rotation part of the matrix; with a positive trace it solves for w first,
		/// otherwise it solves for the component whose diagonal entry is largest. Identity gives
		/// trace 3, s=4, w=1 and x=y=z=0; if s is not positive the identity quaternion is returned.
		/// </summary>
		static public Quaternion QuaternionFromMatrix( Matrix4x4 m )
		{
			Quaternion res = new Quaternion();
			float x = 0.0f, y = 0.0f, z = 0.0f;
			float w = 1.0f;
			float trace = m.m00 + m.m11 + m.m22;	// preferee sur m[i][i]
			if(trace > 0.0f)
			{
				float s = Mathf.Sqrt(trace + 1.0f) * 2.0f;
				if(s > 0.0f)
				{
					w = 0.25f * s;
					x = (m.m21 - m.m12) / s;
					y = (m.m02 - m.m20) / s;
					z = (m.m10 - m.m01) / s;
				}
			}
			else if(m.m00 > m.m11 && m.m00 > m.m22)
			{
				float s = Mathf.Sqrt(1.0f + m.m00 - m.m11 - m.m22) * 2.0f;
				if(s > 0.0f)
				{
					w = (m.m21 - m.m12) / s;
					x = 0.25f * s;
					y = (m.m01 + m.m10) / s;
					z = (m.m02 + m.m20) / s;
				}
			}
			else if(m.m11 > m.m22)
			{
				float s = Mathf.Sqrt(1.0f + m.m11 - m.m00 - m.m22) * 2.0f;
				if(s > 0.0f)
				{
					w = (m.m02 - m.m20) / s;
					x = (m.m01 + m.m10) / s;
					y = 0.25f * s;
					z = (m.m12 + m.m21) / s;
				}
			}
			else
			{
				float s = Mathf.Sqrt(1.0f + m.m22 - m.m00 - m.m11) * 2.0f;
				if(s > 0.0f)
				{
					w = (m.m10 - m.m01) / s;
					x = (m.m02 + m.m20) / s;
					y = (m.m12 + m.m21) / s;
					z = 0.25f * s;
				}
			}
			res.Set( x, y, z, w);
			return res;
		}

		#endregion


		#region Scene-Graph

		private void DumpNodeHierarchy( GeNode node, int level=0 ) {
			
			while (node != null)
			{
				if (node.FirstChild() != null) {
					DumpNodeHierarchy( node.FirstChild(), level+1 );
				} 
				node = node.NextSibling();	// neighbour
			}
		}

		public GeNode AddChild (GeNode node) {
			Debug.Assert(null != node, string.Empty);
			// The node must be unparented or already a child here; it is appended after the
			// current last child, becoming the first child when the list is empty.
			Debug.Assert(node.m_Parent == null || node.m_Parent == this, string.Empty);
			node.SetParent(this);
			node.m_Prev = m_LastChild;
			node.m_Next = null;
			if (m_LastChild != null)
				m_LastChild.m_Next = node;
			else
				m_FirstChild = node;
			m_LastChild = node;
			TouchHierarchy();
			return node;
		}

		public GeNode AddChildAfter (GeNode node, GeNode prevSibling) {
			Debug.Assert(null != node, string.Empty);
			Debug.Assert(node.m_Parent == null || node.m_Parent == this, string.Empty);
			node.SetParent(this);
			// prevSibling is dereferenced, so it must be non-null; when it was the last child the
			// inserted node becomes the new last child.
			node.m_Prev = prevSibling;
			node.m_Next = prevSibling.m_Next;
			if (prevSibling.m_Next != null)
				prevSibling.m_Next.m_Prev = node;
			else
				m_LastChild = node;
			prevSibling.m_Next = node;
			TouchHierarchy();
			return node;
		}

		public bool RemoveChild (GeNode removeThis)
		{
			// A node belonging to another parent is refused with false; otherwise its neighbours
			// are relinked and the first or last child is updated when it sat at an end.
			if(removeThis.m_Parent != this)
			{
				Debug.Assert(false, "GeNode: Wrong parent");
				return false;
			}
			if(removeThis.m_Next != null)
				removeThis.m_Next.m_Prev = removeThis.m_Prev;
			else
				m_LastChild = removeThis.m_Prev;
			if(removeThis.m_Prev != null)
				removeThis.m_Prev.m_Next = removeThis.m_Next;
			else
				m_FirstChild = removeThis.m_Next;
			removeThis.SetParent(null);
			TouchHierarchy();
			return true;
		}

		public GeNode Parent()
		{
			return m_Parent;
		}

		public GeNode FirstChild()
		{
			return m_FirstChild;
		}

		public GeNode FirstChild( string value )
		{
			for(GeNode n = m_FirstChild; n != null; n = n.m_Next)
			{
				if(n.GetName() == value)
					return n;
			}
			return null;
		}

		public GeNode LastChild()
		{
			return m_LastChild;
		}

		public GeNode LastChild( string value )
		{
			for(GeNode n = m_LastChild; n != null; n = n.m_Prev)
			{
				if(n.GetName() == value)
					return n;
			}
			return null;
		}

		public GeNode PreviousSibling()
		{
			return m_Prev;
		}

		public GeNode PreviousSibling( string value )
		{
			for(GeNode n = m_Prev; n != null; n = n.m_Prev)
			{
				if(n.GetName() == value)
					return n;
			}
			return null;
		}

		public GeNode NextSibling()
		{
			return m_Next;
		}

		public GeNode NextSibling( string value )
		{
			for(GeNode n = m_Next; n != null; n = n.m_Next)
			{
				if(n.GetName() == value)
					return n;
			}
			return null;
		}

		/// <summary>
		/// Cursor iteration: pass null to get the first child, then each returned child to get the
		/// next, until null ends the walk.
		/// </summary>
		public GeNode IterateChildren (GeNode previous)
		{
			if(previous == null)
				return FirstChild();
			Debug.Assert(previous.m_Parent == this, string.Empty);
			return previous.NextSibling();
		}

		public GeNode IterateChildren (string val, GeNode previous)
		{
			if(previous == null)
				return FirstChild(val);
			Debug.Assert(previous.m_Parent == this, string.Empty);
			return previous.NextSibling(val);
		}

		public void SetName (string str)
		{
			// A null name leaves the current name unchanged.
			if(str != null)
				m_Name = (string) str.Clone();
		}

		public string GetName()
		{
			return m_Name;
		}

		/// <summary>
		/// Visits a node's children before its next sibling, recursing for siblings too, so stack
		/// depth grows with sibling count as well as tree depth.
		/// </summary>
		protected virtual void Traverse (GeNode node) {
			if (node != null) {
				GeNode	child = node.FirstChild();
				
				if (child != null)
					Traverse(child);
				Traverse(node.NextSibling());
			}
		}

		public virtual void Render()
		{
		}

		public virtual void Destroy()
		{
			// Detaches from the parent and orphans the direct children, whose own subtrees stay
			// intact.
			if(m_Parent != null)
				m_Parent.RemoveChild(this);
			for(GeNode n = m_FirstChild; n != null; n = n.m_Next)
				n.SetParent(null);
			m_FirstChild = null;
			m_LastChild = null;
		}

		public void DestroyHierarchy()
		{
			GeNode	child = m_FirstChild;
			GeNode	nextSibling = null;
			
			while (child != null) {
				// The next sibling is read before Destroy unlinks the child; descendants are
				// destroyed before their parents, and this node itself stays.
				nextSibling = child.NextSibling();
				child.DestroyHierarchy();
				child.Destroy();
				child = nextSibling;
			}
			
		}

		protected virtual void TouchHierarchy()
		{
			// The base version only forwards to the parent, so each call climbs to the root;
			// overrides can react on the way.
			if(m_Parent != null)
				m_Parent.TouchHierarchy();
		}

		private void SetParent( GeNode parent )
		{
			// Touching before and after the switch notifies the old ancestors and then the new
			// ones.
			TouchHierarchy();
			m_Parent = parent;
			if(parent != null)
			{
				m_Frame.SetParent( parent.m_Frame );
				TouchHierarchy();
			}
			else
				m_Frame.SetParent( null );
		}

		#endregion


		#region Fast wrappers

		public Vector4		GetPos()										{ return m_Frame.GetPos();	}
		public void			SetPos( Vector4 pos )							{ m_Frame.SetPos( pos );		}
		public Quaternion	GetRot()										{ return m_Frame.GetRot();	}
		public void			SetRot( Quaternion rot )						{ m_Frame.SetRot( rot );		}
		public void 		SetScale( Vector4 s )							{ m_Frame.SetScale( s );		}
		/// <summary>
		/// Uniform scale keeps w at 1.
		/// </summary>
		public void			SetScale( float s )								{ m_Frame.SetScale( new Vector4(s, s, s, 1) );		}
		public virtual Vector4		GetScale()								{ return m_Frame.GetScale();	}

		public void			SetAnimationId( int id )						{ m_Id = id;		}
		public int			GetAnimationId()								{ return m_Id;		}
		
		#endregion


		#region Transform access
		public Matrix4x4	GetLTM() { return m_Frame.GetLocalMatrix();	}
		public TransformFrame	GetPivot()									{ return m_Frame;		}

		#endregion
	}
}
