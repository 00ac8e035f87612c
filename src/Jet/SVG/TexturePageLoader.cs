using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Jet.SVG
{
	/// <summary>
	/// The texture pages and where each image lies on them. The list file holds lines
	/// "page name texturePath" and "image name pageName u v width height" (UVs in 0..1; lines
	/// starting with # are comments).
	/// </summary>
	public class TexturePageLoader
	{
		public class TexturePage
		{
			public string		m_Name;
			public Texture2D	m_Texture;
			public Material		m_Material;
			public bool			m_IsUnloaded;
		}

		public class TextureMapping
		{
			public string		m_Name;
			public Vector2		m_ImageSourceSize;
			public Vector4		m_UVRange;		// x, y, width, height
			public TexturePage	m_TexturePageRef;
		}

		private Dictionary<string, TexturePage> m_Pages = new Dictionary<string, TexturePage>();
		private Dictionary<string, TextureMapping> m_Mappings = new Dictionary<string, TextureMapping>();

		/// <summary>
		/// path is under the asset manager root, without its extension; false when missing.
		/// </summary>
		public bool Load( string path )
		{
			string text = PlatformUtils.LoadAssetText(path);
			if (text == null)
				return false;
			foreach (string line in text.Split('\n'))
			{
				string[] f = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
				if (f.Length > 0 && f[0] == "page")
				{
					TexturePage page = new TexturePage();
					page.m_Name = f[1];
					page.m_Texture = PlatformUtils.LoadResource(EngineConfig.ASSET_MANAGER_ROOT + f[2], typeof(Texture2D)) as Texture2D;
					page.m_Material = new Material(Shader.Find("Custom/SpriteShader"));
					page.m_Material.SetTexture("_MainTex", page.m_Texture);
					m_Pages[page.m_Name] = page;
				}
				else if (f.Length > 0 && f[0] == "image")
				{
					TextureMapping mapping = new TextureMapping();
					mapping.m_Name = f[1];
					mapping.m_TexturePageRef = m_Pages[f[2]];
					mapping.m_UVRange = new Vector4(Number(f[3]), Number(f[4]), Number(f[5]), Number(f[6]));
					m_Mappings[mapping.m_Name] = mapping;
				}
			}
			return true;
		}

		private static float Number( string s )
		{
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// null when no page holds that image.
		/// </summary>
		public TextureMapping GetTextureMapping( string name )
		{
			TextureMapping mapping;
			return m_Mappings.TryGetValue(name, out mapping) ? mapping : null;
		}
	}
}
