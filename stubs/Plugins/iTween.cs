// Stand-in for iTween (Bob Berkebile's tweening library): the static calls add an iTween component to the target,
// which waits "delay", runs for "time" seconds along the "easetype" curve ("looptype" none) and then
// removes itself. Shakes jitter around the start value with a shrinking amount and put the start value back.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only three of iTween's ease types exist here, so any other name given as "easetype" falls
	/// back to the default easeOutExpo through ToEnum.
	/// </summary>
	public enum EaseType
	{
		easeOutExpo, easeOutBack, easeOutBounce
	}

	public enum LoopType { none }

	static readonly List<iTween> sRunning = new List<iTween>();

	string mType;
	float mTime = 1f, mDelay, mWaited, mElapsed;
	EaseType mEase = EaseType.easeOutExpo;
	bool mLocal, mIgnoreTimeScale, mStarted, mStopped;
	object mTarget;
	Vector3 mFrom, mTo, mAmount;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		// With an odd number of arguments the real iTween.Hash logs an error and returns null;
		// this stub keeps the pairs before the last argument and returns them.
		if (args.Length % 2 != 0) Debug.LogError("iTween.Hash: an odd number of arguments; the last one is left out");
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shakePosition", args); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, "shakeScale", args); }
	public static void ShakeScale(GameObject target, Vector3 amount, float time) { ShakeScale(target, Hash("amount", amount, "time", time)); }

	// Stops every running tween where it is.
	public static void Stop()
	{
		foreach (iTween tween in sRunning.ToArray()) tween.Dispose();
		sRunning.Clear();
	}

	static void Launch(GameObject target, string type, Hashtable args)
	{
		if (target == null) return;
		// a new tween of a kind replaces the one of that kind already running on the target
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.mType == type) old.Dispose();
		iTween tween = target.AddComponent<iTween>();
		tween.mType = type;
		tween.Read(args ?? new Hashtable());
		sRunning.Add(tween);
	}

	/// <summary>
	/// Only time, delay, easetype, islocal, ignoretimescale and the target value are read; looping
	/// and callback keys such as "looptype" and "oncomplete" are not read here, while iTween loops
	/// and calls back on them.
	/// </summary>
	void Read(Hashtable args)
	{
		if (args.Contains("time")) mTime = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) mDelay = Convert.ToSingle(args["delay"]);
		if (args.Contains("easetype")) mEase = ToEnum<EaseType>(args["easetype"], mEase);
		if (args.Contains("islocal")) mLocal = Convert.ToBoolean(args["islocal"]);
		if (args.Contains("ignoretimescale")) mIgnoreTimeScale = Convert.ToBoolean(args["ignoretimescale"]);
		mTarget = mType == "scale" ? args["scale"] : mType == "move" ? args["position"] : args["amount"];
	}

	static T ToEnum<T>(object value, T fallback) where T : struct
	{
		if (value is T) return (T)value;
		T parsed;
		return value != null && Enum.TryParse(value.ToString(), true, out parsed) ? parsed : fallback;
	}

	static Vector3 ToVector(object value, Vector3 fallback, bool scale)
	{
		if (value is Vector3) return (Vector3)value;
		if (value is Vector2) { Vector2 v = (Vector2)value; return new Vector3(v.x, v.y, fallback.z); }
		Transform t = value as Transform;
		if (t != null) return scale ? t.localScale : t.position;
		return fallback;
	}

	protected void Update()
	{
		if (mStopped) return;
		float dt = mIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mWaited += dt;
			if (mWaited < mDelay) return;
			mStarted = true;
			Begin();
			dt = mWaited - mDelay;
		}
		mElapsed += dt;
		if (mElapsed < mTime)
		{
			Apply(mElapsed / mTime);
			return;
		}
		Apply(1f);
		Dispose();
	}

	bool IsShake { get { return mType == "shakePosition" || mType == "shakeScale"; } }

	Vector3 Position
	{
		get { return mLocal ? transform.localPosition : transform.position; }
		set { if (mLocal) transform.localPosition = value; else transform.position = value; }
	}

	void Begin()
	{
		switch (mType)
		{
			case "scale": mFrom = transform.localScale; mTo = ToVector(mTarget, mFrom, true); break;
			case "move": mFrom = Position; mTo = ToVector(mTarget, mFrom, false); break;
			case "shakePosition": mFrom = Position; mAmount = ToVector(mTarget, Vector3.zero, false); break;
			case "shakeScale": mFrom = transform.localScale; mAmount = ToVector(mTarget, Vector3.zero, true); break;
		}
	}

	void Apply(float percent)
	{
		if (IsShake)
		{
			Vector3 v = mFrom;
			if (percent < 1f)
			{
				float left = 1f - percent;
				v += new Vector3(UnityEngine.Random.Range(-mAmount.x, mAmount.x) * left,
					UnityEngine.Random.Range(-mAmount.y, mAmount.y) * left, UnityEngine.Random.Range(-mAmount.z, mAmount.z) * left);
			}
			if (mType == "shakePosition") Position = v; else transform.localScale = v;
			return;
		}
		Vector3 value = mFrom + (mTo - mFrom) * Ease(mEase, percent);
		if (mType == "scale") transform.localScale = value; else Position = value;
	}

	void Dispose()
	{
		if (mStopped) return;
		mStopped = true;
		sRunning.Remove(this);
		Destroy(this);
	}

	protected void OnDestroy() { sRunning.Remove(this); }

	static float Ease(EaseType ease, float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
			case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
			case EaseType.easeOutBounce: return Bounce(t);
			default: return t;
		}
	}

	static float Bounce(float t)
	{
		const float k = 7.5625f, d = 2.75f;
		if (t < 1f / d) return k * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
		t -= 2.625f / d;
		return k * t * t + 0.984375f;
	}
}
