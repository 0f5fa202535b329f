// Part of the plain stand-in for the Unity engine: Animator, Animation and audio; they hold their state and play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		[NonSerialized] internal Dictionary<string, object> parameters = new Dictionary<string, object>();
		[NonSerialized] internal string state;
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		// the last state passed to Play (not Unity API; for hosts and tests)
		public string lastPlayed { get { return state; } }

		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer) { state = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
		public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
		public void CrossFade(string stateName, float transitionDuration, int layer) { state = stateName; }
		T Get<T>(string name) { object v; return parameters.TryGetValue(name, out v) && v is T t ? t : default(T); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return Get<bool>(name); }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters.Remove(name); }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return Get<int>(name); }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { parameters[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) { return state == name; }
		public float normalizedTime { get { return 1f; } }
		public float length { get { return 1f; } }
		public int shortNameHash { get { return Animator.StringToHash(state); } }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class Animation : Behaviour
	{
		[NonSerialized] internal string playing;
		[NonSerialized] internal double until = double.NegativeInfinity;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool isPlaying { get { return playing != null && (wrapMode == WrapMode.Loop || Time.now < until); } }
		public bool IsPlaying(string name) { return isPlaying && playing == name; }
		public bool Play() { return Play(clip != null ? clip.name : ""); }
		public bool Play(string animation)
		{
			playing = animation ?? "";
			until = Time.now + (clip != null && clip.name == animation ? clip.length : 1f);
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
		public int samples { get { return (int)(length * frequency); } }
		public int channels { get { return 2; } }
		public int frequency { get { return 44100; } }
	}

	public class AudioSource : Behaviour
	{
		[NonSerialized] internal bool playing;
		[NonSerialized] internal double startedAt;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get { return isPlaying ? (float)(Time.now - startedAt) : 0f; } set { } }
		public bool isPlaying { get { return playing && (loop || Time.now - startedAt < (clip != null ? clip.length : 0f)); } }
		public void Play() { playing = clip != null; startedAt = Time.now; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void UnPause() { playing = clip != null; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
