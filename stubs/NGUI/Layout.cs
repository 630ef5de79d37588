// NGUI stand-in written for this project: grids, scroll views, centring and bars, laid out as plain positions.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	// Lays the active children out in name order, one cell apart: a row, or a column when Vertical.
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) children.Add(t);
		}
		int n = 0;
		foreach (Transform t in children.OrderBy(c => c.name, System.StringComparer.Ordinal))
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Vertical
				? new Vector3(0f, -n * cellHeight, z) : new Vector3(n * cellWidth, 0f, z);
			n++;
		}
	}

	public static int SortByName(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); }

	public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }

	// Top first.
	public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;
	public bool restrictWithinPanel = true;
	UIProgressBar mVerticalBar;

	// On a blank scroll view (unwritten scene content) the bar is the sibling "Scroll Bar", as the game's panels have it.
	public UIProgressBar verticalScrollBar
	{
		get
		{
			if (mVerticalBar == null && Host.IsBlank(gameObject) && transform.parent != null)
			{
				Transform bar = transform.parent.Find("Scroll Bar");
				if (bar != null) mVerticalBar = bar.GetComponent<UIScrollBar>();
			}
			return mVerticalBar;
		}
		set { mVerticalBar = value; }
	}

	// Scrolls back to the start: the panel's clip offset returns to zero and the view moves back by as much.
	public void ResetPosition()
	{
		UIPanel[] panels = GetComponents<UIPanel>();
		if (panels.Length == 0) return;
		Vector2 off = panels[0].clipOffset;
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(p.x + off.x, p.y + off.y, p.z);
		panels[0].clipOffset = Vector2.zero;
	}
}

public class UIDragScrollView : MonoBehaviour { }

public class UICenterOnChild : MonoBehaviour
{
	GameObject mCentered;

	public GameObject centeredObject { get { return mCentered; } }

	// Starts centred on the active child nearest the panel's centre.
	protected virtual void Start()
	{
		if (mCentered != null) return;
		Vector3 c = PanelCenter(NGUITools.FindInParents<UIPanel>(gameObject));
		Transform best = null;
		float bestDist = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			float d = Vector3.Distance(t.position, c);
			if (d < bestDist) { bestDist = d; best = t; }
		}
		if (best != null) CenterOn(best);
	}

	static Vector3 PanelCenter(UIPanel panel)
	{
		if (panel == null) return Vector3.zero;
		Vector3[] w = panel.worldCorners;
		return new Vector3((w[0].x + w[2].x) * 0.5f, (w[0].y + w[2].y) * 0.5f, w[0].z);
	}

	// Scrolls the panel at once so that target sits at its centre (along the scroll view's movement).
	public void CenterOn(Transform target)
	{
		mCentered = target != null ? target.gameObject : null;
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (target == null || panel == null) return;
		Vector3 c = PanelCenter(panel);
		float dx = target.position.x - c.x, dy = target.position.y - c.y;
		UIScrollView[] views = panel.GetComponents<UIScrollView>();
		if (views.Length > 0 && views[0].movement == UIScrollView.Movement.Horizontal) dy = 0f;
		if (views.Length > 0 && views[0].movement == UIScrollView.Movement.Vertical) dx = 0f;
		Vector3 p = panel.transform.localPosition;
		panel.transform.localPosition = new Vector3(p.x - dx, p.y - dy, p.z);
		panel.clipOffset = new Vector2(panel.clipOffset.x + dx, panel.clipOffset.y + dy);
	}
}


public class UIProgressBar : UIWidgetContainer
{
	float mValue = 1f;

	public float alpha = 1f;
	public float value { get { return mValue; } set { mValue = NGUITools.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }
