// Stand-in for NGUI 3.x (Tasharen Entertainment) widgets: UIRect, UIWidget, UILabel, UIBasicSprite, UISprite,
// UITexture, UIPanel, UIScrollView, UIAnchor. They hold the state the game sets (text, sprite, fill, depth, colour, alpha,
// size, clip offset); nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	int mDepth;
	Color mColor = new Color(1f, 1f, 1f, 1f);
	int mWidth = 100;

	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha
	{
		get { return mColor.a; }
		set { mColor = new Color(mColor.r, mColor.g, mColor.b, value); }
	}
	public int width { get { return mWidth; } set { mWidth = value < 2 ? 2 : value; } }
}

public class UILabel : UIWidget
{
	string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public abstract class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	string mSpriteName;
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite
{
	Texture mTexture;
	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	Vector2 mClipOffset;
	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}

// A scroll view moves its panel and shifts the panel's clip offset the opposite way, so that the clipped area stays put;
// ResetPosition scrolls back to where the offset is zero.
public class UIScrollView : MonoBehaviour
{
	public void ResetPosition()
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (panel == null) return;
		Vector2 off = panel.clipOffset;
		transform.localPosition = transform.localPosition + new Vector3(off.x, off.y, 0f);
		panel.clipOffset = new Vector2(0f, 0f);
	}
}

// Anchors a widget to a screen side; the game only switches it on and off.
public class UIAnchor : MonoBehaviour
{
}
