using UnityEngine;

namespace Jet.SVG
{
	/// <summary>
	/// Position, rotation and scale of a node, under its parent's frame. A frame's child offset
	/// moves every frame below it, not the frame itself.
	/// </summary>
	public class TransformFrame
	{
		private TransformFrame	m_Parent;
		private Vector4			m_Pos = new Vector4();
		private Quaternion		m_Rot = Quaternion.identity;
		private Vector4			m_Scale = new Vector4(1, 1, 1, 1);
		private Vector4			m_ChildOffset = new Vector4();

		public TransformFrame( TransformFrame parent )
		{
			m_Parent = parent;
		}

		public void SetParent( TransformFrame parent )		{ m_Parent = parent;	}
		public Vector4 GetPos()								{ return m_Pos;			}
		public void SetPos( Vector4 pos )					{ m_Pos = pos;			}
		public Quaternion GetRot()							{ return m_Rot;			}
		public void SetRot( Quaternion rot )				{ m_Rot = rot;			}
		public Vector4 GetScale()							{ return m_Scale;		}
		public void SetScale( Vector4 scale )				{ m_Scale = scale;		}
		public Vector4 GetChildOffset()						{ return m_ChildOffset;	}
		public void SetChildOffset( Vector4 offset )		{ m_ChildOffset = offset;	}

		/// <summary>
		/// Scale, then rotation, then translation; the translation is in the last column.
		/// </summary>
		public Matrix4x4 GetLocalMatrix()
		{
			return Matrix4x4.TRS( m_Pos, m_Rot, m_Scale );
		}

		public Matrix4x4 GetWorldMatrix()
		{
			if (m_Parent == null)
				return GetLocalMatrix();
			Matrix4x4 offset = Matrix4x4.TRS( m_Parent.m_ChildOffset, Quaternion.identity, new Vector3(1, 1, 1) );
			return m_Parent.GetWorldMatrix() * offset * GetLocalMatrix();
		}
	}
}
