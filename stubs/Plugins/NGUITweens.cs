// Stand-in for NGUI 3.x (Tasharen Entertainment) animation: UITweener and the tweens TweenColor, TweenScale,
// TweenPosition, TweenAlpha; UISpriteAnimation and TypewriterEffect. They run in Update, frame by frame.
using System.Collections.Generic;
using UnityEngine;

static class NGUITime
{
	// NGUI animates in real time unless told otherwise, so a paused game (timeScale 0) still shows its menus.
	public static float Delta(bool ignoreTimeScale) { return ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime; }
}

// An enabled tweener plays: it waits `delay`, then moves its factor towards 1 (forward) or 0 (reverse) over `duration`.
// Once: at the end it samples the end value, switches itself off and fires onFinished. PingPong turns.
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, PingPong }

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	float mDirection = 1f;
	bool mStarted;
	float mWaited;

	protected void Update() { Step(NGUITime.Delta(ignoreTimeScale)); }

	protected void OnDisable() { mStarted = false; }

	void Step(float delta)
	{
		if (!mStarted)
		{
			mStarted = true;
			mWaited = 0f;
		}
		if (mWaited < delay)
		{
			mWaited += delta;
			if (mWaited < delay) return;
			delta = mWaited - delay;
		}
		mFactor += (duration > 0f ? delta / duration : 1000f) * mDirection;

		if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mDirection = -mDirection;
			}
		}

		if (style == Style.Once && (duration == 0f || (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)))
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else OnUpdate(mFactor);
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		if (!enabled)
		{
			enabled = true;
			mStarted = false;
		}
		if (delay <= 0f) OnUpdate(mFactor);
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}

	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

	protected abstract void OnUpdate(float factor);

	protected static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
}

// Tints the widget on its object, or else its renderer's material.
public class TweenColor : UITweener
{
	public Color from = new Color(1f, 1f, 1f, 1f);
	public Color to = new Color(1f, 1f, 1f, 1f);

	protected override void OnUpdate(float t)
	{
		Color c = new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
			from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) { widget.color = c; return; }
		Renderer ren = GetComponent<Renderer>();
		if (ren != null && ren.material != null) ren.material.color = c;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float t) { transform.localScale = Lerp(from, to, t); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float t) { transform.localPosition = Lerp(from, to, t); }
}

// Fades the widget or panel on its object, or else its renderer's material.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float t)
	{
		float a = from + (to - from) * t;
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) { rect.alpha = a; return; }
		Renderer ren = GetComponent<Renderer>();
		if (ren != null && ren.material != null)
		{
			Color c = ren.material.color;
			ren.material.color = new Color(c.r, c.g, c.b, a);
		}
	}
}

// Shows the frames of a sprite animation one after the other on the UISprite of its object. The frames (sprite names
// of the atlas) are not known here unless set; a non-looping animation without frames ends at once.
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
	public List<string> spriteNames = new List<string>();

	bool mActive = true;
	int mIndex;
	float mDelta;

	public bool isPlaying { get { return mActive; } }

	public void Play() { mActive = true; }

	public void Pause() { mActive = false; }

	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		ShowFrame();
	}

	protected void Update()
	{
		if (!mActive || framesPerSecond <= 0) return;
		if (spriteNames.Count == 0)
		{
			if (!loop) mActive = false;
			return;
		}
		mDelta += NGUITime.Delta(true);
		float rate = 1f / framesPerSecond;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (++mIndex >= spriteNames.Count)
			{
				if (loop) mIndex = 0;
				else
				{
					mIndex = spriteNames.Count - 1;
					mActive = false;
				}
			}
		}
		ShowFrame();
	}

	void ShowFrame()
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null && mIndex < spriteNames.Count) sprite.spriteName = spriteNames[mIndex];
	}
}

// Types the text of the label on its object: charsPerSecond characters appear per second. Text the game puts on the
// label meanwhile becomes the text to type.
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;

	UILabel mLabel;
	string mFullText = "";
	string mShown;
	int mOffset;
	float mTime;
	bool mActive;

	protected void OnEnable() { ResetToBeginning(); }

	public void ResetToBeginning()
	{
		if (!TakeText()) return;
		mActive = true;
		mOffset = 0;
		mTime = 0f;
		Show();
	}

	protected void Update()
	{
		if (!mActive || !TakeText()) return;
		mTime += NGUITime.Delta(true);
		mOffset = Mathf.Min(mFullText.Length, (int)(mTime * Mathf.Max(1, charsPerSecond)));
		Show();
		if (mOffset >= mFullText.Length) mActive = false;
	}

	bool TakeText()
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		if (mLabel == null) return false;
		if (mLabel.text != mShown) mFullText = mLabel.text;
		return true;
	}

	void Show()
	{
		mShown = mFullText.Substring(0, mOffset);
		mLabel.text = mShown;
	}
}
