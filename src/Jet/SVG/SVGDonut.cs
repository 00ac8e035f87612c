/*
 * Draws a textured ring, or part of one, as a row of quad sprites lying between an inner and an
 * outer radius. A texture is found by name in the menu's texture pages, or loaded from a resource
 * path and wrapped in a single-image page. SetTextureInternal then copies the texture's UV range
 * and material onto every segment sprite. Each Render call rebuilds the segment quads from the
 * fill percent and radii, moves them by the world matrix, and submits the used sprites to the
 * shared sprite renderer. RefreshAssets looks the mapping up again by name once its page has been
 * unloaded.
 */
using System;
using Jet.SVG;

namespace Jet.SVG
{
	public class SVGDonut : SVGEntity
	{
		protected UnityEngine.Vector2[] 		m_TexCoord;
		int m_NumSprites;
		/// <summary>
		/// One sprite per segment. SetNumSegments replaces them all, so a texture set earlier is
		/// not on the new sprites until SetTexture runs again.
		/// </summary>
		private SDSSpriteRenderer.Sprite[] m_Sprite;

		private TexturePageLoader.TextureMapping m_TextureMapping;

		private int m_NumSpritesUsed;
		protected bool 							m_ImageDirty = true;
		protected UnityEngine.Vector2 m_SourceSize = new UnityEngine.Vector2(0, 0);

		public SVGDonut()
			: base()
		{
			SetSVGEntityType(SVGEntity.SVGEntityType.SVGEntityType_Wave);
			SetNumSegments(30);
			m_TexCoord = new UnityEngine.Vector2[2];
			m_TexCoord[0] = new UnityEngine.Vector2(0, 0);
			m_TexCoord[1] = new UnityEngine.Vector2(1, 1);			
		}

		/// <summary>
		/// The copy takes the segment count, size, bl, position and texture coordinates, but not
		/// the texture mapping, radii or fill percent, which keep their defaults.
		/// </summary>
		public SVGDonut(SVGDonut pTemplate)
		{
			SetSVGEntityType(SVGEntity.SVGEntityType.SVGEntityType_Wave);
			SetNumSegments(pTemplate.m_NumSprites);
			m_Size = pTemplate.m_Size;
			bl = pTemplate.bl;
			SetPosition(pTemplate.GetPosition());
			m_TexCoord = new UnityEngine.Vector2[2];
			m_TexCoord[0] = pTemplate.GetTexCoord0();
			m_TexCoord[1] = pTemplate.GetTexCoord1();
		}

		/// <summary>
		/// Fraction of the full circle that is drawn: 1 is a closed ring, and 0 or less draws
		/// nothing.
		/// </summary>
		float m_FillPercent = 1;
		public void SetFillPercent(float percent) { m_FillPercent = percent; }
		public float GetFillPercent()
		{
			return m_FillPercent;
		}

		public void SetNumSegments(int num)
		{
			m_NumSprites = num;
			m_Sprite = new SDSSpriteRenderer.Sprite[m_NumSprites];
			for (int i = 0; i < m_NumSprites; i++)
			{
				m_Sprite[i] = new SDSSpriteRenderer.Sprite();
			}
		}

		float m_Radius = 180;
		float m_InnerRadius = 150;
		public void SetRadius(float radius, float radiusInner) { m_Radius = radius; m_InnerRadius = radiusInner; }

		~SVGDonut()
		{
			// destructor
		}

		public void SetTexture(string textureFile)
		{
			m_ImageDirty = true;

			// The entity size is captured only on the first call, so GetTextureSize keeps
			// reporting that size after later texture changes.
			if (m_SourceSize.x == 0 && m_SourceSize.y == 0)
			{
				m_SourceSize.x = m_Size.x;
				m_SourceSize.y = m_Size.y;
			}

			// For example, "SVG/PNG/ring.png" gives namestart 8 and extentionPos 12, so imageName
			// is "ring". A name without ".png" gives -1 here and a negative Substring length,
			// which throws.
			int extentionPos = textureFile.LastIndexOf(".png");
			int namestart = 0;
			if (textureFile.Contains("/"))
			{
				namestart = textureFile.LastIndexOf("/") + 1;
			}

			string imageName = textureFile.Substring(namestart, extentionPos - namestart);

			TexturePageLoader.TextureMapping mapping = MenuRoot.Instance().GetTexturePages().GetTextureMapping(imageName);
			if (mapping != null)
			{
				SetTextureInternal(mapping);
			}
			else
			{
				// have to load it as a proper texture
				SetTextureFromPath("SVG/PNG/" + imageName);
			}
		}
		public void SetTextureFromPath(string path)
		{
			UnityEngine.Texture2D t = PlatformUtils.LoadResource(EngineConfig.ASSET_MANAGER_ROOT + path, typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D;
			// If the resource can't be loaded, the call returns and the current texture stays as
			// it was.
			if (t != null)
			{
				SetTexture(t, "Custom/SpriteShader");
			}
		}
		public void SetTexture(UnityEngine.Texture2D texture, string shaderToUse, bool resize = false, UnityEngine.Vector2 resizeScale = new UnityEngine.Vector2())
		{
			// Wraps the standalone texture in a one-off page whose UV range covers the whole
			// image, so it goes through the same path as page-based textures.
			TexturePageLoader.TextureMapping mapping = new TexturePageLoader.TextureMapping();
			mapping.m_ImageSourceSize = texture.texelSize;
			mapping.m_Name = texture.name;
			mapping.m_UVRange = new UnityEngine.Vector4(0, 0, 1, 1);
			mapping.m_TexturePageRef = new TexturePageLoader.TexturePage();
			mapping.m_TexturePageRef.m_Name = texture.name;
			mapping.m_TexturePageRef.m_Texture = texture;
			mapping.m_TexturePageRef.m_Material = new UnityEngine.Material(UnityEngine.Shader.Find(shaderToUse));
			mapping.m_TexturePageRef.m_Material.SetTexture("_MainTex", texture);

			SetTextureInternal(mapping);
		}

		private void SetTextureInternal(TexturePageLoader.TextureMapping mapping)
		{
			m_TextureMapping = mapping;
			if (m_TextureMapping != null)
			{
				UnityEngine.Material pMaterial = m_TextureMapping.m_TexturePageRef.m_Material;
				// The range is stored as an origin plus an extent, so (0.25, 0.5, 0.25, 0.25)
				// gives the corners (0.25, 0.5) and (0.5, 0.75).
				UnityEngine.Vector4 uvRange = m_TextureMapping.m_UVRange;
				m_TexCoord[0].x = uvRange.x;
				m_TexCoord[0].y = uvRange.y;
				m_TexCoord[1].x = uvRange.x + uvRange.z;
				m_TexCoord[1].y = uvRange.y + uvRange.w;

				// Every segment shares one material and one UV rectangle, so each quad shows the
				// whole mapped region.
				for (int i=0;i<m_NumSprites;i++)
				{
					m_Sprite[i].SetMaterial(pMaterial);
				}
			}
			else
			{
				// A null mapping is still stored; it only raises this assert, and the sprites keep
				// their previous material.
				Debug.Assert(false, "Texture not found for SVGImage");
			}
		}

		public UnityEngine.Vector2 GetTexCoord0()
		{
			return m_TexCoord[0];
		}

		public UnityEngine.Vector2 GetTexCoord1()
		{
			return m_TexCoord[1];
		}

		public override void RefreshAssets()
		{
			RefreshTextureMapping();
		}

		///////////////////////////////////////////////////////////////////////////////
		// Notes:		when we release our asset instances we need to reload them from our texture page mapping
		//				the texture page mappings refer to the original assets from a specific update so we need to replace them
		public void RefreshTextureMapping()
		{
			if (m_TextureMapping != null)
			{
				// The lookup runs only when the page is missing or unloaded; a mapping that is
				// still live is kept.
				if (m_TextureMapping.m_TexturePageRef == null || m_TextureMapping.m_TexturePageRef.m_IsUnloaded)
				{
					// get the updated texture mapping 
					TexturePageLoader.TextureMapping newMapping = MenuRoot.Instance().GetTexturePages().GetTextureMapping(m_TextureMapping.m_Name);
					// If the lookup fails, the stale mapping stays in place.
					if (newMapping != null && newMapping != m_TextureMapping)
					{
						// assign it
						SetTextureInternal(newMapping);
					}
				}
			}
		}

		public UnityEngine.Vector2 GetTextureSize()
		{
			return m_SourceSize;
		}

		public override void Render()
		{
			base.Render(); 
			UnityEngine.Color c = GetRenderColour();

			// don't render if not colour is ~0 alpha
			if (c.a <= 0.01f)
			{
				// Returning here also skips submission, so a nearly transparent donut is not drawn
				// at all this frame.
				return;
			}

			UnityEngine.Matrix4x4 matrix = GetWorldMatrix();
			UnityEngine.Vector4 pMatrix3 = matrix.GetRow(3);

			// The geometry is rebuilt on every call, so a change to the radius, fill or segment
			// count shows on the next frame.
			bool calcCoords = true;
			if (calcCoords)
			{
				m_ImageDirty = false;
				m_Flags.m_MetricsDirty = 0; // done metrics

				// Segments start along negative y from the centre and are rotated about the z
				// axis.
				UnityEngine.Vector3 outerRadiusPosition = new UnityEngine.Vector3(0, -m_Radius);
				UnityEngine.Vector3 innerRadiusPosition = new UnityEngine.Vector3(0, -m_InnerRadius);

				UnityEngine.Vector3 around = new UnityEngine.Vector3(0, 0, 1);

				float totalAngle = 360 * m_FillPercent;
				// The increment divides the filled arc, not the full circle. With 30 segments, a
				// fill of 0.5 gives 180 degrees in 6-degree steps, while full fill gives 12-degree
				// steps.
				float increment = totalAngle / m_NumSprites;
				m_NumSpritesUsed = 0;
				if (m_FillPercent > 0)
				{
                    // Because the bound is inclusive, angle can reach totalAngle and start one
                    // extra pass (31 at 30 segments). The break below stops at m_NumSprites, so
                    // the loop never runs past the sprite array.
                    for (float angle = 0; angle <= totalAngle; angle += increment)
					{
						UnityEngine.Quaternion c1rot = UnityEngine.Quaternion.AngleAxis(angle, around);
						UnityEngine.Quaternion c2rot = UnityEngine.Quaternion.AngleAxis(angle + increment, around);

						// m_TmpCoords is a static scratch quad shared by every donut. It is
						// refilled for each segment before SetVerts receives it.
						m_TmpCoords[0] = c1rot * innerRadiusPosition;
						m_TmpCoords[1] = c2rot * innerRadiusPosition;

						m_TmpCoords[2] = c1rot * outerRadiusPosition;
						m_TmpCoords[3] = c2rot * outerRadiusPosition;

						for (int i = 0; i < 4; ++i)
						{
							// Each point goes through the world matrix, and then row 3's x and y
							// are added on top.
							m_TmpCoords[i] = matrix.MultiplyPoint3x4(m_TmpCoords[i]);
							m_TmpCoords[i].x += pMatrix3.x;
							m_TmpCoords[i].y += pMatrix3.y;
						}

						// reset uvs
						m_Sprite[m_NumSpritesUsed].SetTextureUV(m_TexCoord);
						// submit verts
						m_Sprite[m_NumSpritesUsed].SetVerts(m_TmpCoords);
						// update colour
						m_Sprite[m_NumSpritesUsed].SetColor(c);

						m_NumSpritesUsed++;
						if (m_NumSpritesUsed == m_NumSprites)
						{
							break;
						}
					}
				}
			}

			// render all the quads that we used
			for (int i = 0; i < m_NumSpritesUsed; i++)
			{
				MenuRoot.Instance().GetSpriteRenderer().SubmitSprite(m_Sprite[i]);
			}
		}

		/// <summary>
		/// Applies the same matrix transform and row-3 offset as the loop in Render, in place on
		/// the scratch coordinates.
		/// </summary>
		private void TransformCoords(ref UnityEngine.Vector4 worldMatRow3, ref UnityEngine.Matrix4x4 worldMatrix)
		{
			for (int i = 0; i < 4; ++i)
			{
				m_TmpCoords[i] = worldMatrix.MultiplyPoint3x4(m_TmpCoords[i]);
				m_TmpCoords[i].x += worldMatRow3.x;
				m_TmpCoords[i].y += worldMatRow3.y;
			}
		}

		// Helper for calculations
		static UnityEngine.Vector3[] m_TmpCoords = new UnityEngine.Vector3[4];

	}
}
