/*
 * Plays one sequence from an SVG animation resource and writes each animation node's frame values
 * onto a bound entity tree. A resource is attached, then a sequence is chosen by index, name or
 * object. Binding stamps matching entities with an animation id whose low 16 bits pick the
 * animation node. Animate advances the shared Animator and marks the player dirty, and
 * UpdateHierarchy then walks the bound tree once, copying position, rotation, scale, opacity and
 * group anchor from each bound node's output frame. The usual order per tick is Animate then
 * UpdateHierarchy, and the name-matching binds must run after a sequence is chosen because they
 * read its nodes.
 */
using UnityEngine;
using System;
using System.Linq;

namespace Jet.SVG
{
	public class SVGAnimationPlayer
	{
		// resource
		SVGAnimationResource		m_Animation;					// resource
		SVGGroup 					m_Hierarchy;					// owner hierarchy

		// animation state
		Animator<SVGAnimationFrame> m_Controller = new Animator <SVGAnimationFrame>(1);	// animation state machine
		bool						m_Playing = false;
		bool						m_Looping = true;
		bool						m_Complete = true;
		/// <summary>
		/// Every state change sets this. UpdateHierarchy skips its traversal while it is false and
		/// clears it after one pass.
		/// </summary>
		bool						m_Dirty = true;
		float						m_PlayRate = 1.0f;

		// state
		public SVGAnimationPlayer()
		{
		}

		public SVGAnimationPlayer( SVGAnimationResource resource )
		{
			// Selects sequence 0 of the resource as current, without starting playback.
			SetAnimationResource(resource);
		}

		~SVGAnimationPlayer()
		{
		}

		public void Reset()
		{
			m_Controller.Reset();
			m_Playing = false;
			m_Complete = true;
			m_Dirty = true;
		}

		public void SetDirty()
		{
			m_Dirty = true;
		}

		// resource
		public void SetAnimationResource( SVGAnimationResource resource )
		{
			m_Animation = resource;

			if (m_Animation != null)
			{
				// A non-null resource replaces the current sequence with its first one. A null
				// resource leaves the controller's current sequence as it was.
				SetSequence(m_Animation.GetSequence(0));
			}
		}

		public SVGAnimationResource GetAnimationResource()
		{
			return m_Animation;
		}

		// sequences
		public bool SetSequence(SVGAnimation<SVGAnimationFrame> animation)
		{
			// Takes any value, null included, and always returns true. The controller is reset so
			// the new sequence starts from its reset state.
			m_Controller.SetAnimation(animation);
			m_Controller.Reset();
			m_Dirty = true;
			return true;
		}

		public bool PlaySequence(SVGAnimation<SVGAnimationFrame> animation)
		{
			if (animation != null)
			{
				SetSequence(animation);
				Play();
				return true;
			}
			else
			{
				SetSequence(string.Empty);
			}
			return false;
		}

		public bool SetSequence(int i)
		{
			if (m_Animation != null)
			{
				int numSequences = m_Animation.GetNumSequences();
				// An index at or past the count fails and leaves the current sequence unchanged.
				if (i >= numSequences)
					return false;

				SVGAnimation<SVGAnimationFrame> animation = m_Animation.GetSequence(i);
				if (animation != null)
				{
					SetSequence(animation);
					return true;
				}
			}
			return false;
		}

		public bool SetSequence(string name)
		{
			if (m_Animation != null)
			{
				SVGAnimation<SVGAnimationFrame> animation = m_Animation.FindSequence(name);
				if (animation != null)
				{
					SetSequence(animation);
					return true;
				}
			}
			return false;
		}

		public bool PlaySequence(int i)
		{
			if (SetSequence(i))
			{
				Play();
				return true;
			}
			return false;
		}

		public bool PlaySequence(string name)
		{
			if (SetSequence(name))
			{
				Play();
				return true;
			}
			return false;
		}

		// play states
		public void Play()
		{
			m_Controller.SetTime(0.0f);
			m_Playing = true;
			m_Complete = false;
			m_Dirty = true;
		}

		/// <summary>
		/// Resumes from the current time, unlike Play, which rewinds to 0.
		/// </summary>
		public void Hold()
		{
			m_Playing = true;
			m_Complete = false;	// play to the end then stop
			m_Dirty = true;
		}

		/// <summary>
		/// Does not set dirty, so entities keep the last values written to them.
		/// </summary>
		public void Stop()
		{
			m_Playing = false;
			m_Complete = true;
		}

		public bool IsPlaying()
		{
			return m_Playing;
		}

		// play progress
		public void Looping(bool looping)
		{
			m_Looping = looping;
			// Clearing the loop count means a loop counted earlier cannot make Animate stop a
			// sequence that has just been made non-looping.
			m_Controller.ResetLoopCount();
		}

		public bool Looping()
		{
			return m_Looping;
		}

		public bool Looped()
		{
			return m_Controller.GetLoopCount() != 0;
		}

		public int LoopCount()
		{
			return m_Controller.GetLoopCount();
		}

		// play times
		public float GetSequenceTime()
		{
			return m_Controller.GetTime();
		}

		public void SetSequenceTime(float time)
		{
			m_Controller.SetTime(time);
			// Update follows SetTime so the node states match the new time before UpdateHierarchy
			// reads them. Animate does the same after it snaps a finished sequence.
			m_Controller.Update();
			m_Dirty = true;
		}

		public float GetSequenceLength()
		{
			return m_Controller.GetLength();
		}

		// play status
		public bool IsComplete()
		{
			// The checks run in order: no sequence, looping mode and zero length each count as
			// complete before m_Complete is consulted.
			if (m_Controller.GetAnimation() == null)
				return true;

			if (m_Looping)
			{
				return true;
			}

			if (GetSequenceLength() == 0)
			{
				return true;
			}

			return m_Complete;
		}

		// play rate
		public void SetPlayRate(float rate)
		{
			m_PlayRate = rate;
		}

		public float GetPlayRate()
		{
			return m_PlayRate;
		}

		// quantization
		public void SetQuantized(bool quantized)
		{
			m_Controller.SetQuantized(quantized);
		}

		public bool GetQuantized()
		{
			return m_Controller.GetQuantized();
		}

		// computed frames
		public SVGAnimation<SVGAnimationFrame> GetCurrentSequence()
		{
			return m_Controller.GetAnimation();
		}

		// hierarchy
		public void SetHierarchy(SVGHierarchy hierarchy)
		{
			// Only stores the tree. Unlike BindToHierarchy, it neither marks the player dirty nor
			// assigns animation ids.
			m_Hierarchy = hierarchy;
		}

		public void BindToHierarchy( SVGHierarchy hierarchy )
		{
			m_Hierarchy = hierarchy;
			m_Dirty = true;
			if (hierarchy != null)
			{
				// Both branches below read m_Animation, so a resource must be set before binding
				// to a non-null hierarchy.
				Debug.Assert(null != m_Animation, string.Empty);
				// Resources at version 2 or later that were not loaded through UIT are bound by
				// SVGResource. All others are matched by name against the current sequence's
				// nodes.
				if ( m_Animation.GetVersion() >= 2 && !m_Animation.IsLoadedUIT() )
				{
					SVGResource.BindHierarchyToAnimation(hierarchy,m_Animation);
				}
				else
				{
					SVGAnimation< SVGAnimationFrame > animation = m_Controller.GetAnimation();
					if ( animation != null )
					{
						int numHierarchyNodes = hierarchy.GetNumHierarchyNodes();
						int numAnimationNodes = animation.NumNodes();
						for( int i = 0; i < numAnimationNodes; i++ )
						{
							AnimNode<SVGAnimationFrame> node = animation.GetNode(i);
							string nodeName = node.GetName();
							for( int j = 0; j < numHierarchyNodes; j++ )
							{
								SVGEntity hierarchyNode = hierarchy.GetHierarchyNode(j);
								System.Type hierarchyType = hierarchyNode.GetType();
								//First bind groups to animation
								bool isGroup = hierarchyType == typeof(SVGGroup) || hierarchyType.IsSubclassOf( typeof(SVGGroup) );
								if ( isGroup || m_Animation.IsLoadedUIT() ) // UIT linked animations are always for ICON nodes (with k,d,f children)... 
								{
									if ( hierarchyNode.GetName() == nodeName )
									{
										int current = hierarchyNode.GetAnimationId();
										int boundTrack = current & 0xffff;
										// An entity is taken only if it is unbound or already
										// bound to this same track. An entity held by another
										// track is passed over and the search goes on, so two
										// same-named animation nodes can claim two same-named
										// entities. The break gives each animation node at most
										// one entity.
										if ( current == 0 || boundTrack == i )
										{
											// The high 16 bits keep the id non-zero even for track
											// 0, since 0 means unbound to UpdateEntity and UnBind.
											// For example, track 3 stores 0xffff0003, and masking
											// with 0xffff gives back 3.
											hierarchyNode.SetAnimationId( i | unchecked((int)0xffff0000) );
											break;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the first and last hierarchy indices of nodes whose parent-group chain reaches
		/// Group. Nodes lying between them are inside the range even if they are outside the group.
		/// When the group has no members, start is 0 and end is -1: an empty range.
		/// </summary>
		void GetHierarchyGroupRange( SVGGroup Group, SVGHierarchy Hierarchy, out int start, out int end )
		{
			int numNodes = Hierarchy.GetNumHierarchyNodes();
			start = end = -1;

			for( int i = 0; i < numNodes; i++ )
			{
				SVGEntity node = Hierarchy.GetHierarchyNode(i);
				SVGEntity parentGroup = node.GetParentGroup();
				while( parentGroup != null && parentGroup != Group ) parentGroup = parentGroup.Parent();

				if ( Group == parentGroup )
				{
					if ( start == -1 ) start = i;
					if ( end < i ) end = i;
				}
			}

			if ( start == -1 )
			{
				Debug.Assert(false, "Bind Failed.. no group members in hierarchy?!\n");
				start = 0;
				return;
			}
		}


		public void BindToGroup( SVGGroup Group, bool ignoreNames = false )
		{
			m_Hierarchy = Group;
			if ( m_Hierarchy != null )
			{
				SVGAnimation< SVGAnimationFrame > animation = m_Controller.GetAnimation();

				// The range indices are positions in the root's node list, so entities are fetched
				// from Root and not from the group.
				SVGHierarchy Root = m_Hierarchy.GetRoot();
				if ( animation != null )
				{
					int numNodes = animation.NumNodes();
					//start and end indice of hierarchy group
					int start = -1;
					int end = -1;
					GetHierarchyGroupRange( m_Hierarchy, Root, out start, out end );

					for( int i = 0; i < numNodes; i++ )
					{
						AnimNode<SVGAnimationFrame> node = animation.GetNode(i);
						string nodeName = node.GetName();
						bool found = false;

						for( int j = start; j <= end && !found; j++ )
						{
							SVGEntity entity = Root.GetHierarchyNode(j);
							System.Type entityType = entity.GetType();
							bool isGroup = entityType == typeof(SVGEntity) || entityType.IsSubclassOf( typeof(SVGEntity) );
							if ( isGroup )
							{
								if ( found == false && (entity.GetName() == nodeName || ignoreNames) )
								{
									entity.SetAnimationId( i | unchecked((int)0xffff0000) );
									found = true;
									// Moving start past the match makes later animation nodes
									// search only after it, so matches follow hierarchy order.
									// With ignoreNames, node 0 takes the first qualifying entity
									// in range and node 1 the next one after it.
									start = j + 1;
								}
							}
						}

						if ( !found && numNodes == 1 && Group != null ) // if animation is single node and we didn't find a node, then use ourselves as the node..
						{
							SVGEntity pivot = Group.GetPivot();
							if ( pivot == null )
							{
								//create the pivot
								pivot = Group.CreatePivot();
							}

							pivot.SetAnimationId( i | unchecked((int)0xffff0000) );
						}
					}
				}
			}

			m_Dirty = true;
		}

		public void UnBind()
		{
			// Clears ids on m_Hierarchy, on all its descendants, and also on its following
			// siblings, because the helper walks whole sibling chains.
			UnBind(m_Hierarchy);
		}

		void UnBind( SVGEntity entity )
		{
			while ( entity != null )
			{
				entity.SetAnimationId(0);

				SVGEntity child = entity.FirstChild();
				if ( child != null )
				{
					UnBind(child);
				}
				entity = entity.NextSibling();
			}
		}

		public void Animate( float delta )
		{
			if ( m_Playing )
			{
				// Only large steps are capped. With rate 2 and a delta of 0.05 under the cap, the
				// controller advances 0.1, and a negative rate plays backwards.
				delta = Mathf.Min(delta, EngineConfig.SVG_MAX_ANIMATION_DELTA);

				float deltaTime = delta * m_PlayRate;
				if ( deltaTime != 0 )
				{
					m_Controller.Advance(deltaTime);
				}
				// Dirty is set on every playing tick, even when the rate is zero.
				m_Dirty = true;
			}

			// A non-looping sequence that has wrapped at least once is pinned to its end, or to 0
			// when the rate is negative, and then stopped. The check sits outside the playing
			// branch but acts only while playing.
			if ( m_Controller.GetLoopCount() > 0 && m_Looping == false )
			{
				if ( m_Playing )
				{
					m_Controller.SetTime( m_PlayRate >= 0 ? m_Controller.GetLength() : 0 );
					m_Controller.Update();
					m_Playing = false;
					m_Complete = true;
					m_Dirty = true;
				}
			}
		}

		private void UpdateEntity( SVGEntity entity )
		{
			int animationId = entity.GetAnimationId();
			if ( animationId != 0 )
			{
				// state
				bool shouldUpdate = true;

				if ( shouldUpdate )
				{
					// The low 16 bits hold the animation node index written by the bind methods.
					int handle = animationId & 0xffff;

					SVGAnimation< SVGAnimationFrame > animation = m_Controller.GetAnimation();

					if ( animation != null )
					{
						//Render World could remap animation ids, we need to grab the correct id
						if ( animation.NumRemaps() > 0 )
						{
							handle = animation.GetRemap( handle );
						}
					}

					// A missing sequence, or a handle outside 0 to numNodes-1, leaves the entity
					// untouched.
					int numNodes = animation != null ? animation.NumNodes() : 0;
					if ( numNodes > 0 && handle >= 0 && handle < numNodes )
					{

						SVGAnimationFrame frame = m_Controller.GetState(handle).Output();

						// grab current state.
						Vector4 p = entity.GetPosition();
						Quaternion r = entity.GetRotation();
						Vector4 s = entity.GetScale();


						// position
						if ( p[0] != frame.m_Position[0] || p[1] != frame.m_Position[1] )
						{
							// Position and scale are compared and written only in x and y.
							entity.SetPosition( new Vector4(frame.m_Position[0], frame.m_Position[1]) );
						}
						// rotation
						// m_Rotation is in radians and Euler takes degrees, so π/2 becomes 90.
						// This quaternion is used only to decide whether the entity needs a new
						// rotation.
						Quaternion rot = Quaternion.Euler( 0.0f, 0.0f, frame.m_Rotation * 57.29578f );

						if ( r != rot)
						{
							entity.SetRotation( frame.m_Rotation );
						}

						// scale
						if ( s[0] != frame.m_Scale[0] || s[1] != frame.m_Scale[1] )
						{
							entity.SetScale( new Vector4(frame.m_Scale[0], frame.m_Scale[1], 1) );
						}
						// opacity
						Color color = entity.GetColour();
						// Only alpha comes from the frame, and the entity's own RGB is kept. The
						// colour is written on every update, without a comparison.
						color.a = frame.m_Colour.a;
						entity.SetColour( color );

						if ( entity.GetSVGEntityType() == SVGEntity.SVGEntityType.SVGEntityType_Group )
						{
							// special handling for groups
							SVGGroup group = entity as SVGGroup;

							// For groups, the frame's anchor moves the group's anchor node when
							// one exists.
							SVGEntity anchorNode = group.GetAnchor();
							if ( anchorNode != null )
							{
								Vector4 ap = anchorNode.GetPosition();
								if ( ap[0] != frame.m_Anchor[0] || ap[1] != frame.m_Anchor[1] )
								{
									anchorNode.SetPosition(new Vector4(frame.m_Anchor[0], frame.m_Anchor[1]));
								}
							}
						}
					}
				}
			}
		}

		public void UpdateHierarchy()
		{
			// Nothing is written until something sets dirty, so direct edits to entities remain
			// while the player is idle.
			if ( m_Dirty == false )
				return;

			SVGMetrics.BeginAnimationTimer();

			if ( m_Hierarchy != null )
			{
				Traverse( m_Hierarchy );
			}

			m_Dirty = false;

			SVGMetrics.EndAnimationTimer();
		}

		void Traverse( SVGEntity entity )
		{
			// Counts calls, one per sibling chain visited, not one per entity.
			SVGMetrics.AnimationTraversals++;
			while ( entity != null )
			{
				UpdateEntity(entity);

				SVGEntity child = entity.FirstChild();
				if ( child != null )
				{
					Traverse( child );
				}

				entity = entity.NextSibling();
			}
		}
	}



	// frame state
	public class SVGAnimationFrame
	{
		public float[]	m_Position = new float[2];
		public float[]	m_Anchor = new float[2];
		public float[]	m_Scale = new float[2];
		public float	m_Rotation;
		public Color	m_Colour;

		/// <summary>
		/// A frame built here has zero scale and a colour with all channels zero until SetIdentity
		/// or the setters fill it.
		/// </summary>
		public SVGAnimationFrame()
		{
		}

		/// <summary>
		/// Copies element by element into this frame's own arrays, so the two frames share no
		/// arrays.
		/// </summary>
		public SVGAnimationFrame(SVGAnimationFrame copy)
		{
			m_Position[0] = copy.m_Position[0];
			m_Position[1] = copy.m_Position[1];
			m_Anchor[0] = copy.m_Anchor[0];
			m_Anchor[1] = copy.m_Anchor[1];
			m_Scale[0] = copy.m_Scale[0];
			m_Scale[1] = copy.m_Scale[1];
			m_Rotation = copy.m_Rotation;
			m_Colour.r = copy.m_Colour.r;
			m_Colour.g = copy.m_Colour.g;
			m_Colour.b = copy.m_Colour.b;
			m_Colour.a = copy.m_Colour.a;
		}

		public void SetIdentity()
		{
			m_Colour = new Color(1.0f,1.0f,1.0f,1.0f);
			SetPosition(0.0f,0.0f,0.0f);
			SetScale(1.0f,1.0f,1.0f);
			SetAnchor(0.0f,0.0f,0.0f);
			SetRotation(0.0f);
		}

		/// <summary>
		/// Frames are two-dimensional: the z arguments of these setters are accepted and ignored.
		/// </summary>
		public void SetPosition( float x, float y, float z = 0.0f )
		{		
			m_Position[0] = x; 
			m_Position[1] = y;
		}

		public void SetAnchor( float x, float y, float z = 0.0f )
		{
			m_Anchor[0] = x;
			m_Anchor[1] = y;
		}

		public void SetScale( float x, float y, float z = 1.0f )
		{		
			m_Scale[0] = x;
			m_Scale[1] = y;
		}

		public void SetRotation( float z )
		{		
			m_Rotation = z;
		}

		public void SetOpacity( float a )
		{		
			m_Colour.a = a;
		}

		/// <summary>
		/// Leaves alpha alone. Opacity is set only through SetOpacity, and UpdateEntity reads only
		/// the alpha channel.
		/// </summary>
		public void SetColour( Color c )
		{		
			m_Colour.r = c.r;
			m_Colour.g = c.g;
			m_Colour.b = c.b;
		}
	}

	// markers
	public class SVGAnimationMarker
	{
		/// <summary>
		/// A named time point in a sequence, optionally flagged as an event with its own event
		/// name.
		/// </summary>
		public string	m_Name;
		public float	m_Time;
		public bool		m_Event;
		public string	m_EventName;
	}
}
