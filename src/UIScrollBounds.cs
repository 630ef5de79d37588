using UnityEngine;

public class UIScrollBounds : MonoBehaviour 
{
    /// <summary>
    /// Sizes a top-pivoted widget to the grid's rows, so the scroll view bounds follow the content.
    /// </summary>
    public void init(UIBetterGrid wrapContent, int colCount = 1)
    {
        UIWidget widget = gameObject.GetComponent<UIWidget>();

        if (widget == null)
            widget = gameObject.AddComponent<UIWidget>();

        // A partial last row counts as a row. For 10 children, 3 columns and itemSizeY 100, the
        // height is 400 minus the grid's local y.
        widget.height = wrapContent.itemSizeY * ((wrapContent.transform.childCount + colCount - 1) / colCount) - (int)wrapContent.transform.localPosition.y;
        widget.pivot = UIWidget.Pivot.Top;

        transform.localPosition = new Vector3(0, wrapContent.itemSizeY/2f, 0f);
    }
}
