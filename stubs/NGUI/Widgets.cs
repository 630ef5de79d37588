// NGUI stand-in written for this project: widgets and panels hold their values; nothing is drawn.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	float mAlpha = 1f;

	public virtual float alpha { get { return mAlpha; } set { mAlpha = value; } }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public Pivot pivot = Pivot.Center;

	public override float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}

	public Vector2 localSize { get { return new Vector2(width, height); } }
}

public class UIBasicSprite : UIWidget
{
	float mFill = 1f;

	public float fillAmount { get { return mFill; } set { mFill = NGUITools.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	public string spriteName = "";
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	string mText = "";

	// Setting null gives an empty text, as NGUI does.
	public string text { get { return mText; } set { mText = value ?? ""; } }
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public Color effectColor = Color.black;
	public Effect effectStyle = Effect.None;
	public int fontSize = 16;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public int spacingY;
	public Font trueTypeFont;
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	string mValue = "";

	// The typed text; shown by the input's label when it has one.
	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; if (label != null) label.text = mValue; }
	}
}

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	public OnClippingMoved onClipMove;
	public int depth;
	public int sortingOrder;
	// Size of the clipped area (the stand-in's own field; NGUI takes it from the clip region).
	public Vector2 clipSize = new Vector2(1280f, 720f);
	Vector2 mClipOffset;

	// Moving the clipping (scrolling) tells onClipMove, as NGUI does.
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (value.x == mClipOffset.x && value.y == mClipOffset.y) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	// Bottom-left, top-left, top-right, bottom-right of the clipped area, in world space.
	public Vector3[] worldCorners
	{
		get
		{
			Vector3 p = transform.position;
			float cx = p.x + mClipOffset.x, cy = p.y + mClipOffset.y;
			float hw = clipSize.x * 0.5f, hh = clipSize.y * 0.5f;
			return new Vector3[] {
				new Vector3(cx - hw, cy - hh, p.z), new Vector3(cx - hw, cy + hh, p.z),
				new Vector3(cx + hw, cy + hh, p.z), new Vector3(cx + hw, cy - hh, p.z) };
		}
	}

	// Nothing is drawn, so there is nothing to rebuild.
	public void Refresh() { }
}
