/*
 * Draws an entity's rectangular hit area as a translucent red quad through the menu sprite
 * renderer, on top of normal rendering, when hit-box display is on for all hit boxes or forced for
 * this one.
 */
using UnityEngine;

namespace Jet.SVG
{
	public class SVGHitBox : SVGEntity
	{
		protected static bool m_ShowHitBoxes = false;
		protected bool m_ForceRender;
		
		public SVGHitBox() : base()
		{
			SetSVGEntityType(SVGEntityType.SVGEntityType_HitBox);
		}
		
		public static bool GetShowHitBoxes()
		{
			return m_ShowHitBoxes;
		}
		
		public void ForceRender(bool render)
		{
			m_ForceRender = render;
		}
		
		~SVGHitBox()
		{
		}
		
		public override void Render()
		{
			base.Render();
			
			// The debug quad is drawn only when the shared static flag or this instance's
			// ForceRender flag is set.
			if (!(m_ShowHitBoxes || m_ForceRender))
				return;
			
			SDSSpriteRenderer.Sprite sprite = new SDSSpriteRenderer.Sprite();
			
			Matrix4x4 world = GetWorldMatrix();
			
			float minx = bl.x;
			float miny = bl.y;
			float maxx = minx + m_Size.x;
			float maxy = miny + m_Size.y;
			
			// Corners run bottom-left, bottom-right, top-left, top-right, so bl (10,20) with size
			// (30,5) gives (10,20), (40,20), (10,25), (40,25) before the world transform.
			Vector3[] verts = new Vector3[4];
			verts[0].Set(minx, miny, 0.0f);
			verts[1].Set(maxx, miny, 0.0f);
			verts[2].Set(minx, maxy, 0.0f);
			verts[3].Set(maxx, maxy, 0.0f);
			for (int i=0; i<4; ++i)
			{
				verts[i] = world.MultiplyPoint3x4(verts[i]);
				verts[i].x = verts[i].x + world.GetRow(3).x;
				verts[i].y = verts[i].y + world.GetRow(3).y;
			}
			
			Color c = new Color(1.0f, 0.0f, 0.0f, 0.75f); // Red, translucent
			
			sprite.SetVerts(verts);
			sprite.SetColor(c);
			MenuRoot.Instance().GetSpriteRenderer().SubmitSprite(sprite);
		}
	}
}
