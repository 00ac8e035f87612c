using UnityEngine;

namespace Jet.SVG
{
	/// <summary>
	/// A node of an SVG document: a rectangle (bl, m_Size) in its own frame, a colour, and a
	/// visibility that hides it and everything below it from Render.
	/// </summary>
	public class SVGEntity : GeNode
	{
		public enum SVGEntityType
		{
			SVGEntityType_Entity,
			SVGEntityType_Group,
			SVGEntityType_Text,
			SVGEntityType_HitBox,
			SVGEntityType_Wave
		}

		public class SVGEntityFlags
		{
			public int m_MetricsDirty = 1;
		}

		/// <summary>
		/// The rectangle: bl is its corner with the lowest x and y, m_Size its width and height.
		/// </summary>
		public Vector2			bl;
		public Vector2			m_Size;
		public SVGEntityFlags	m_Flags = new SVGEntityFlags();

		private SVGEntityType	m_Type = SVGEntityType.SVGEntityType_Entity;
		private Color			m_Colour = Color.white;
		private bool			m_Visible = true;

		public SVGEntity()
		{
			SetName(string.Empty);
		}

		public void SetSVGEntityType( SVGEntityType type )	{ m_Type = type;	}
		public SVGEntityType GetSVGEntityType()				{ return m_Type;	}

		public new SVGEntity Parent()		{ return base.Parent() as SVGEntity;		}
		public new SVGEntity FirstChild()	{ return base.FirstChild() as SVGEntity;	}
		public new SVGEntity NextSibling()	{ return base.NextSibling() as SVGEntity;	}

		/// <summary>
		/// The nearest group above this entity, null at the top.
		/// </summary>
		public SVGEntity GetParentGroup()
		{
			for (SVGEntity p = Parent(); p != null; p = p.Parent())
			{
				if (p is SVGGroup)
					return p;
			}
			return null;
		}

		/// <summary>
		/// The document this entity belongs to, null when it is in none.
		/// </summary>
		public SVGHierarchy GetRoot()
		{
			SVGEntity e = this;
			while (e.Parent() != null)
				e = e.Parent();
			return e as SVGHierarchy;
		}

		public Vector4 GetPosition()
		{
			return GetPos();
		}

		public void SetPosition( Vector4 pos )
		{
			SVGMetrics.NodesTouched++;
			SetPos(pos);
		}

		public Quaternion GetRotation()
		{
			return GetRot();
		}

		/// <summary>
		/// radians, about the z axis.
		/// </summary>
		public void SetRotation( float radians )
		{
			SVGMetrics.NodesTouched++;
			SetRot(Quaternion.Euler(0.0f, 0.0f, radians * Mathf.Rad2Deg));
		}

		public Color GetColour()				{ return m_Colour;	}
		public void SetColour( Color colour )	{ m_Colour = colour;	}

		/// <summary>
		/// Its colour tinted by every parent's colour.
		/// </summary>
		public Color GetRenderColour()
		{
			Color c = m_Colour;
			for (SVGEntity p = Parent(); p != null; p = p.Parent())
				c = c * p.m_Colour;
			return c;
		}

		public Matrix4x4 GetWorldMatrix()
		{
			SVGMetrics.WorldMatrixCalculated++;
			return m_Frame.GetWorldMatrix();
		}

		public Vector4 GetWorldPosition()
		{
			return GetWorldMatrix().GetColumn(3);
		}

		/// <summary>
		/// Top-left and bottom-right, in document units after every transform and offset, of its
		/// rectangle and everything below it; its world position when it has neither.
		/// </summary>
		public void GetBounds( out Vector2 tl, out Vector2 br )
		{
			bool any = false;
			tl = br = Vector2.zero;
			GrowBounds(ref any, ref tl, ref br);
			if (!any)
				tl = br = GetWorldPosition();
		}

		private void GrowBounds( ref bool any, ref Vector2 tl, ref Vector2 br )
		{
			SVGMetrics.BoundsUpdated++;
			if (m_Size.x != 0.0f || m_Size.y != 0.0f)
			{
				Matrix4x4 world = GetWorldMatrix();
				for (int i = 0; i < 4; i++)
				{
					Vector2 p = world.MultiplyPoint3x4(new Vector3(bl.x + m_Size.x * (i & 1), bl.y + m_Size.y * (i >> 1), 0.0f));
					if (!any)
					{
						tl = br = p;
						any = true;
					}
					tl = new Vector2(Mathf.Min(tl.x, p.x), Mathf.Min(tl.y, p.y));
					br = new Vector2(Mathf.Max(br.x, p.x), Mathf.Max(br.y, p.y));
				}
			}
			for (SVGEntity child = FirstChild(); child != null; child = child.NextSibling())
				child.GrowBounds(ref any, ref tl, ref br);
		}

		public bool IsVisible()
		{
			return m_Visible;
		}

		/// <summary>
		/// 0 hides, -1 shows.
		/// </summary>
		public void SetVisible( int visible )
		{
			m_Visible = (visible != 0);
		}

		/// <summary>
		/// Renders the visible children; a hidden child is skipped with everything below it.
		/// </summary>
		public override void Render()
		{
			SVGMetrics.NodesRendered++;
			for (SVGEntity child = FirstChild(); child != null; child = child.NextSibling())
			{
				SVGMetrics.NodesTraversed++;
				if (child.IsVisible())
					child.Render();
			}
		}

		public virtual void RefreshAssets()
		{
			for (SVGEntity child = FirstChild(); child != null; child = child.NextSibling())
				child.RefreshAssets();
		}

		public virtual void LiveEditorCallback()
		{
		}

		/// <summary>
		/// Drawn by OnGUIRenderer in the GUI pass, for entities registered there.
		/// </summary>
		public virtual void OnGUIRender()
		{
		}
	}
}
