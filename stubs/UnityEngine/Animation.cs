// Stand-in for the Unity engine: animation (Animation, AnimationState, AnimationClip, Animator); states are kept, nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public int intParameter { get; set; }
		public float time { get; set; }
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public float length { get; set; }
		public void AddEvent(AnimationEvent evt) => events.Add(evt);
	}

	public sealed class AnimationState : Object
	{
		public AnimationClip clip { get; internal set; }
		public float length => clip != null ? clip.length : 0f;
		public WrapMode wrapMode { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float normalizedTime { get => length > 0 ? time / length : 0f; set => time = value * length; }
		public int layer { get; set; }
		public bool enabled { get; set; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		bool playing;
		public WrapMode wrapMode { get; set; }
		public AnimationCullingType cullingType { get; set; }

		public AnimationState this[string name] => states.Find(s => s.name == name);
		public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
		public int GetClipCount() => states.Count;

		// Only clips the Animation holds can play.
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			// Disables every other state whatever its layer; Unity's default play mode stops only
			// the states in the same layer.
			foreach (AnimationState o in states) o.enabled = o == s;
			s.time = 0;
			playing = true;
			return true;
		}

		/// <summary>
		/// Switches at once, where Unity fades over 0.3 seconds by default.
		/// </summary>
		public void CrossFade(string animation) => Play(animation);
		public AnimationState PlayQueued(string animation) => this[animation];
		public bool IsPlaying(string name) => playing && this[name] is AnimationState s && s.enabled;

		public void Stop()
		{
			foreach (AnimationState s in states) s.enabled = false;
			playing = false;
		}
	}

	public class Animator : Behaviour
	{
		public float normalizedTime { get; private set; }
		public void ForceStateNormalizedTime(float normalizedTime) { this.normalizedTime = normalizedTime; }
	}
}
