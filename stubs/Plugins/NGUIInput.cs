// Stand-in for NGUI 3.x (Tasharen Entertainment) input: UICamera (the event camera, plus Tap and Press, the host's ways
// to touch an object), UIEventListener, UIButton, UIToggle, UIProgressBar/UISlider and EventDelegate. A tap sends
// OnPress(true), OnPress(false) and OnClick to the object, as NGUI's UICamera does; a press holds the first finger on
// it: OnPress(true) in the frame the touch begins, OnDrag as it moves, OnPress(false) when it is lifted. The components
// below react to those messages.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> sList = new List<UICamera>();
	static Camera sCurrent;

	// The camera that handles UI events: the last one set, else the first enabled UICamera's camera.
	public static Camera currentCamera
	{
		get
		{
			if (sCurrent != null) return sCurrent;
			sList.RemoveAll(u => u == null);
			foreach (UICamera u in sList)
			{
				Camera cam = u.GetComponent<Camera>();
				if (u.enabled && cam != null) return sCurrent = cam;
			}
			return null;
		}
	}

	protected void OnEnable() { if (!sList.Contains(this)) sList.Add(this); }

	protected void OnDisable()
	{
		sList.Remove(this);
		if (sCurrent != null && sCurrent.gameObject == gameObject) sCurrent = null;
	}

	static bool Touchable(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return false;
		UIButton btn = go.GetComponent<UIButton>();
		return btn == null || btn.isEnabled;
	}

	public static bool Tap(GameObject go)
	{
		if (!Touchable(go)) return false;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	static GameObject sPressing, sPressed;	// the object the first finger goes down on, and the one it holds

	// The first finger, going down in the next frame, goes down on GO.
	public static bool Press(GameObject go)
	{
		if (!Touchable(go)) return false;
		sPressing = go;
		return true;
	}

	void Update()
	{
		if (Input.touchCount == 0 || GetComponent<Camera>() != currentCamera) return;	// the event camera handles the touch
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began && sPressing != null)
		{
			sPressed = sPressing;
			sPressing = null;
			sPressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		}
		else if (sPressed == null) return;
		else if (touch.phase == TouchPhase.Moved) sPressed.SendMessage("OnDrag", touch.deltaPosition, SendMessageOptions.DontRequireReceiver);
		else if (touch.phase == TouchPhase.Ended)
		{
			GameObject go = sPressed;
			sPressed = null;
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public void OnClick() { if (onClick != null) onClick(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	bool mEnabled = true;
	string mNormalSprite;

	// As NGUI: a disabled button is one whose collider is off (or, with no collider, one switched off here).
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col != null ? col.enabled : mEnabled;
		}
		set
		{
			mEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
		}
	}

	// The sprite shown in the normal state: the UISprite on the button's object.
	public string normalSprite
	{
		get
		{
			if (mNormalSprite == null)
			{
				UISprite sprite = GetComponent<UISprite>();
				if (sprite != null) mNormalSprite = sprite.spriteName;
			}
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}

	public void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> list = new List<UIToggle>();	// the enabled toggles

	public int group;					// toggles of one group (not 0): one on at a time, and the one on stays on when tapped
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive = true;
	bool mStarted;

	protected void OnEnable() { list.Add(this); }

	protected void OnDisable() { list.Remove(this); }

	// Before Start the value is startsActive; Start applies it (and tells onChange).
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set { if (!mStarted) startsActive = value; else Set(value); }
	}

	protected void Start()
	{
		if (mStarted) return;
		mStarted = true;
		mIsActive = !startsActive;
		Set(startsActive);
	}

	public void OnClick()
	{
		if (!enabled) return;
		if (!mStarted) Start();
		if (group == 0 || !value) value = !value;
	}

	void Set(bool state)
	{
		if (mIsActive == state) return;
		if (state && group != 0)
			foreach (UIToggle other in list.ToArray())
				if (other != this && other.group == group && other.value) other.value = false;
		mIsActive = state;
		EventDelegate.Execute(onChange);
	}
}

public class UIProgressBar : MonoBehaviour
{
	float mValue = 1f;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar
{
}

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public void Execute() { if (mCallback != null) mCallback(); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null || callback == null) return null;
		foreach (EventDelegate del in list)
			if (del != null && del.mCallback == callback) return del;
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		return list.RemoveAll(del => del != null && del.mCallback == callback) > 0;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		list.Clear();
		return Add(list, callback);
	}

	// Runs the delegates in order; one removed by an earlier one in the same run is skipped, one added is not run now.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null && list.Contains(del)) del.Execute();
	}
}
