/*
 * Tests an SVGParticleSystem placed as the child of a parent entity. Each test sets up emitters,
 * either loaded from the shipped "Particles/Sparks" asset or created and tuned directly. Tests
 * then call Trigger for bursts and step quarter-second frames through Frame. They check live
 * particle counts on the system and the sprites read back from the menu renderer. Every test
 * shares the renderer, the system and the fixed frame time set up by the constructor.
 */
using System.Collections.Generic;
using Jet.SVG;
using UnityEngine;
using Xunit;

namespace Jet.Tests
{
    /// <summary>An SVGParticleSystem at world (100, 200), below a parent at (100, 0); frames a quarter second.</summary>
    public class ParticleTests : HostTest
    {
        /// <summary>
        /// Collects every sprite the system submits when it renders; Frame reads the list back from
        /// here.
        /// </summary>
        private readonly UnitySpriteRenderer m_Renderer = StartMenuRoot();
        private readonly SVGParticleSystem m_System = new SVGParticleSystem();

        public ParticleTests()
        {
            // Every expected distance and count scales with this: a particle moves speed × 0.25
            // per frame, and a 1 s life lasts 4 frames.
            Time.deltaTime = 0.25f;
            SVGEntity parent = new SVGEntity();
            parent.SetPosition(new Vector4(100, 0));
            parent.AddChild(m_System);
            m_System.SetPosition(new Vector4(0, 200));
        }

        /// <summary>One frame in which the entity renders, and so steps, once; the sprites it submitted.</summary>
        private List<SDSSpriteRenderer.Sprite> Frame()
        {
            UnityHost.RunFrame();
            m_System.Render();
            return m_Renderer.GetSprites();
        }

        private static Vector2 Centre(SDSSpriteRenderer.Sprite s)
        {
            // verts[0] and verts[3] are opposite corners, so their midpoint is the centre; (120,
            // 195) and (130, 205) give (125, 200).
            return (s.m_verts[0] + s.m_verts[3]) / 2;
        }

        [Fact]
        public void ShippedSparksBurstOnTriggerDrawAtTheEntityAndDieAfterTheirLife()
        {
            m_System.LoadSystem("Particles/Sparks");
            m_System.Trigger();
            // Trigger releases the burst at once, before any frame runs, so all 8 already count as
            // active.
            Assert.Equal(8, m_System.GetNumActiveParticles());
            List<SDSSpriteRenderer.Sprite> sprites = Frame();
            // The burst has flown 25 units within 30 degrees of +y; the rate's 2 (10 a second) start at the entity.
            Assert.Equal(10, sprites.Count);
            int flown = 0;
            foreach (SDSSpriteRenderer.Sprite s in sprites)
            {
                Vector2 d = Centre(s) - new Vector2(100, 200);
                // Rate particles are born at the entity and have not moved yet, so any
                // displacement over 0.01 marks a burst particle.
                if (d.magnitude > 0.01f)
                {
                    flown++;
                    Assert.Equal(25, d.magnitude, 3);
                    // A direction at most 30° from +y keeps y at least 25 · cos 30° ≈ 21.65 of the
                    // 25 units.
                    Assert.True(d.y >= 25 * Mathf.Cos(30 * Mathf.Deg2Rad) - 0.01f);
                }
                // Opposite corners 16 apart in x: every spark, burst or rate, draws 16 wide.
                Assert.Equal(16, s.m_verts[3].x - s.m_verts[0].x, 3);
            }
            Assert.Equal(8, flown);

            // A life of 1 second: the burst goes in the 4th frame after it, the rate's pair in the 5th.
            m_System.EnableAllEmitters(false);
            Frame();
            Assert.Equal(10, Frame().Count);
            Assert.Equal(2, Frame().Count);
            Assert.Empty(Frame());
            // The count is checked too, so the particles are gone and not merely undrawn.
            Assert.Equal(0, m_System.GetNumActiveParticles());
        }

        [Fact]
        public void ParticlesDrawAtTheRootPlusTheirPositionWithTheEmittersTexture()
        {
            // With false the name is a texture-page mapping, and with true it is a texture path;
            // an unknown page name gives null.
            Jet2dParticleEmitter page = m_System.CreateEmitter("Spark", false);
            Jet2dParticleEmitter raw = m_System.CreateEmitter("SVG/PNG/Glow", true);
            Assert.Null(m_System.CreateEmitter("Nothing", false));
            foreach (Jet2dParticleEmitter e in new[] { page, raw })
            {
                e.m_Burst = 1;
                e.m_Life = 1;
                e.m_Speed = 100;
                e.m_Size = 10;
            }
            // Direction is in degrees: the page emitter, left at its default, moves along +x, and
            // 90 sends the raw one along +y.
            raw.m_Direction = 90;
            m_System.Trigger();
            List<SDSSpriteRenderer.Sprite> sprites = Frame();

            Assert.Equal(2, sprites.Count);
            // Sprites come in emitter-creation order. Page particle: (100, 200) plus 100 × 0.25 =
            // 25 along x gives centre (125, 200), and size 10 puts the corners 5 either side.
            Assert.Equal(new Vector3(120, 195, 0), sprites[0].m_verts[0]);
            Assert.Equal(new Vector3(130, 205, 0), sprites[0].m_verts[3]);
            Assert.Same(MenuRoot.Instance().GetTexturePages().GetTextureMapping("Spark").m_TexturePageRef.m_Material, sprites[0].m_material);
            Assert.Equal(new Vector2(0.75f, 0.25f), sprites[0].m_texCoords[1]);
            // The raw particle moves 25 along +y. Its raw texture is used whole, so its far UV is
            // (1, 1), unlike the page region's (0.75, 0.25).
            Assert.Equal(new Vector2(100, 225), Centre(sprites[1]));
            Assert.Equal(32, sprites[1].m_material.mainTexture.width);
            Assert.Equal(new Vector2(1, 1), sprites[1].m_texCoords[1]);
        }

        [Fact]
        public void DisabledEmittersEmitNothingAndAreNotActive()
        {
            m_System.LoadSystem("Particles/Sparks");
            // HasActiveParticles reports enabled emitters, not live particles: it is true here
            // with none alive.
            Assert.True(m_System.HasActiveParticles());
            Assert.Equal(0, m_System.GetNumActiveParticles());
            m_System.EnableAllEmitters(false);
            Assert.False(m_System.HasActiveParticles());
            // Triggering while disabled emits nothing, and neither following frame draws.
            m_System.Trigger();
            Frame();
            Assert.Empty(Frame());

            m_System.EnableAllEmitters(true);
            Assert.True(m_System.HasActiveParticles());
            // Once re-enabled, only the rate's 2 per 0.25 s frame appear; the earlier trigger left
            // no burst to release.
            Assert.Equal(2, Frame().Count);
        }

        [Fact]
        public void ClearingEmptiesAndRemovingOrCreatingEmittersChangesWhatEmits()
        {
            // A system with no emitters is not active.
            Assert.False(m_System.HasActiveParticles());
            Jet2dParticleEmitter a = m_System.CreateEmitter("Spark", false);
            Jet2dParticleEmitter b = m_System.CreateEmitter("Ring", false);
            a.m_Burst = 2;
            b.m_Burst = 3;
            a.m_Life = b.m_Life = 1;
            Assert.True(m_System.HasActiveParticles());
            m_System.Trigger();
            // Both bursts arrive on Trigger: 2 + 3 = 5.
            Assert.Equal(5, m_System.GetNumActiveParticles());
            m_System.ClearAllParticles();
            Assert.Equal(0, m_System.GetNumActiveParticles());
            // Cleared particles are not drawn, and with no rate set the frame adds none either.
            Assert.Empty(Frame());

            m_System.RemoveEmitter(a);
            m_System.Trigger();
            // Only b remains, so a trigger yields just its 3.
            Assert.Equal(3, Frame().Count);
            m_System.RemoveEmitter(b);
            // Removing an emitter also removes its live particles, and with no emitters left the
            // system is inactive.
            Assert.Equal(0, m_System.GetNumActiveParticles());
            Assert.False(m_System.HasActiveParticles());
        }
    }
}
