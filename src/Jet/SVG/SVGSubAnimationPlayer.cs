/*
 * Drives one SVGAnimationPlayer through a queue of sequences, each with its own loop count, play
 * rate, hold flag and start delay. Callers queue or replace sequences with QueueSequence and
 * PlaySequence, then call Animate each frame. Animate starts the current entry once its delay runs
 * out, advances the player, and drops the entry when it stops or has looped enough. The other
 * methods pass through to the wrapped player or adjust the current entry.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Jet.SVG
{
    public class SVGSubAnimationPlayer
    {
        SVGAnimationPlayer m_AnimationPlayer = new SVGAnimationPlayer();
        /// <summary>
        /// The last element is the entry playing or waiting out its delay, and index 0 is the most
        /// recently queued one.
        /// </summary>
        List<AnimationQueueInfo> m_AnimInfo = new List<AnimationQueueInfo>();

        /// <summary>
        /// Settings copied from the QueueSequence arguments. Animate counts delay down in place,
        /// and SetPlayRate and StopLooping can change rate and loopCount later.
        /// </summary>
        class AnimationQueueInfo
        {
            public SVGAnimation<SVGAnimationFrame> anim;
            public int loopCount;
            public float rate;
            public float delay;
			public bool hold;
        }

        public SVGSubAnimationPlayer(SVGAnimationResource Resource, SVGHierarchy Hierarchy)
        {
            m_AnimationPlayer.SetAnimationResource(Resource);
            m_AnimationPlayer.SetHierarchy(Hierarchy);
        }

        public void Animate(float delta)
        {
            if (!m_AnimationPlayer.IsPlaying() && m_AnimInfo.Count > 0)
            {
                var animInfo = m_AnimInfo.Last();
                // The delay only counts down while the player is idle. For example, delay 0.5 with
                // delta 0.2 leaves 0.3, then 0.1, then -0.1, so the sequence starts on the third
                // call.
                if ((animInfo.delay -= delta) <= 0.0f)
                {
                    m_AnimationPlayer.PlaySequence(animInfo.anim);
                    // A negative rate plays backwards, so the time is moved to the end of the
                    // sequence first.
                    if (animInfo.rate < 0)
                    {
                        SetNormalizedAnimFrame(1.0f);
                    }
                    // Any nonzero loopCount turns looping on. A negative one never passes the
                    // count check below, so it loops until StopLooping sets it to zero.
                    m_AnimationPlayer.Looping(animInfo.loopCount == 0 ? false : true);
                    m_AnimationPlayer.SetPlayRate(animInfo.rate);
                }
            }

            m_AnimationPlayer.Animate(delta);

            if (m_AnimInfo.Count > 0)
            {
                var animInfo = m_AnimInfo.Last();
                // A stopped player with the delay already spent means the entry has run its
                // course.
                if (!m_AnimationPlayer.IsPlaying() && animInfo.delay <= 0.0f)
                {
					// A held entry is kept while it is the only one, so Finished stays false. Once
					// another sequence is queued, it falls through to the loopCount check like any
					// other entry.
					if(animInfo.hold && m_AnimInfo.Count == 1)
					{
						m_AnimationPlayer.Hold();
					}
					else if (animInfo.loopCount == 0)
					{
						m_AnimInfo.RemoveAt(m_AnimInfo.Count - 1);
					}
                }
                else if(m_AnimationPlayer.Looped() && animInfo.loopCount > 0 && 
                    m_AnimationPlayer.LoopCount() >= animInfo.loopCount)
                {
                    // Reached while still playing: once the player reports at least loopCount
                    // loops, the entry is stopped and dropped, so the next Animate call starts the
                    // following one.
                    m_AnimationPlayer.Stop();
                    m_AnimInfo.RemoveAt(m_AnimInfo.Count - 1);
                }
            }
        }

        public void UpdateHierarchy()
        {
            m_AnimationPlayer.UpdateHierarchy();
        }

        public void Stop()
        {
            m_AnimationPlayer.Stop();
            m_AnimInfo.Clear();
        }

        /// <summary>
        /// Compares by name against every entry, including the current one.
        /// </summary>
        public bool IsSequenceInQueue(string name)
        {
            bool found = false;
            for(int i = 0; i < m_AnimInfo.Count; i++)
            {
                if (m_AnimInfo[i].anim.GetName() == name)
                {
                    found = true;
                    break;
                }
            }

            return found;
        }

        public void PlaySequence(string Name, int loopCount = 0,
            float rate = 1.0f, bool hold = false, float delay = 0.0f)
        {
            var anim = m_AnimationPlayer.GetAnimationResource().FindSequence(Name);
            PlaySequence(anim, loopCount, rate, hold, delay);
        }

        public void PlaySequence(int id, int loopCount = 0,
            float rate = 1.0f, bool hold = false, float delay = 0.0f)
        {
            var anim = m_AnimationPlayer.GetAnimationResource().GetSequence(id);
            PlaySequence(anim, loopCount, rate, hold, delay);
        }

        public void PlaySequence(SVGAnimation<SVGAnimationFrame> anim, int loopCount = 0,
            float rate = 1.0f, bool hold = false, float delay = 0.0f)
        {
            // Stopping and clearing first makes the given sequence the only entry, so it starts on
            // the next Animate call once its delay is spent.
            m_AnimationPlayer.Stop();
            m_AnimInfo.Clear();

            QueueSequence(anim, loopCount, rate, hold, delay);
        }

        public void ClearSequenceQueue()
        {
            // Keeps the entry currently playing, which is the last element, and drops everything
            // queued to play after it, which sits before it in the list.
            while (m_AnimInfo.Count > 1)
            {
                m_AnimInfo.RemoveAt(0);
            }
        }

        public void QueueSequence(string Name, int loopCount = 0,
            float rate = 1.0f, bool hold = false, float delay = 0.0f)
        {
            var anim = m_AnimationPlayer.GetAnimationResource().FindSequence(Name);
            QueueSequence(anim, loopCount, rate, hold, delay);
        }

        public void QueueSequence(int id, int loopCount = 0,
            float rate = 1.0f, bool hold = false, float delay = 0.0f)
        {
            var anim = m_AnimationPlayer.GetAnimationResource().GetSequence(id);
            QueueSequence(anim, loopCount, rate, hold, delay);
        }

        public void QueueSequence(SVGAnimation<SVGAnimationFrame> Anim, int loopCount = 0,
            float rate = 1.0f, bool hold = false, float delay = 0.0f)
        {
            AnimationQueueInfo animInfo = new AnimationQueueInfo();
            animInfo.anim = Anim;
            animInfo.loopCount = loopCount;
            animInfo.rate = rate;
			animInfo.hold = hold;
            animInfo.delay = delay;
            // Inserting at the front keeps the current entry at the end, so entries play in the
            // order they were queued.
            m_AnimInfo.Insert(0, animInfo);
        }

        public int GetQueueLength()
        {
            return m_AnimInfo.Count;
        }

        public SVGAnimation<SVGAnimationFrame> GetCurrentSequence()
        {
            return m_AnimationPlayer.GetCurrentSequence();
        }

        public float GetSequenceLength()
        {
            return m_AnimationPlayer.GetSequenceLength();
        }

        public float GetSequenceTime()
        {
            return m_AnimationPlayer.GetSequenceTime();
        }

        public void SetTime(float time)
        {
            float length = m_AnimationPlayer.GetSequenceLength();
            // Clamps to the range from zero to the sequence length before seeking.
            if (time < 0f)
            {
                time = 0f;
            }
            else if (time > length)
            {
                time = length;
            }
            m_AnimationPlayer.SetSequenceTime(time);
        }

        public void SetNormalizedAnimFrame(float pos)
        {
            if (pos < 0f)
            {
                pos = 0f;
            }
            else if (pos > 1f)
            {
                pos = 1f;
            }
            // For example, pos 1.5 is clamped to 1, which seeks to the full sequence length.
            float length = m_AnimationPlayer.GetSequenceLength();
            m_AnimationPlayer.SetSequenceTime(pos * length);
        }

        public float GetNormalizedAnimFrame()
        {
            return m_AnimationPlayer.GetSequenceTime() / m_AnimationPlayer.GetSequenceLength();
        }

        public void SetPlayRate(float rate)
        {
            if (m_AnimInfo.Count > 0)
            {
                var animInfo = m_AnimInfo.Last();
                // The stored rate matters if the entry has not started yet, since Animate applies
                // it when starting.
                animInfo.rate = rate;
            }
            m_AnimationPlayer.SetPlayRate(rate);
        }

        public float GetPlayRate()
        {
            return m_AnimationPlayer.GetPlayRate();
        }

        public void SetQuantized(bool quantized)
        {
            m_AnimationPlayer.SetQuantized(quantized);
        }

        public bool GetQuantized()
        {
            return m_AnimationPlayer.GetQuantized();
        }

        public bool Finished()
        {
            // A held last entry is never removed, which keeps this false.
            return m_AnimInfo.Count == 0;
        }

        public void StopLooping()
        {
            if (m_AnimInfo.Count > 0)
            {
                var animInfo = m_AnimInfo.Last();
                // With loopCount zero, Animate removes the entry once the player stops at the end
                // of its current pass.
                animInfo.loopCount = 0;
            }
            m_AnimationPlayer.Looping(false);
        }

        public bool IsLooping()
        {
            return m_AnimationPlayer.Looping();
        }

        public int LoopCount()
        {
            return m_AnimationPlayer.LoopCount();
        }

        public SVGAnimationPlayer GetSVGAnimationPlayer()
        {
            return m_AnimationPlayer;
        }
    }
}
