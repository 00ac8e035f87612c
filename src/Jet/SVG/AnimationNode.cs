using UnityEngine;
using System.Collections.Generic;

namespace Jet.SVG
{
	/// <summary>
	/// Time and Data are public and may be set after construction; Data starts as the default of T.
	/// </summary>
	public class AnimKey<T>
	{
		/// <summary>
		/// Default Key class, contains a time and a generic piece of data
		/// </summary>
		public float Time;
		public T Data = default(T);
		public AnimKey(){}

		public AnimKey (float t,T d)
		{
			Time = t ;
			Data = d;
		}

	};



	/// <summary>
	/// One track of keys bound to an id; keys are kept in insertion order and never sorted.
	/// </summary>
	public class AnimNode<T>
	{
		private int m_Binding;
		private string m_Name;
		private List<AnimKey<T>> 	m_KeyFrames = new List<AnimKey<T>>();

		/// <summary>
		/// Generic Animation-Track stuff
		/// </summary>
		public AnimNode(){}

		public int GetBinding()
		{
			return m_Binding;
		}
		public void SetBinding(int binding)
		{
			m_Binding = binding;
		}
		public string GetName()
		{
			return m_Name;
		}
		public void SetName(string n)
		{
			m_Name = n;
		}
		public int NumKeys()
		{
			return m_KeyFrames.Count;
		}
		public AnimKey<T> GetKey(int key)
		{
			return m_KeyFrames[key];
		}
		/// <summary>
		/// Only reserves capacity; the key count stays the same.
		/// </summary>
		public void NumKeys(int num)
		{
			m_KeyFrames.Capacity = num;
		}

		/// <summary>
		/// Gets the length in seconds of the node data - used for quick end-length computation
		/// </summary>
		/// <returns>The time in seconds.</returns>
		public float Length()
		{
			// Assumes keys were added in time order, since the last key's time is taken as the
			// track length; an empty track is 0 seconds long.
			return (NumKeys()>0)?GetKey(NumKeys()-1).Time:0;
		}

		/// <summary>
		/// Add keyframes
		/// </summary>
		public AnimKey<T> AddKey(AnimKey<T> key)
		{
			m_KeyFrames.Add(key);
			return key;
		}
		private void RemoveKey(int i)
		{
			m_KeyFrames.RemoveAt(i);
		}
	};
};
