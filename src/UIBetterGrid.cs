/*
 * Lays out and recycles the children of an NGUI scroll view. Start caches the parent panel and its
 * scroll view, runs WrapContent once with first-time updates on, and hooks WrapContent to the
 * panel's clip movement. WrapContent works on the list that the sort methods fill. Those methods
 * order the children by position or by name, then place them in a line, or four to a row for
 * children tagged col_wrap_obj. In horizontal mode, children that drift past half the strip jump
 * to the other end. In both modes, children outside the view are hidden. UpdateItem reports each
 * child with its list index and a position-based index.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Better Grid")]
public class UIBetterGrid : MonoBehaviour
{
	/// <summary>
	/// When minIndex equals maxIndex, wrapping is unlimited. Otherwise a child may only wrap to a
	/// real index inside that closed range.
	/// </summary>
	public int minIndex;
	public int maxIndex;

	public int itemSizeX = 100;
	
	public int itemSizeY = 100;
	
	public bool cullContent = true;
	
	private Transform mTrans;
	
	private UIPanel mPanel;
	
	private UIScrollView mScroll;
	
	private bool mHorizontal = false;
	
	/// <summary>
	/// Stays true only for Start's first WrapContent, which then reports children that do not move.
	/// </summary>
	private bool mFirstTime = true;

	private List<Transform> mChildren = new List<Transform>();

	public delegate void OnInitializeItem (GameObject go, int wrapIndex, int realIndex);

	public OnInitializeItem onInitializeItem;

	protected virtual void Start()
	{
		CacheScrollView();
		WrapContent();
		// When CacheScrollView returns false because the movement is neither horizontal nor
		// vertical, mScroll is still set, so the hook is added anyway.
		if (mScroll != null) mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
		mFirstTime = false;
	}
	
	protected virtual void OnMove (UIPanel panel) { WrapContent(); }

	[ContextMenu("Sort Based on Scroll Movement")]
	public void SortBasedOnScrollMovement ()
	{
		if (!CacheScrollView()) return;
		mChildren.Clear();
		
		for (int i = 0; i < mTrans.childCount; ++i)
		{
			mChildren.Add (mTrans.GetChild(i));
		}
		if (mHorizontal)
		{
			mChildren.Sort(UIGrid.SortHorizontal);
		}
		else
		{
			mChildren.Sort(UIGrid.SortVertical);
		}
		ResetChildPositions();
	}
	
	[ContextMenu("Sort Alphabetically")]
	public void SortAlphabetically ()
	{
		if (!CacheScrollView()) return;
		mChildren.Clear();
		
		for (int i = 0; i < mTrans.childCount; ++i)
		{
			mChildren.Add (mTrans.GetChild(i));
		}
		mChildren.Sort(UIGrid.SortByName);
		ResetChildPositions();
	}
	
	protected bool CacheScrollView ()
	{
		mTrans = transform;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel.GetComponent<UIScrollView>();
		if (mScroll == null) return false;
		
		if (mScroll.movement == UIScrollView.Movement.Horizontal)
		{
			mHorizontal = true;
		}
		else if (mScroll.movement == UIScrollView.Movement.Vertical)
		{
			mHorizontal = false;
		}
		else return false;
		return true;
	}
	
	void ResetChildPositions ()
	{
		// In a vertical view, tagged children go four to a row, centred on x. With sizes of 100, x
		// runs -150, -50, 50, 150, and child 5 sits at (-50, -100).
		int perRowNum = 4;
		for (int i = 0, imax = mChildren.Count; i < imax; ++i)
		{
			Transform t = mChildren[i];

			if(t != null)
			{
				if(t.gameObject.CompareTag("col_wrap_obj"))
				{
					// In a horizontal view, tagged children keep their positions and are only
					// reported.
					if (!mHorizontal) //Vertical  4 to one row
					{
						float xIdx = i % perRowNum;
						float yIdx = i / perRowNum;

						t.localPosition = new Vector3(xIdx * itemSizeX - itemSizeX * (perRowNum - 1) / 2, -yIdx * itemSizeY, 0f);
					}
					
					UpdateItem(t, i);
				}
				else
				{
					// Untagged children form a single line: with a size of 100, child 3 sits at x
					// 300, or at y -300 in a vertical view.
					t.localPosition = mHorizontal ? new Vector3(i * itemSizeX, 0f, 0f) : new Vector3(0f, -i * itemSizeY, 0f);
					
					UpdateItem(t, i);
				}
			}
		}
	}
	
	public void WrapContent ()
	{
		// extents is half the strip length and always uses itemSizeX: 8 children of width 100 give
		// 400, and ext2 gives 800.
		float extents = itemSizeX * mChildren.Count * 0.5f;
		Vector3[] corners = mPanel.worldCorners;
		
		for (int i = 0; i < 4; ++i)
		{
			Vector3 v = corners[i];
			// Brings the panel corners into this grid's local space so they compare with child
			// positions. In NGUI, corner 0 is bottom-left and corner 2 is top-right.
			v = mTrans.InverseTransformPoint(v);
			corners[i] = v;
		}
		
		Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
		bool allWithinRange = true;
		float ext2 = extents * 2f;

		if (mHorizontal)
		{
			float min = corners[0].x - itemSizeX;
			float max = corners[2].x + itemSizeX;

			for (int i = 0, imax = mChildren.Count; i < imax; ++i)
			{
				Transform t = mChildren[i];
				float distance = t.localPosition.x - center.x;

				// A child more than half a strip left of the centre jumps a full strip right: with
				// extents 400, centre 0 and x -500, it moves to 300, which is real index 3.
				if (distance < -extents)
				{
					Vector3 pos = t.localPosition;
					pos.x += ext2;
					distance = pos.x - center.x;
					
					int realIndex = Mathf.RoundToInt(pos.x / itemSizeX);
					
					// A jump outside the allowed range is skipped, and panel restriction is turned
					// on, so scrolling stops at the ends.
					if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex)) 
					{
						t.localPosition = pos;
						UpdateItem(t, i);
					}
					else allWithinRange = false;
				}
				else if (distance > extents)
				{
					Vector3 pos = t.localPosition;
					pos.x -= ext2;
					distance = pos.x - center.x;
					
					int realIndex = Mathf.RoundToInt(pos.x / itemSizeX);
					
					if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex)) 
					{
						t.localPosition = pos;
						UpdateItem(t, i);
					}
					else allWithinRange = false;
				}
				else if (mFirstTime) UpdateItem(t, i);
				
				if (cullContent)
				{
					// Shifts distance by the clip offset minus the grid's own x, then compares it
					// with the view edges widened by one item on each side. Pressed children are
					// left as they are.
					distance += mPanel.clipOffset.x - mTrans.localPosition.x;
					if (!UICamera.IsPressed(t.gameObject))
						NGUITools.SetActive(t.gameObject, (distance > min && distance < max), false);
				}
			}
		}
		else
		{
			float min = corners[0].y - itemSizeY;
			float max = corners[2].y + itemSizeY;

			for (int i = 0, imax = mChildren.Count; i < imax; ++i)
			{
				Transform t = mChildren[i];
				
				if(t != null)
				{
					float distance = t.localPosition.y - center.y;

					// Vertical mode never wraps. Each non-null child clears allWithinRange, so
					// restriction is on whenever any child exists.
					allWithinRange = false;
					if (mFirstTime) UpdateItem(t, i);
					
					if (cullContent)
					{
						distance += mPanel.clipOffset.y - mTrans.localPosition.y;
						if (!UICamera.IsPressed(t.gameObject))
							NGUITools.SetActive(t.gameObject, (distance > min && distance < max), false);
					}
				}
			}
		}
		mScroll.restrictWithinPanel = !allWithinRange;
	}

	void OnValidate()
	{
		// Raises maxIndex to minIndex when it is set lower, so 5 and 2 become 5 and 5.
		if (maxIndex < minIndex) maxIndex = minIndex;
		if (minIndex > maxIndex) maxIndex = minIndex;
	}

	protected virtual void UpdateItem (Transform item, int index)
    {
        if (onInitializeItem != null)
        {
            // realIndex comes from the child's current position: a vertical y of -300 with
            // itemSizeY 100 gives -3. For the positions set by ResetChildPositions, vertical real
            // indices are zero or negative.
            int realIndex = mScroll.movement == UIScrollView.Movement.Vertical ? Mathf.RoundToInt(item.localPosition.y / itemSizeY) : Mathf.RoundToInt(item.localPosition.x / itemSizeX);
            onInitializeItem(item.gameObject, index, realIndex);
        }
    }
}
