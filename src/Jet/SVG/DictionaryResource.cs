using System.Collections.Generic;
using UnityEngine;

namespace Jet.SVG
{
	/// <summary>
	/// A table of texts by tag, read from lines of "Tag=Text" (lines starting with # are comments).
	/// </summary>
	public class DictionaryResource
	{
		private Dictionary<string, string> m_Texts = new Dictionary<string, string>();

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
				int split = line.IndexOf('=');
				if (split > 0 && !line.StartsWith("#"))
					m_Texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
			}
			return true;
		}

		/// <summary>
		/// The tag itself when the table has no text for it.
		/// </summary>
		public string GetText( string tag )
		{
			string text;
			return m_Texts.TryGetValue(tag, out text) ? text : tag;
		}
	}
}
