using UnityEngine;

namespace Jet.SVG
{
    /// <summary>
    /// Lightweight class which just contains pos/rot information and a dirty flag
    /// <remarks>
    /// All other purposes must copy data from this - not inherit from it
    /// </remarks>
    /// </summary>
    public class SVGTransform
    {
        /// <summary>
        /// Vector4 and Quaternion are structs, so GetPos and GetRot hand out copies and only SetPos
        /// or SetRot change this transform.
        /// </summary>
        protected Vector4 m_Pos = new Vector4();
        protected Quaternion m_Rot = Quaternion.identity;

        /// <summary>
        /// Starts true, so a new transform counts as changed until Clean is called.
        /// </summary>
        protected bool m_Dirty = true;

        public SVGTransform()
        {
        }

        /// <summary>
        /// Copies position and rotation but not the flag; the copy always starts dirty.
        /// </summary>
        public SVGTransform(SVGTransform t)
        {
            m_Pos = t.GetPos();
            m_Rot = t.GetRot();
        }

        /// <summary>
        /// SetPos and SetRot both go through Touch, so an override sees every change.
        /// </summary>
        public virtual void Touch()
        {
           m_Dirty = true;
        }

        public void Clean()
        {
            m_Dirty = false;
        }

        public bool IsDirty()
        {
            return m_Dirty;
        }

        public void SetPos(Vector4 pos)
        {
            m_Pos = pos;
            Touch();
        }

        /// <summary>
        /// Get the current position
        /// </summary>
        public Vector4 GetPos()
        {
            return m_Pos;
        }

        public void SetRot(Quaternion q)
        {
            m_Rot = q;
            Touch();
        }

        public Quaternion GetRot()
        {
            return m_Rot;
        }
    }
}
