using System;
using System.Collections.Generic;

namespace Jet.SVG
{
	/// <summary>
	/// A set of tracks with a shared frame rate and a table that maps global ids to track indices.
	/// </summary>
	public class SVGAnimation<T>
	{
		/// <summary>
		/// Map local remaps to global ids
		/// </summary>
		private List<int> m_Remap = new List<int>();
		
		/// <summary>
		/// Animation container. Just a dumb array of nodes.
		/// </summary>
		private List<AnimNode<T>> m_Nodes;
		
		/// <summary>
		/// The animation framerate, typically 30fps
		/// </summary>
		private float m_FrameRate;

		/// <summary>
		/// Animation-set name
		/// </summary>
		private string m_Name;

		/// <summary>
		/// Every track is created up front, so GetNode is valid for indices 0 to numNodes-1.
		/// </summary>
		public SVGAnimation(int numNodes = 1)
		{
			this.m_Nodes = new List<AnimNode<T>>(numNodes);
			for (int i = 0; i < numNodes; i++) {
				this.m_Nodes.Add(new AnimNode<T>());
			}
			this.m_FrameRate = 30f;
		}
		
		public string GetName()
		{
			return m_Name;
		}
		public void SetName(string n)
		{
			m_Name = n;
		}
		/// <summary>
		/// Only reserves capacity; no tracks are added.
		/// </summary>
		private void CreateNodes(int numNodes)
		{
			m_Nodes.Capacity = numNodes;				
		}
		
		/// <summary>
		/// The number of SVGNodes in this animation
		/// </summary>
		/// <returns>The nodes.</returns>
		public int NumNodes()
		{
			return this.m_Nodes.Count;
		}
		
		/// <summary>
		/// Get an animation node
		/// </summary>
		public AnimNode<T> GetNode(int node)
		{
			return this.m_Nodes[node];
		}
		
		/// <summary>
		/// Gets the frame rate - FPS
		/// </summary>
		/// <returns>The frame rate.</returns>
		public float GetFrameRate()
		{
			return this.m_FrameRate;
		}
		public void SetFrameRate(float fps)
		{
			this.m_FrameRate = fps;
		}

		/// <summary>
		/// Time in seconds for the selected track
		/// </summary>
		private float GetTrackLength(int node)
		{
			return m_Nodes[node].Length();
		}

		/// <summary>
		/// Gets the length of the entire animation, finds the max length only
		/// </summary>
		/// <returns>The length.</returns>
		public float GetLength()
		{
			// Length of all tracks in seconds!
			float time = 0;
			// Takes the longest track, since tracks may end at different times; with no tracks the
			// result is 0.
			for(int i = 0 ; i < m_Nodes.Count ; i ++)
			{
				time = Math.Max(time,m_Nodes[i].Length());
			}
			return time;
		}
		
		/// <summary>
		/// Clears the remap array
		/// </summary>
		public void ClearRemap()
		{
			this.m_Remap.Clear();
		}
		
		/// <summary>
		/// Gets the number remaps supported
		/// </summary>
		/// <returns>The remaps.</returns>
		public int NumRemaps()
		{
			return m_Remap.Count;
		}
		
		/// <summary>
		/// Sets the remap for convenient global running animations for subsystems
		/// </summary>
		/// <param name="globalid">global id</param>
		/// <param name="localid">local id</param>
		public void SetRemap(int globalid, int localid)
		{
			// Grows the table to at least globalid+1; setting id 5 on an empty table makes six
			// slots, slots 0 to 4 holding -1 for unmapped.
			if (globalid >= this.m_Remap.Count) {
				this.m_Remap.Capacity = globalid + 1;
			}
			// Fills up to Capacity rather than to globalid+1, so the table may grow past the
			// requested id, with every added slot set to -1.
			for (int i = this.m_Remap.Count; i < this.m_Remap.Capacity; i++) {
				this.m_Remap.Add(-1);
			}
			this.m_Remap[globalid] = localid;
		}
		
		/// <summary>
		/// Gets the remap for a global ID node record
		/// </summary>
		/// <returns>The remap.</returns>
		/// <param name="globalid">global id</param>
		public int GetRemap(int globalid)
		{
			// Ids outside the table also return -1, so callers test for -1 rather than catching an
			// index error.
			if(globalid < m_Remap.Count)
			{
				return this.m_Remap[globalid];
			}
			return -1;
		}
	};
};
