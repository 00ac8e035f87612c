/*
 * Caches dictionary resources loaded from "Database/" plus the requested name, keyed by that name.
 * Each constructor call stores its instance as the static one Instance() returns, so one must be
 * built first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Jet.SVG
{
	public class DictionaryManager
	{
		public DictionaryManager()
		{
			m_this = this;
		}
		public static DictionaryManager Instance()
		{
			return m_this;
		}
		public DictionaryResource LoadDictionary(string str)
		{
			if(!m_Dictionaries.ContainsKey(str))
			{
				DictionaryResource d = new DictionaryResource();
				string path = "Database/"+str;
				if(d.Load(path))
				{
					m_Dictionaries.Add(str,d);
				}
			}
			if(m_Dictionaries.ContainsKey(str))
			{
				return m_Dictionaries[str];
			}
			// A failed load falls back to the first cached dictionary, or to null when nothing is
			// cached.
			if(m_Dictionaries.Count >0)
			{
				return m_Dictionaries.First().Value;
			}
			return null;
		}
		public DictionaryResource GetDictionary()
		{
			// Throws when nothing is cached, since First() needs an entry.
			return m_Dictionaries.First().Value;			
		}
		
		
		private static DictionaryManager m_this = null;
		private Dictionary<string,DictionaryResource> m_Dictionaries = new Dictionary<string, DictionaryResource>();
		
	};		
};
