using System.Globalization;
using UnityEngine;

namespace Jet.SVG
{
	public enum SVGTextNumberFormat
	{
		SVGTextNumberFormat_None,		// 1234567
		SVGTextNumberFormat_Commas		// 1,234,567
	}

	/// <summary>
	/// A line of text, drawn over its rectangle in the GUI pass.
	/// </summary>
	public class SVGText : SVGEntity
	{
		private string m_Text = string.Empty;

		public SVGText()
		{
			SetSVGEntityType(SVGEntityType.SVGEntityType_Text);
		}

		public string GetText()
		{
			return m_Text;
		}

		public void SetText( string text )
		{
			m_Text = text;
		}

		/// <summary>
		/// Takes the text of the tag from the loaded dictionary.
		/// </summary>
		public void SetTextTag( string tag )
		{
			m_Text = DictionaryManager.Instance().GetDictionary().GetText(tag);
		}

		public void SetNumber( int number, SVGTextNumberFormat format )
		{
			m_Text = number.ToString(format == SVGTextNumberFormat.SVGTextNumberFormat_Commas ? "#,0" : "0", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Draws the text while it and every parent are visible, its document scaled to the screen.
		/// </summary>
		public override void OnGUIRender()
		{
			for (SVGEntity e = this; e != null; e = e.Parent())
			{
				if (!e.IsVisible())
					return;
			}
			Vector2 scale = new Vector2(1.0f, 1.0f);
			SVGHierarchy root = GetRoot();
			if (root != null && root.m_Size.x > 0.0f && root.m_Size.y > 0.0f)
				scale = new Vector2(Screen.width / root.m_Size.x, Screen.height / root.m_Size.y);
			Vector2 tl, br;
			GetBounds(out tl, out br);
			GUI.Label(new Rect(tl.x * scale.x, tl.y * scale.y, (br.x - tl.x) * scale.x, (br.y - tl.y) * scale.y), m_Text);
		}
	}
}
