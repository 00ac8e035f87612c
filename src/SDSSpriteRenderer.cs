/*
 * Base renderer component that defines the Sprite record and a virtual sprite API. Every method
 * here only logs an error, so a subclass must override each one it relies on. Sprite holds a
 * four-vertex quad, two texture coordinates, a material, an RGBA colour stored as a Vector4, a
 * clip vector, a depth and two flags.
 */
using UnityEngine;

public class SDSSpriteRenderer : MonoBehaviour {

    public class Sprite
    {
        /// <summary>
        /// Fixed at four entries. SetVerts copies element by element, so an input longer than four
        /// throws, and a shorter one leaves the remaining vertices unchanged.
        /// </summary>
        public Vector3[] m_verts = new Vector3[4];
        /// <summary>
        /// Fixed at two entries. The array overload of SetTextureUV throws on more than two.
        /// </summary>
        public Vector2[] m_texCoords = new Vector2[2];
        public Material  m_material;
        /// <summary>
        /// Defaults to opaque white (1,1,1,1). SetColor writes r, g, b and a into x, y, z and w.
        /// </summary>
        public Vector4   m_color = new Vector4(1,1,1,1);
        public Vector4   m_Clip = new Vector4();
        public float     m_depth;

        public bool      m_UseRenderOffset;
        public bool      m_UseA8Rendering;

        public Sprite()
        {}

        /// <summary>
        /// Copies the given arrays into the sprite's own arrays rather than keeping them, so later
        /// edits by the caller do not reach the sprite.
        /// </summary>
        public Sprite(Vector3[] verts, Vector2[] texCoords, Material mat, float depth = 0)
        {
            this.SetVerts(verts);
            this.SetTextureUV(texCoords);
            this.SetDepth(depth);
            this.SetMaterial(mat);
        }

        public void SetVerts(Vector3[] verts)
        {
            for(int i = 0; i < verts.Length; ++i) {
                m_verts[i] = verts[i];
            }
        }

        public void SetTextureUV(Vector2[] texCoords)
        {
            for (int i = 0; i < texCoords.Length; ++i) {
                m_texCoords[i] = texCoords[i];
            }
        }

        public void SetTextureUV(Vector2 texCoords0, Vector2 texCoords1)
        {
            m_texCoords[0] = texCoords0;
            m_texCoords[1] = texCoords1;
        }

        public void SetMaterial(Material mat)
        {
            m_material = mat;
        }

        public void SetDepth(float depth)
        {
            m_depth = depth;
        }

        public void SetColor(Color color)
        {
            m_color.x = color.r;
            m_color.y = color.g;
            m_color.z = color.b;
            m_color.w = color.a;
        }
    }

    /// <summary>
    /// The default implementations log and return, so a sprite submitted to this base class is
    /// never drawn.
    /// </summary>
    public virtual void SubmitSprite(Sprite sprite)
    {
        Jet.Debug.LogError("Not supported in this implementation");
    }

    public virtual void QueueSprite(Sprite sprite)
    {
        Jet.Debug.LogError("Not supported in this implementation");
    }

    public virtual void FlushQueuedSprites()
    {
        Jet.Debug.LogError("Not supported in this implementation");
    }

    public virtual void ClearSprites()
    {
        Jet.Debug.LogError("Not supported in this implementation");
    }

    public virtual void ApplyClip(Vector4 clip)
    {
        Jet.Debug.LogError("Not supported in this implementation");
    }
    
    public virtual void ResetDuplicateMaterials()
    {
        Jet.Debug.LogError("Not supported in this implementation");
    }



}
