using System;
using System.IO;
using UnityEngine;
using Xunit;

// The host is one set of statics, as Unity is, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jet.Tests
{
    /// <summary>Starts each test with an empty host; Log holds what was written to the console.</summary>
    public abstract class HostTest : IDisposable
    {
        private readonly TextWriter m_Console = Console.Out;
        protected readonly StringWriter Log = new StringWriter();

        protected HostTest()
        {
            UnityHost.Reset();
            Time.deltaTime = 1.0f / 60.0f;
            Input.touches = new Touch[0];
            Console.SetOut(Log);
        }

        public void Dispose()
        {
            Console.SetOut(m_Console);
        }

        /// <summary>The boot scene's MenuRoot with the renderer wired in, started.</summary>
        protected static UnitySpriteRenderer StartMenuRoot()
        {
            GameObject go = new GameObject("MenuRoot");
            UnitySpriteRenderer renderer = go.AddComponent<UnitySpriteRenderer>();
            go.AddComponent<MenuRoot>().m_SpriteRenderer = renderer;
            UnityHost.RunFrame();
            return renderer;
        }

        protected static Touch Finger(int id, TouchPhase phase, float x, float y)
        {
            Touch t = new Touch();
            t.fingerId = id;
            t.phase = phase;
            t.position = new Vector2(x, y);
            return t;
        }
    }
}
