/*
 * Keeps static counters for rendering, animation, find and world-matrix work, and accumulates
 * timings in seconds from paired Begin/End calls. Each Begin stores the current elapsed seconds of
 * that category's stopwatch, and the matching End adds the difference to the category total. A
 * second Begin before End overwrites the stored start. An End with no new Begin measures again
 * from the old start.
 */
using System.Diagnostics;

namespace Jet.SVG
{
	public class SVGMetrics
	{
		public const bool ENABLED = true;
		public static int NodesTraversed = 0;
		public static int NodesRendered = 0;
		public static int QuadsRendered = 0;
		public static int NodesClipped = 0;
		public static int BoundsUpdated = 0;
		public static int NodesTouched = 0;
		
		public static int AnimationTraversals = 0;
		
		public static int FindCalls = 0;
		public static int FindTraversals = 0;
		
		public static double RenderTime = 0.0;
		public static double AnimationTime = 0.0;
		public static double MenuTime = 0.0;
		public static double FindTime = 0.0;
		public static double LoadTime = 0.0;
		
		public static int WorldMatrixCalculated = 0;
		
		/// <summary>
		/// Each stopwatch starts when the class is initialized and is never stopped or reset. Start
		/// values are offsets into that running clock.
		/// </summary>
		private static Stopwatch m_FindTimer = Stopwatch.StartNew();
		private static Stopwatch m_LoadTimer = Stopwatch.StartNew();
		private static Stopwatch m_RenderTimer = Stopwatch.StartNew();
		private static Stopwatch m_AnimationTimer = Stopwatch.StartNew();
		private static Stopwatch m_MenuTimer = Stopwatch.StartNew();
		private static double m_FindStart = 0.0;
		private static double m_LoadStart = 0.0;
		private static double m_RenderStart = 0.0;
		private static double m_AnimationStart = 0.0;
		private static double m_MenuStart = 0.0;
		
		public SVGMetrics()
		{
		}
		
		/// <summary>
		/// Find and load figures are not cleared here. FindCalls, FindTraversals, FindTime and
		/// LoadTime keep accumulating across resets.
		/// </summary>
		public static void Reset()
		{
			NodesTraversed = 0;
			NodesRendered = 0;
			QuadsRendered = 0;
			NodesClipped = 0;
			BoundsUpdated = 0;
			NodesTouched = 0;
			WorldMatrixCalculated = 0;
			
			RenderTime = 0.0;
			AnimationTime = 0.0;
			
			AnimationTraversals = 0;
			
			MenuTime = 0.0;
		}
		
		public static void BeginFindTimer()
		{
			m_FindStart = m_FindTimer.Elapsed.TotalSeconds;
		}
		
		/// <summary>
		/// If Begin read 2.50 s and the clock now reads 2.53 s, 0.03 s is added to FindTime.
		/// </summary>
		public static void EndFindTimer()
		{
			FindTime += m_FindTimer.Elapsed.TotalSeconds-m_FindStart;
		}
		
		public static void BeginLoadTimer()
		{
			m_LoadStart = m_LoadTimer.Elapsed.TotalSeconds;
		}
		
		public static void EndLoadTimer()
		{
			LoadTime += m_LoadTimer.Elapsed.TotalSeconds-m_LoadStart;
		}
		
		public static void BeginRenderTimer()
		{
			m_RenderStart = m_RenderTimer.Elapsed.TotalSeconds;
		}
		
		public static void EndRenderTimer()
		{
			RenderTime += m_RenderTimer.Elapsed.TotalSeconds-m_RenderStart;
		}
		
		public static void BeginAnimationTimer()
		{
			m_AnimationStart = m_AnimationTimer.Elapsed.TotalSeconds;
		}
		
		public static void EndAnimationTimer()
		{
			AnimationTime += m_AnimationTimer.Elapsed.TotalSeconds-m_AnimationStart;
		}
		
		public static void BeginMenuTimer()
		{
			m_MenuStart = m_MenuTimer.Elapsed.TotalSeconds;
		}
		
		public static void EndMenuTimer()
		{
			MenuTime += m_MenuTimer.Elapsed.TotalSeconds-m_MenuStart;
		}
	}
}
