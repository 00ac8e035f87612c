using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;

namespace Jet.SVG
{
	/// <summary>
	/// An SVG document loaded into a hierarchy: g, rect and text elements, with their id, x, y,
	/// width, height and translate transform.
	/// </summary>
	public class SVGResource
	{
		private SVGHierarchy m_Hierarchy;

		public SVGResource()
		{
		}

		/// <summary>
		/// path is under the asset manager root, without its extension; false when missing.
		/// </summary>
		public bool Load( string path )
		{
			SVGMetrics.BeginLoadTimer();
			string text = PlatformUtils.LoadAssetText(path);
			if (text != null)
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(text);
				m_Hierarchy = new SVGHierarchy();
				m_Hierarchy.SetName(path);
				m_Hierarchy.m_Size = new Vector2(Number(doc.DocumentElement, "width"), Number(doc.DocumentElement, "height"));
				LoadChildren(doc.DocumentElement, m_Hierarchy);
			}
			SVGMetrics.EndLoadTimer();
			return text != null;
		}

		private void LoadChildren( XmlElement element, SVGEntity parent )
		{
			foreach (XmlNode node in element.ChildNodes)
			{
				XmlElement e = node as XmlElement;
				SVGEntity entity;
				if (e == null)
					continue;
				else if (e.LocalName == "g")
					entity = new SVGGroup();
				else if (e.LocalName == "rect")
					entity = new SVGEntity();
				else if (e.LocalName == "text")
				{
					SVGText text = new SVGText();
					text.SetText(e.InnerText.Trim());
					OnGUIRenderer.Instance().RegisterEntity(text);
					entity = text;
				}
				else
					continue;

				entity.SetName(e.GetAttribute("id"));
				entity.bl = new Vector2(Number(e, "x"), Number(e, "y"));
				entity.m_Size = new Vector2(Number(e, "width"), Number(e, "height"));
				Match translate = Regex.Match(e.GetAttribute("transform"), @"translate\(\s*([-\d.eE]+)[\s,]*([-\d.eE]*)\s*\)");
				if (translate.Success)
				{
					float y = translate.Groups[2].Value.Length > 0 ? float.Parse(translate.Groups[2].Value, CultureInfo.InvariantCulture) : 0.0f;
					entity.SetPosition(new Vector4(float.Parse(translate.Groups[1].Value, CultureInfo.InvariantCulture), y));
				}
				parent.AddChild(entity);
				m_Hierarchy.AddHierarchyNode(entity);
				LoadChildren(e, entity);
			}
		}

		/// <summary>
		/// The attribute's number, missing when it has none.
		/// </summary>
		internal static float Number( XmlElement e, string attribute, float missing = 0.0f )
		{
			string value = e.GetAttribute(attribute);
			return value.Length > 0 ? float.Parse(value, CultureInfo.InvariantCulture) : missing;
		}

		public SVGHierarchy GetHierarchy()
		{
			return m_Hierarchy;
		}

		/// <summary>
		/// The first node with that id, null when there is none.
		/// </summary>
		public SVGEntity Find( string id )
		{
			SVGMetrics.FindCalls++;
			SVGMetrics.BeginFindTimer();
			SVGEntity found = null;
			for (int i = 0; i < m_Hierarchy.GetNumHierarchyNodes() && found == null; i++)
			{
				SVGMetrics.FindTraversals++;
				if (m_Hierarchy.GetHierarchyNode(i).GetName() == id)
					found = m_Hierarchy.GetHierarchyNode(i);
			}
			SVGMetrics.EndFindTimer();
			return found;
		}

		public SVGGroup FindGroup( string id )
		{
			return Find(id) as SVGGroup;
		}

		public SVGText FindText( string id )
		{
			return Find(id) as SVGText;
		}

		/// <summary>
		/// Binds a version 2 animation: a track's binding is its node's index in the hierarchy.
		/// The node's id holds that index (the high bits set, so it is never 0), and each
		/// sequence's remap takes it to the sequence's own track.
		/// </summary>
		public static void BindHierarchyToAnimation( SVGHierarchy hierarchy, SVGAnimationResource animation )
		{
			for (int s = 0; s < animation.GetNumSequences(); s++)
			{
				SVGAnimation<SVGAnimationFrame> sequence = animation.GetSequence(s);
				for (int i = 0; i < sequence.NumNodes(); i++)
				{
					int binding = sequence.GetNode(i).GetBinding();
					hierarchy.GetHierarchyNode(binding).SetAnimationId(binding | unchecked((int)0xffff0000));
					sequence.SetRemap(binding, i);
				}
			}
		}
	}
}
