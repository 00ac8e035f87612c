using System.Collections.Generic;
using System.Xml;

namespace Jet.SVG
{
	/// <summary>
	/// An animation file: sequences of tracks of keys, read from XML of this form.
	/// <code>
	/// &lt;animation version="2" uit="0"&gt;
	///   &lt;sequence name="Show" fps="30"&gt;
	///     &lt;track name="Title" binding="0"&gt;
	///       &lt;key time="0" x="312" y="40" ax="0" ay="0" sx="1" sy="1" rotation="0" alpha="1"/&gt;
	/// </code>
	/// A key's x, y are its position, ax, ay its anchor, sx, sy its scale, rotation is in radians;
	/// missing values are 0, but scale and alpha 1, and fps 30. Keys are in time order. A version 1
	/// file binds its tracks to groups by name, the tracks of every sequence in the same order; a
	/// version 2 file binds them by binding, a node's index in the hierarchy. uit="1" marks a file
	/// loaded from UIT, bound by name to nodes of any kind.
	/// </summary>
	public class SVGAnimationResource
	{
		private List<SVGAnimation<SVGAnimationFrame>> m_Sequences = new List<SVGAnimation<SVGAnimationFrame>>();
		private int m_Version;
		private bool m_LoadedUIT;

		public SVGAnimationResource()
		{
		}

		/// <summary>
		/// path is under the asset manager root, without its extension; false when missing.
		/// </summary>
		public bool Load( string path )
		{
			string text = PlatformUtils.LoadAssetText(path);
			if (text == null)
				return false;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(text);
			m_Version = (int)SVGResource.Number(doc.DocumentElement, "version");
			m_LoadedUIT = doc.DocumentElement.GetAttribute("uit") == "1";
			m_Sequences.Clear();
			foreach (XmlElement s in doc.DocumentElement.GetElementsByTagName("sequence"))
			{
				XmlNodeList tracks = s.GetElementsByTagName("track");
				SVGAnimation<SVGAnimationFrame> sequence = new SVGAnimation<SVGAnimationFrame>(tracks.Count);
				sequence.SetName(s.GetAttribute("name"));
				sequence.SetFrameRate(SVGResource.Number(s, "fps", 30.0f));
				for (int i = 0; i < tracks.Count; i++)
				{
					XmlElement t = (XmlElement)tracks[i];
					AnimNode<SVGAnimationFrame> track = sequence.GetNode(i);
					track.SetName(t.GetAttribute("name"));
					track.SetBinding((int)SVGResource.Number(t, "binding"));
					foreach (XmlElement k in t.GetElementsByTagName("key"))
					{
						SVGAnimationFrame frame = new SVGAnimationFrame();
						frame.SetPosition(SVGResource.Number(k, "x"), SVGResource.Number(k, "y"));
						frame.SetAnchor(SVGResource.Number(k, "ax"), SVGResource.Number(k, "ay"));
						frame.SetScale(SVGResource.Number(k, "sx", 1.0f), SVGResource.Number(k, "sy", 1.0f));
						frame.SetRotation(SVGResource.Number(k, "rotation"));
						frame.SetOpacity(SVGResource.Number(k, "alpha", 1.0f));
						track.AddKey(new AnimKey<SVGAnimationFrame>(SVGResource.Number(k, "time"), frame));
					}
				}
				m_Sequences.Add(sequence);
			}
			return true;
		}

		public int GetVersion()			{ return m_Version;				}
		public bool IsLoadedUIT()		{ return m_LoadedUIT;			}
		public int GetNumSequences()	{ return m_Sequences.Count;		}

		/// <summary>
		/// null when there is no sequence i.
		/// </summary>
		public SVGAnimation<SVGAnimationFrame> GetSequence( int i )
		{
			return i >= 0 && i < m_Sequences.Count ? m_Sequences[i] : null;
		}

		/// <summary>
		/// The first sequence of that name, null when there is none.
		/// </summary>
		public SVGAnimation<SVGAnimationFrame> FindSequence( string name )
		{
			return m_Sequences.Find(s => s.GetName() == name);
		}
	}
}
