// Stand-in for Unity's engine API (Animation, AnimationState), not Unity.
// No clips are sampled: the component remembers which state was last asked to play.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		internal string m_Name;

		public float speed { get; set; } = 1f;
		public float time { get; set; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		/// <summary>
		/// The states and the playing name, kept in one holder that remembers its component, so that
		/// an instantiated clone (whose fields are copied) makes its own copy on first use.
		/// </summary>
		private StateTable m_Table;

		private sealed class StateTable
		{
			public Animation owner;
			public string playing;
			public List<AnimationState> states = new List<AnimationState>();
		}

		private StateTable Table
		{
			get
			{
				if (m_Table == null)
				{
					m_Table = new StateTable();
					m_Table.owner = this;
				}
				else if (!ReferenceEquals(m_Table.owner, this))
				{
					StateTable copy = new StateTable();
					copy.owner = this;
					copy.playing = m_Table.playing;
					foreach (AnimationState state in m_Table.states)
					{
						AnimationState s = new AnimationState();
						s.m_Name = state.m_Name;
						s.speed = state.speed;
						s.time = state.time;
						copy.states.Add(s);
					}
					m_Table = copy;
				}
				return m_Table;
			}
		}

		/// <summary>The state of that name (made on first use).</summary>
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState state in Table.states)
				{
					if (state.m_Name == name)
					{
						return state;
					}
				}
				AnimationState created = new AnimationState();
				created.m_Name = name;
				Table.states.Add(created);
				return created;
			}
		}

		public bool IsPlaying(string name)
		{
			return Table.playing != null && Table.playing == name;
		}

		public void CrossFade(string animation, float fadeLength)
		{
			SetPlaying(animation);
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			return SetPlaying(animation);
		}

		private AnimationState SetPlaying(string animation)
		{
			AnimationState state = this[animation];
			Table.playing = animation;
			return state;
		}

		/// <summary>Enumerates the states known so far.</summary>
		public IEnumerator GetEnumerator()
		{
			return Table.states.ToArray().GetEnumerator();
		}
	}
}
