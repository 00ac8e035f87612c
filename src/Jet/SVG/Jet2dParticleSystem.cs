using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Jet.SVG
{
	/// <summary>
	/// Emitters whose particles are drawn around one root offset. A system file (LoadSystem, path
	/// under the asset manager root without its extension) holds a line an emitter:
	/// "emitter texture rate burst life speed direction spread size r g b a" - the texture's name on
	/// the texture pages (its path, as for CreateEmitter, when loaded with useRawPath), particles a
	/// second while enabled, particles a trigger, seconds a particle lives, units a second it moves,
	/// its heading in degrees (0 along +x, 90 along +y), the width in degrees of the fan about that
	/// heading each particle's own is picked from at random, the side of its square and its colour
	/// in 0..1. Lines starting with # are comments.
	/// </summary>
	public class Jet2dParticleSystem
	{
		private List<Jet2dParticleEmitter>	m_Emitters = new List<Jet2dParticleEmitter>();
		private Vector2						m_RootOffset;

		public Jet2dParticleSystem() { }

		/// <summary>
		/// Its own emitters with the copy's settings, and none of its particles.
		/// </summary>
		public Jet2dParticleSystem( Jet2dParticleSystem copy )
		{
			foreach (Jet2dParticleEmitter emitter in copy.m_Emitters)
				m_Emitters.Add(emitter.Copy());
		}

		/// <summary>
		/// A disabled emitter emits nothing, neither at its rate nor on a trigger.
		/// </summary>
		public void EnableAllEmitters( bool enable )
		{
			foreach (Jet2dParticleEmitter emitter in m_Emitters)
				emitter.m_Enabled = enable;
		}

		public int GetNumActiveParticles()
		{
			int count = 0;
			foreach (Jet2dParticleEmitter emitter in m_Emitters)
				count += emitter.m_Particles.Count;
			return count;
		}

		/// <summary>
		/// Where particles are drawn from: each at this offset plus its own position.
		/// </summary>
		public void SetRootOffset( Vector2 offset )
		{
			m_RootOffset = offset;
		}

		/// <summary>
		/// Moves and ages the particles by dt seconds, drops those at the end of their life, then
		/// emits what the enabled emitters' rates owe.
		/// </summary>
		public void Update( float dt )
		{
			foreach (Jet2dParticleEmitter emitter in m_Emitters)
				emitter.Update(dt);
		}

		/// <summary>
		/// Submits one sprite a live particle.
		/// </summary>
		public void Render( SDSSpriteRenderer renderer )
		{
			foreach (Jet2dParticleEmitter emitter in m_Emitters)
				emitter.Render(renderer, m_RootOffset);
		}

		public void ClearAllParticles()
		{
			foreach (Jet2dParticleEmitter emitter in m_Emitters)
				emitter.m_Particles.Clear();
		}

		/// <summary>
		/// An enabled emitter, every setting zero but a white colour, drawing the image of that name
		/// on the texture pages, or with useRawPath the texture at that path under the asset manager
		/// root (without its extension); null, with an error logged, when there is no such texture.
		/// </summary>
		public Jet2dParticleEmitter CreateEmitter( string texturePath, bool useRawPath )
		{
			Jet2dParticleEmitter emitter = new Jet2dParticleEmitter();
			if (useRawPath)
			{
				Texture2D t = PlatformUtils.LoadResource(EngineConfig.ASSET_MANAGER_ROOT + texturePath, typeof(Texture2D)) as Texture2D;
				if (t != null)
				{
					emitter.m_Material = new Material(Shader.Find("Custom/SpriteShader"));
					emitter.m_Material.SetTexture("_MainTex", t);
					emitter.m_UVRange = new Vector4(0, 0, 1, 1);
				}
			}
			else
			{
				TexturePageLoader.TextureMapping mapping = MenuRoot.Instance().GetTexturePages().GetTextureMapping(texturePath);
				if (mapping != null)
				{
					emitter.m_Material = mapping.m_TexturePageRef.m_Material;
					emitter.m_UVRange = mapping.m_UVRange;
				}
			}
			if (emitter.m_Material == null)
			{
				Debug.LogError("Particle texture not found: " + texturePath);
				return null;
			}
			m_Emitters.Add(emitter);
			return emitter;
		}

		/// <summary>
		/// Its particles go with it.
		/// </summary>
		public void RemoveEmitter( Jet2dParticleEmitter emitter )
		{
			m_Emitters.Remove(emitter);
		}

		/// <summary>
		/// Each enabled emitter emits its burst now.
		/// </summary>
		public void TriggerEmitters()
		{
			foreach (Jet2dParticleEmitter emitter in m_Emitters)
				emitter.Trigger();
		}

		/// <summary>
		/// Replaces the emitters with the file's (see the class summary); none, with an error
		/// logged, when the file is missing.
		/// </summary>
		public void LoadSystem( string path, bool useRawPath )
		{
			m_Emitters.Clear();
			string text = PlatformUtils.LoadAssetText(path);
			if (text == null)
			{
				Debug.LogError("Particle system not found: " + path);
				return;
			}
			foreach (string line in text.Split('\n'))
			{
				string[] f = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
				Jet2dParticleEmitter e = (f.Length > 0 && f[0] == "emitter") ? CreateEmitter(f[1], useRawPath) : null;
				if (e == null)
					continue;
				e.m_Rate = Number(f[2]);
				e.m_Burst = (int)Number(f[3]);
				e.m_Life = Number(f[4]);
				e.m_Speed = Number(f[5]);
				e.m_Direction = Number(f[6]);
				e.m_Spread = Number(f[7]);
				e.m_Size = Number(f[8]);
				e.m_Colour = new Color(Number(f[9]), Number(f[10]), Number(f[11]), Number(f[12]));
			}
		}

		private static float Number( string s )
		{
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// True while any emitter is enabled, whether or not it has particles alive.
		/// </summary>
		public bool HasActiveEmitters()
		{
			foreach (Jet2dParticleEmitter emitter in m_Emitters)
			{
				if (emitter.m_Enabled)
					return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Emits square particles at the system's root: m_Rate a second while enabled and m_Burst on a
	/// trigger, each leaving at m_Speed along a heading picked at random within m_Spread degrees
	/// about m_Direction, and drops each m_Life seconds after it was emitted. The settings are those
	/// of a system file's emitter line.
	/// </summary>
	public class Jet2dParticleEmitter
	{
		internal class Particle
		{
			public Vector2	m_Position;
			public Vector2	m_Velocity;
			public float	m_Age;
		}

		public float	m_Rate;
		public int		m_Burst;
		public float	m_Life;
		public float	m_Speed;
		public float	m_Direction;
		public float	m_Spread;
		public float	m_Size;
		public Color	m_Colour = Color.white;

		internal bool			m_Enabled = true;
		internal Material		m_Material;
		internal Vector4		m_UVRange;		// x, y, width, height
		internal List<Particle>	m_Particles = new List<Particle>();
		private float			m_RateOwed;		// the part of a particle the rate has earned so far

		private static System.Random s_Random = new System.Random();

		/// <summary>
		/// The same settings and texture, with no particles.
		/// </summary>
		internal Jet2dParticleEmitter Copy()
		{
			Jet2dParticleEmitter copy = (Jet2dParticleEmitter)MemberwiseClone();
			copy.m_Particles = new List<Particle>();
			copy.m_RateOwed = 0;
			return copy;
		}

		internal void Trigger()
		{
			if (m_Enabled)
				Emit(m_Burst);
		}

		internal void Update( float dt )
		{
			foreach (Particle p in m_Particles)
			{
				p.m_Position += p.m_Velocity * dt;
				p.m_Age += dt;
			}
			m_Particles.RemoveAll(p => p.m_Age >= m_Life);
			if (m_Enabled)
			{
				m_RateOwed += m_Rate * dt;
				int count = (int)m_RateOwed;
				m_RateOwed -= count;
				Emit(count);
			}
		}

		/// <summary>
		/// New particles start at the root.
		/// </summary>
		private void Emit( int count )
		{
			for (int i = 0; i < count; i++)
			{
				float heading = (m_Direction + m_Spread * ((float)s_Random.NextDouble() - 0.5f)) * Mathf.Deg2Rad;
				Particle p = new Particle();
				p.m_Velocity = new Vector2(Mathf.Cos(heading), Mathf.Sin(heading)) * m_Speed;
				m_Particles.Add(p);
			}
		}

		internal void Render( SDSSpriteRenderer renderer, Vector2 offset )
		{
			float half = m_Size * 0.5f;
			foreach (Particle p in m_Particles)
			{
				Vector2 c = offset + p.m_Position;
				SDSSpriteRenderer.Sprite sprite = new SDSSpriteRenderer.Sprite();
				// bottom-left, bottom-right, top-left, top-right, the order the renderer reads
				sprite.SetVerts(new Vector3[] { new Vector3(c.x - half, c.y - half), new Vector3(c.x + half, c.y - half), new Vector3(c.x - half, c.y + half), new Vector3(c.x + half, c.y + half) });
				sprite.SetTextureUV(new Vector2(m_UVRange.x, m_UVRange.y), new Vector2(m_UVRange.x + m_UVRange.z, m_UVRange.y + m_UVRange.w));
				sprite.SetMaterial(m_Material);
				sprite.SetColor(m_Colour);
				renderer.SubmitSprite(sprite);
			}
		}
	}
}
