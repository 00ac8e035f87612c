/*
 * Puts a Jet2dParticleSystem inside an SVG entity so particle effects live in the SVG scene. Most
 * methods pass straight through to the owned system. Render is the only place the system advances:
 * it sets the system's root offset to the entity's world position, steps it by the frame's delta
 * time and draws it with the menu root's sprite renderer. Particles therefore move only on frames
 * where this entity is rendered and visible.
 */
using UnityEngine;

namespace Jet.SVG
{
    public class SVGParticleSystem : SVGEntity
    {
        Jet2dParticleSystem m_ParticleSystem = new Jet2dParticleSystem();

        public SVGParticleSystem() { }
        public SVGParticleSystem(SVGParticleSystem copy)
        {
            // Builds a new system from the source's system, so the two entities do not share one
            // particle state.
            m_ParticleSystem = new Jet2dParticleSystem(copy.m_ParticleSystem);
        }

        public void EnableAllEmitters(bool enable)
        {
            m_ParticleSystem.EnableAllEmitters(enable);
        }

        public int GetNumActiveParticles()
        {
            return m_ParticleSystem.GetNumActiveParticles();
        }

        public override void LiveEditorCallback()
        {
            base.LiveEditorCallback();
        }

        public override void Render()
        {
            base.Render();
            // Returning before Update means a hidden entity's particles freeze instead of
            // simulating off screen.
            if (IsVisible() == false)
                return;

            Vector2 pos;
            pos.x = GetWorldPosition().x;
            pos.y = GetWorldPosition().y;
            m_ParticleSystem.SetRootOffset(pos);
            m_ParticleSystem.Update(Time.deltaTime);
            m_ParticleSystem.Render(MenuRoot.Instance().GetSpriteRenderer());
        }

        public void ClearAllParticles()
        {
            m_ParticleSystem.ClearAllParticles();
        }

        public Jet2dParticleEmitter CreateEmitter(string texturePath, bool useRawPath)
        {
            return m_ParticleSystem.CreateEmitter(texturePath, useRawPath);
        }

        public void RemoveEmitter(Jet2dParticleEmitter emitter)
        {
            m_ParticleSystem.RemoveEmitter(emitter);
        }

        public void Trigger()
        {
            m_ParticleSystem.TriggerEmitters();
        }

        public void LoadSystem(string path)
        {
            m_ParticleSystem.LoadSystem(path, false);
        }

        public bool HasActiveParticles()
        {
            // Answers from the system's active-emitter check, not from the particle count that
            // GetNumActiveParticles reads.
            return m_ParticleSystem.HasActiveEmitters();
        }
    }
}
