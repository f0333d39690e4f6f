/*
 * The UGUI carousel item that EnhanceScrollView.InitKnife adds to each knife. A click asks the
 * view to centre it. Its depth is its sibling order, so the item nearest the centre is drawn last.
 * Becoming the selected item tells the knife panel which knife is centred and saves the index, as
 * a drag end does.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MyUGUIEnhanceItem : EnhanceItem, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        EnhanceScrollView.GetInstance.SetHorizontalTargetItemIndex(this);
    }

    protected override void SetItemDepth(float depthCurveValue, int depthFactor, float itemCount)
    {
        // The depth curve runs from 0 to 1, so the index stays among the item count.
        transform.SetSiblingIndex(Mathf.RoundToInt(depthCurveValue * (itemCount - 1)));
    }

    public override void SetSelectState(bool isCenter)
    {
        if (!isCenter)
            return;
        ChooseKnifePanel.Instance.SetBtn(DataManagerKnife.Knifes[CurveOffSetIndex]);
        UPlayerUtils.Save("startCenterIndex", CurveOffSetIndex);
    }
}
