/*
 * Blends two animation frames by a weight and stores the blend in the result held by an AnimState.
 * The abstract provider fixes the call shape for any frame type. The frame subclass computes each
 * field as from plus weight times the difference and writes it into state.m_Result, reusing that
 * object across calls.
 */
using UnityEngine;

namespace Jet.SVG
{
	internal abstract class InterpolatorProvider<T>
	{
		/// <summary>
		/// Interpolate the specified from, to and weight.
		/// </summary>
		/// <param name="from">Current Data</param>
		/// <param name="to">Next Data</param>
		/// <param name="weight">Delta between time</param>
		/// <param name="state">State-result</param>
		public abstract void Interpolate(T from,T to, float weight,ref AnimState<T> state);
	};
	
	internal class SVGAnimationFrameInterpolatorProvider : InterpolatorProvider<SVGAnimationFrame>
	{
		#region implemented abstract members of InterpolatorProvider

		public override void Interpolate (SVGAnimationFrame from, SVGAnimationFrame to, float weight, ref AnimState<SVGAnimationFrame> state)
		{
			
			// The result frame is created only on the first call; later calls overwrite the fields
			// of that same object.
			if(state.m_Result == null)
			{
				state.m_Result = new SVGAnimationFrame();
			}
			
			// Linear blend where weight 0 gives from and 1 gives to; e.g. from 10, to 30 and
			// weight 0.25 give 10 + 0.25 * 20 = 15. Weight is not clamped here.
			state.m_Result.m_Position[0] = from.m_Position[0] + (weight * (to.m_Position[0] - from.m_Position[0]));
			state.m_Result.m_Position[1] = from.m_Position[1] + (weight * (to.m_Position[1] - from.m_Position[1]));
			state.m_Result.m_Anchor[0] = from.m_Anchor[0] + (weight * (to.m_Anchor[0] - from.m_Anchor[0]));
			state.m_Result.m_Anchor[1] = from.m_Anchor[1] + (weight * (to.m_Anchor[1] - from.m_Anchor[1]));
			state.m_Result.m_Scale[0] = from.m_Scale[0] + (weight * (to.m_Scale[0] - from.m_Scale[0]));
			state.m_Result.m_Scale[1] = from.m_Scale[1] + (weight * (to.m_Scale[1] - from.m_Scale[1]));
			state.m_Result.m_Rotation = from.m_Rotation + (weight * (to.m_Rotation - from.m_Rotation));
			// Only the alpha channel is blended; the other colour channels keep whatever the
			// result frame already holds.
			state.m_Result.m_Colour.a = from.m_Colour.a + (weight * (to.m_Colour.a - from.m_Colour.a));
		}
		
		#endregion
	};
};
