/*
 * One item of the EnhanceScrollView carousel. The view gives each item a fixed offset and its
 * list index, ranks the items by x, and each frame hands it the position, depth and scale read
 * from its curves; the item places itself by them. Subclasses show the depth and the selected
 * state.
 */
using UnityEngine;

public class EnhanceItem : MonoBehaviour
{
    /// <summary>
    /// Index in EnhanceScrollView.listEnhanceItems, set in its Start; it is also the knife's index.
    /// </summary>
    public int CurveOffSetIndex { get; set; }

    /// <summary>
    /// Rank from left to right by local x, set when the view sorts its items.
    /// </summary>
    public int RealIndex { get; set; }

    /// <summary>
    /// Added to the view's shared value before the curves are read.
    /// </summary>
    public float CenterOffSet { get; set; }

    public void UpdateScrollViewItems(float xValue, float depthCurveValue, int depthFactor, float itemCount, float yValue, float scaleValue)
    {
        transform.localPosition = new Vector3(xValue, yValue, 0);
        transform.localScale = new Vector3(scaleValue, scaleValue, 1);
        SetItemDepth(depthCurveValue, depthFactor, itemCount);
    }

    protected virtual void SetItemDepth(float depthCurveValue, int depthFactor, float itemCount)
    {
    }

    public virtual void SetSelectState(bool isCenter)
    {
    }
}
