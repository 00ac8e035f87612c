/*
 * Caches font resources loaded from "Fonts/" plus the requested name, keyed by that name.
 * Instance() returns the manager most recently constructed, or null before any is built.
 */
using UnityEngine;

namespace Jet.SVG
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	
	public class FontManager
	{
		public FontManager()
		{
			m_this = this;
		}
		public static FontManager Instance()
		{
			return m_this;
		}
		public FontResource LoadFont(string str)
		{
			if(!m_Fonts.ContainsKey(str))
			{
				FontResource d = new FontResource();
				String path = "Fonts/"+str;
				if(d.Load(path))
				{
					m_Fonts.Add(str,d);
				}
			}
			if(m_Fonts.ContainsKey(str))
			{
				return m_Fonts[str];
			}
			// A failed load falls back to the first cached font, or to null when nothing is
			// cached.
			if(m_Fonts.Count >0)
			{
				return m_Fonts.First().Value;
			}
			return null;
		}
		public FontResource GetFont(string str)
		{
			if(m_Fonts.ContainsKey(str))
			{
				return m_Fonts[str];
			}
			// GetFont never loads. An unknown name gets the first cached font, and an empty cache
			// throws.
			return m_Fonts.First().Value;			
		}
		
		
		private static FontManager m_this = null;
		private Dictionary<string,FontResource> m_Fonts = new Dictionary<string, FontResource>();
		
	};		
};
