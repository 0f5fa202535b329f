// Part of the plain stand-in for the Unity engine: Animator, Animation and audio; they hold their state and play nothing.
using System;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public void Play(string stateName) { }
		public void SetBool(string name, bool value) { }
	}

	public class Animation : Behaviour
	{
		[NonSerialized] internal string playing;
		[NonSerialized] internal double until = double.NegativeInfinity;
		public bool isPlaying { get { return playing != null && Time.now < until; } }
		public bool Play(string animation)
		{
			playing = animation ?? "";
			until = Time.now + 1f;
			return true;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public void Play() { }
		public void Stop() { }
	}
}
