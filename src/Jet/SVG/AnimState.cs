using UnityEngine;

namespace Jet.SVG
{
	/// <summary>
	/// Holds the result and key indices for a single evaluated point in an animation.
	/// </summary>
	public class AnimState<T>
	{
		public T m_Result;
		public int m_CurrentKeyFrame;
		public int m_NextKeyFrame;
		public int m_LastKeyFrame;
		public float m_CurrentTimeDelta;
		
		/// <summary>
		/// State class - this contains all the current state of the animation
		/// </summary>
		public AnimState()
		{
		}
		
		/// <summary>
		/// The current state of the animation at a single interpolated point in time
		/// </summary>
		/// <returns>The output.</returns>
		public T Output()
		{
			return m_Result;
		}

		/// <summary>
		/// Output the specified r.
		/// </summary>
		/// <param name="r">T.</param>
		public void Output(T r)
		{
			m_Result = r;
		}

		public int GetCurrentKeyFrame()
		{
			return this.m_CurrentKeyFrame;
		}
		
		public int GetNextKeyFrame()
		{
			return this.m_NextKeyFrame;
		}
		
		public int GetLastKeyFrame()
		{
			return this.m_LastKeyFrame;
		}
		
		public float GetCurrentTimeDelta()
		{
			return this.m_CurrentTimeDelta;
		}
	};
};
