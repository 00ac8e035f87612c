using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Jet.SVG
{
	/// <summary>
	/// A bitmap font's glyph table. The file holds a line "bitmap width height", then a line a
	/// glyph: "char width height offsetX offsetY bitmapX bitmapY bitmapW bitmapH sizeX sizeY",
	/// char being the character's code (lines starting with # are comments).
	/// </summary>
	public class FontResource
	{
		private Dictionary<int, FontEntry> m_Entries = new Dictionary<int, FontEntry>();

		/// <summary>
		/// path is under the asset manager root, without its extension; false when missing.
		/// </summary>
		public bool Load( string path )
		{
			string text = PlatformUtils.LoadAssetText(path);
			if (text == null)
				return false;
			int bitmapWidth = 0, bitmapHeight = 0;
			foreach (string line in text.Split('\n'))
			{
				string[] f = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
				if (f.Length == 0 || f[0].StartsWith("#"))
					continue;
				if (f[0] == "bitmap")
				{
					bitmapWidth = int.Parse(f[1], CultureInfo.InvariantCulture);
					bitmapHeight = int.Parse(f[2], CultureInfo.InvariantCulture);
					continue;
				}
				int[] v = System.Array.ConvertAll(f, s => int.Parse(s, CultureInfo.InvariantCulture));
				FontEntry entry = new FontEntry();
				entry.Prepare(v[0], 0, 0);
				entry.Set(v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9], v[10], bitmapWidth, bitmapHeight);
				m_Entries[v[0]] = entry;
			}
			return true;
		}

		/// <summary>
		/// The glyph of a character, null when the font has none.
		/// </summary>
		public FontEntry GetEntry( int c )
		{
			FontEntry entry;
			return m_Entries.TryGetValue(c, out entry) ? entry : null;
		}
	}
}
