using System.Collections.Generic;
using UnityEngine;

namespace Jet.SVG
{
	/// <summary>
	/// Plays one sequence: a time that Advance moves, wrapping at either end and counting each
	/// pass, and a state a track holding the keys around that time and their interpolated result.
	/// A track holds its first key before that key's time and its last key after it.
	/// </summary>
	public class Animator<T>
	{
		// The engine's only provider, SVGAnimationFrame's; that is the T every caller uses.
		static readonly InterpolatorProvider<T> s_Interpolator = new SVGAnimationFrameInterpolatorProvider() as InterpolatorProvider<T>;

		SVGAnimation<T>		m_Animation;
		List<AnimState<T>>	m_States;
		float				m_Time;
		int					m_LoopCount;
		bool				m_Quantized;

		/// <summary>
		/// count: the tracks to make room for; a longer sequence gets more states when it is set.
		/// </summary>
		public Animator( int count )
		{
			m_States = new List<AnimState<T>>(count);
		}

		/// <summary>
		/// Back to time 0 and no loops, with the states updated.
		/// </summary>
		public void Reset()
		{
			m_Time = 0.0f;
			m_LoopCount = 0;
			Update();
		}

		public void SetAnimation( SVGAnimation<T> animation )
		{
			m_Animation = animation;
			while (animation != null && m_States.Count < animation.NumNodes())
				m_States.Add(new AnimState<T>());
		}

		public SVGAnimation<T> GetAnimation()		{ return m_Animation;	}

		/// <summary>
		/// The states show the new time after the next Update or Advance.
		/// </summary>
		public void SetTime( float time )			{ m_Time = time;		}
		public float GetTime()						{ return m_Time;		}

		public int GetLoopCount()					{ return m_LoopCount;	}
		public void ResetLoopCount()				{ m_LoopCount = 0;		}

		/// <summary>
		/// Quantized, the states show the time snapped down to a frame of the sequence's frame
		/// rate; the time itself runs on unsnapped.
		/// </summary>
		public void SetQuantized( bool quantized )	{ m_Quantized = quantized;	}
		public bool GetQuantized()					{ return m_Quantized;		}

		/// <summary>
		/// The longest track's length, 0 with no sequence.
		/// </summary>
		public float GetLength()
		{
			return m_Animation != null ? m_Animation.GetLength() : 0.0f;
		}

		/// <summary>
		/// Moves the time by delta (backward when negative). Passing either end wraps to the
		/// other and counts a loop for each pass; a sequence of no length counts one a step.
		/// </summary>
		public void Advance( float delta )
		{
			float length = GetLength();
			m_Time += delta;
			float passes = length > 0.0f ? Mathf.Floor(m_Time / length) : 1.0f;
			m_Time = length > 0.0f ? m_Time - passes * length : 0.0f;
			m_LoopCount += (int)Mathf.Abs(passes);
			Update();
		}

		/// <summary>
		/// Sets each track's state to the time: its current key is the last at or before the
		/// time, the next one follows it, m_LastKeyFrame is the update before's current key and
		/// m_CurrentTimeDelta the weight between the two keys (0 at the current, 1 at the next).
		/// A track with no keys keeps its state.
		/// </summary>
		public void Update()
		{
			if (m_Animation == null)
				return;
			float time = m_Time;
			if (m_Quantized)
				time = Mathf.Floor(time * m_Animation.GetFrameRate()) / m_Animation.GetFrameRate();

			for (int i = 0; i < m_Animation.NumNodes(); i++)
			{
				AnimNode<T> node = m_Animation.GetNode(i);
				AnimState<T> state = m_States[i];
				if (node.NumKeys() == 0)
					continue;
				int key = 0;
				while (key + 1 < node.NumKeys() && node.GetKey(key + 1).Time <= time)
					key++;
				int next = System.Math.Min(key + 1, node.NumKeys() - 1);
				AnimKey<T> from = node.GetKey(key);
				AnimKey<T> to = node.GetKey(next);
				state.m_LastKeyFrame = state.m_CurrentKeyFrame;
				state.m_CurrentKeyFrame = key;
				state.m_NextKeyFrame = next;
				state.m_CurrentTimeDelta = to.Time > from.Time ? Mathf.Clamp((time - from.Time) / (to.Time - from.Time), 0.0f, 1.0f) : 0.0f;
				s_Interpolator.Interpolate(from.Data, to.Data, state.m_CurrentTimeDelta, ref state);
			}
		}

		/// <summary>
		/// The state of a track of the sequence, as of the last Update or Advance.
		/// </summary>
		public AnimState<T> GetState( int track )
		{
			return m_States[track];
		}
	}
}
