/*
 * Drives a carousel of blade items: each item has a fixed offset, and one shared horizontal value
 * plus that offset is fed through the position, scale and depth curves to place, size and layer
 * the item. Start loads the blades, assigns the offsets and snaps straight to the saved blade.
 * After that, button clicks, taps and drag ends pick a new target value, and Update eases toward
 * it over lerpDuration. OnTweenOver then moves the selected state from the previous centre item to
 * the new one. UpgradeAnim is a coroutine that animates a copy of the centred blade and then
 * redraws the real one at its new level.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EnhanceScrollView : MonoBehaviour
{
    /// <summary>
    /// Seconds spent in the current eased move. It is reset when a move starts and clamped to
    /// lerpDuration so the lerp rate never passes 1.
    /// </summary>
    private float mCurrentDuration;
    /// <summary>
    /// Middle slot of the list, used only to centre the offsets in Start.
    /// </summary>
    private int mCenterIndex;

    /// <summary>
    /// OnTweenOver deselects preCenterItem and selects curCenterItem, so both must be set before a
    /// move starts.
    /// </summary>
    private EnhanceItem curCenterItem;

    private EnhanceItem preCenterItem;

    private EnhanceScrollViewDragController dragController;

    public AnimationCurve scaleCurve;

    public AnimationCurve positionCurve;

    public ChooseKnifePanel chooseKnifePanel;

    [Tooltip("The Start center index")]
    public int startCenterIndex = 0;

    public List<EnhanceItem> listEnhanceItems;

    /// <summary>
    /// Set in Awake; if several instances exist, the last one to wake is returned.
    /// </summary>
    static EnhanceScrollView instance;
    private UDataKnifeConfig[] knifes;
    bool isMove = false;
    public GameObject upgradeParticle;
    public GameObject radius1;
    public GameObject radius2;
    public GameObject entityLine;
    public GameObject upgradeBG;
    public Color32 originColor, afterColor;
    public float largeTime, smallTime, thinTime, yOffset;
    public enum InputSystemType
    {
        NGUIAndWorldInput,//原生Unity  Input.GetTouch  Input.GetKey
        UGUIInput,
    }

    public InputSystemType inputType = InputSystemType.UGUIInput;

    public void EnableDrag(bool isEnabled)
    {
        if (isEnabled)
        {
        }
        else
        {
            if (dragController != null)
                dragController.enabled = false;
        }
    }

    public static EnhanceScrollView GetInstance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Overwrites the inspector value with the index saved under the same key in
        // OnDragEnhanceViewEnd.
        startCenterIndex = UPlayerUtils.GetInt("startCenterIndex", startCenterIndex);
        // Must run before the count is read, because it adds the instantiated blades to
        // listEnhanceItems.
        InitKnife();
        chooseKnifePanel.SetBtn(knifes[startCenterIndex]);
        canChangeItem = true;
        int count = listEnhanceItems.Count;

        // Offset step between neighbours, rounded to four decimals: 5 items give 2000 * 0.0001 =
        // 0.2, and 3 items give 3333 * 0.0001 = 0.3333.
        dFactor = Mathf.RoundToInt(1.0f / count * 10000) * 0.0001f;

        mCenterIndex = count / 2;

        // An even count takes the lower middle: 4 items give 1, while 5 items give 2.
        if (count % 2 == 0)
            mCenterIndex = count / 2 - 1;

        int index = 0;
        // With 5 items and a step of 0.2, items 0 to 4 get offsets -0.4, -0.2, 0, 0.2 and 0.4;
        // CurveOffSetIndex keeps each item's list index for the arrow buttons.
        for (int i = count - 1; i >= 0; i--)
        {
            listEnhanceItems[i].CurveOffSetIndex = i;
            listEnhanceItems[i].CenterOffSet = dFactor * (mCenterIndex - index);
            listEnhanceItems[i].SetSelectState(false);
            GameObject go = listEnhanceItems[i].gameObject;

            UDragEnhanceView drag = go.GetComponent<UDragEnhanceView>();
            if (drag != null)
            {
                drag.SetScrollView(this);
            }
            index++;
        }

        if (startCenterIndex < 0 || startCenterIndex >= count)
        {
            Debug.LogError("## startCenterIndex < 0 || startCenterIndex >= listEnhanceItems.Count  out of index ##");
            startCenterIndex = mCenterIndex;
        }

        // The sort works on this copy, so listEnhanceItems keeps the same order as knifes.
        listSortedItems = new List<EnhanceItem>(listEnhanceItems.ToArray());

        // Positions are the curve value times this width, for example 10 * 5 items = 50.
        totalHorizontalWidth = cellWidth * count;

        curCenterItem = listEnhanceItems[startCenterIndex];
        // Puts the chosen item at curve input 0.5: an item with offset 0.4 gives a value of 0.1,
        // and 0.1 + 0.4 = 0.5, the peak of the default depthCurve.
        curHorizontalValue = 0.5f - curCenterItem.CenterOffSet;

        // Without tweening, this lays out the items and sets the selection at once.
        LerpTweenToTarget(0, curHorizontalValue);
        EnableDrag(true);

        // The name string must match the coroutine method for StartCoroutine to find it.
        StartCoroutine("SetKnife");
    }
    void InitKnife()
    {
        knifes = DataManagerKnife.Knifes;
        int startID = DataManagerKnife.getIDStart();
        for (int i = 0; i < knifes.Length; i++)
        {//load knifePrefab
            // The prefab name is the blade id minus the first id, for example id 1003 with a start
            // of 1000 loads Knife3; each item gets drag forwarding and an item component.
            GameObject objKnife = Resources.Load("KnifeUIPrefabs/Knife" + (knifes[i].id - startID)) as GameObject;
            GameObject go = Instantiate(objKnife, transform);
            go.name = "Knife" + (knifes[i].id - startID);
            go.AddComponent<UDragEnhanceView>();
            listEnhanceItems.Add(go.AddComponent<MyUGUIEnhanceItem>());
            //attribute
            int level = DataManager.getLevel(knifes[i]);
            // The blade width on child 1 is 0.9 to the power of the level: level 2 gives 0.81,
            // level 3 gives 0.729. Level 1 keeps the prefab's own scale.
            if (DataManager.getLevel(knifes[i]) != 1)
            {
                Vector3 scale = go.transform.GetChild(1).localScale;
                scale.x = Mathf.Pow(0.9f, level);
                go.transform.GetChild(1).localScale = scale;
            }
        }
    }
    /// <summary>
    /// Applies the same width rule as InitKnife, but for every level including 1, so it can be
    /// called after an upgrade.
    /// </summary>
    void RefreshKnife(int index)
    {
        int level = DataManager.getLevel(knifes[index]);
        Vector3 scale = listEnhanceItems[index].transform.GetChild(1).localScale;
        scale.x = Mathf.Pow(0.9f, level);
        listEnhanceItems[index].transform.GetChild(1).localScale = scale;
    }
    IEnumerator SetKnife() {
        // Waits for the end of the frame, so the items set up in Start exist before the selected
        // state is set from the saved index.
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < knifes.Length; i++)
        {
            listEnhanceItems[i].SetSelectState(i == startCenterIndex);
        }
    }

    /// <summary>
    /// Without a tween, the value is applied at once and the selection updated. With a tween, the
    /// start value, target value and timer are stored, and Update finishes the move through
    /// TweenViewToTarget.
    /// </summary>
    void LerpTweenToTarget(float originValue, float targetValue, bool needTween = false)
    {
        if (needTween == false)
        {
            SortEnhanceItem();
            originHorizontalValue = targetValue;
            UpdateEnhanceScrollView(targetValue);
            OnTweenOver();
        }
        else
        {
            originHorizontalValue = originValue;
            curHorizontalValue = targetValue;
            mCurrentDuration = 0.0f;
        }

        enableLerpTween = needTween;
    }

    public void DisableLerpTween()
    {
        enableLerpTween = false;
    }

    public void UpdateEnhanceScrollView(float fValue)
    {
        for (int i = 0; i < listEnhanceItems.Count; i++)
        {
            EnhanceItem item = listEnhanceItems[i];

            float xPosValue = GetXPosValue(fValue, item.CenterOffSet);
            float scaleValue = GetScaleValue(fValue, item.CenterOffSet);

            // Each item's depth comes from the shared value plus its offset, passed on together
            // with depthFactor and the item count.
            float fCurveFactor = depthCurve.Evaluate(fValue + item.CenterOffSet);

            item.UpdateScrollViewItems(xPosValue, fCurveFactor, depthFactor, listEnhanceItems.Count, yFixedPositionValue, scaleValue);
        }
    }
    void Update()
    {
        if (enableLerpTween)
        {
            TweenViewToTarget();
        }
    }

    void TweenViewToTarget()
    {
        mCurrentDuration += Time.deltaTime;

        if (mCurrentDuration > lerpDuration)
            mCurrentDuration = lerpDuration;

        // rate runs from 0 to 1: with lerpDuration 0.2, after 0.1 seconds rate is 0.5, halfway
        // between the start and target values.
        float rate = mCurrentDuration / lerpDuration;

        float fValue = Mathf.Lerp(originHorizontalValue, curHorizontalValue, rate);
        UpdateEnhanceScrollView(fValue);
        if (mCurrentDuration >= lerpDuration)
        {
            // Only the end of a tween unlocks further clicks and button moves.
            canChangeItem = true;
            enableLerpTween = false;
            OnTweenOver();
        }
    }

    void OnTweenOver()
    {
        if (preCenterItem != null)
        {
            preCenterItem.SetSelectState(false);
        }

        if (curCenterItem != null)
        {
            curCenterItem.SetSelectState(true);
        }
        return;
    }

    public float scaleFactor = 0.5f;
    /// <summary>
    /// 获取缩放大小
    /// </summary>
    float GetScaleValue(float sliderValue, float added)
    {
        // Same curve input as the depth: the shared value plus the item offset, scaled by
        // scaleFactor.
        float value = scaleCurve.Evaluate(sliderValue + added) * scaleFactor;
        return value;
    }

    public float cellWidth = 10f;
    float totalHorizontalWidth = 500f;
    public float yFixedPositionValue = 46f;
    public float factor = 0.001f;

    float GetXPosValue(float sliderValue, float added)
    {
        float value = positionCurve.Evaluate(sliderValue + added) * totalHorizontalWidth;
        return value;
    }

    /// <summary>
    /// By default the depth peaks at input 0.5 and falls to 0 at inputs 0 and 1.
    /// </summary>
    public AnimationCurve depthCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f), new Keyframe(0.5f, 1.0f), new Keyframe(1.0f, 0.0f));
    public float lerpDuration = 0.2f;

    public bool enableLerpTween = true;
    bool canChangeItem = true;
    float dFactor = 0.2f;
    float originHorizontalValue = 0.10f;
    public float curHorizontalValue = 0.5f;
    int depthFactor = 5;

    List<EnhanceItem> listSortedItems = new List<EnhanceItem>();

    /// <summary>
    /// Sorts first, then returns the absolute difference between the two items' ranks by x
    /// position.
    /// </summary>
    int GetMoveCurveFactorCount(EnhanceItem preCenterItem, EnhanceItem newCenterItem)
    {
        SortEnhanceItem();
        var count = Mathf.Abs(newCenterItem.RealIndex) - Mathf.Abs(preCenterItem.RealIndex);
        return Mathf.Abs(count);
    }

    public static int SortPosition(EnhanceItem a, EnhanceItem b)
    {
        return a.transform.localPosition.x.CompareTo(b.transform.localPosition.x);
    }

    void SortEnhanceItem()
    {
        // RealIndex becomes the item's rank from left to right by local x.
        listSortedItems.Sort(SortPosition);

        for (int i = listSortedItems.Count - 1; i >= 0; i--)
        {
            listSortedItems[i].RealIndex = i;
        }
    }

    public void SetHorizontalTargetItemIndex(EnhanceItem selectItem)
    {
        // Blocked while a tween is running or a drag is in progress.
        if (!canChangeItem || isMove)
            return;

        // Tapping the item already in the centre opens the blade action on the panel instead of
        // moving.
        if (curCenterItem == selectItem)
        {
            print("点击中间物体");
            chooseKnifePanel.OnClickKnifeImg();
            return;
        }

        float originHorizontalValue = this.curHorizontalValue;

        // Keeps the whole-number part and places the item at ±0.5 within it: value 1.3 with item
        // offset -0.2 gives 1 + 0.5 + 0.2 = 1.7; value -0.3 with offset 0.2 gives -0.5 - 0.2 =
        // -0.7.
        curHorizontalValue = (int)this.curHorizontalValue + (((originHorizontalValue < 0) ? -0.5f : 0.5f) - selectItem.CenterOffSet);
        preCenterItem = curCenterItem;
        curCenterItem = selectItem;
        LerpTweenToTarget(originHorizontalValue, curHorizontalValue, true);

        canChangeItem = false;
    }

    public void OnBtnRightClick()
    {
        if (!canChangeItem)
            return;
        
        // Relies on CurveOffSetIndex matching the list index, as set in Start; both arrow buttons
        // wrap past the ends.
        int index = curCenterItem.CurveOffSetIndex + 1;
        if (index > listEnhanceItems.Count - 1)
            index = 0;
        
        SetHorizontalTargetItemIndex(listEnhanceItems[index]);
    }

    public void OnBtnLeftClick()
    {
        if (!canChangeItem)
            return;
        
        int index = curCenterItem.CurveOffSetIndex - 1;

        if (index < 0)
            index = listEnhanceItems.Count - 1;
        
        SetHorizontalTargetItemIndex(listEnhanceItems[index]);
    }

    public void OnDragEnhanceViewMove(Vector2 delta)
    {
        // Marks a drag as in progress, so taps reaching SetHorizontalTargetItemIndex are ignored
        // until the drag ends.
        isMove = true;

        if (Mathf.Abs(delta.x) > 0)
        {
            // Pointer pixels become value units: a 100 px drag times 0.001 moves the value by 0.1,
            // applied at once.
            this.curHorizontalValue += delta.x * factor;
            LerpTweenToTarget(0, this.curHorizontalValue);
        }
    }

    public void OnDragEnhanceViewEnd()
    {
        isMove = false;
        int closestIndex = 0;
        // Picks the item whose distance from ±0.5 is closest to the fractional part: value 0.3
        // with 5 items matches offset 0.2 exactly (|0.3 - 0.3| = 0), so the view settles there.
        float f = curHorizontalValue - (int)curHorizontalValue;
        float value = float.MaxValue;
        float x = 0.5f * (curHorizontalValue < 0 ? -1 : 1);
        for (int i = 0; i < listEnhanceItems.Count; i++)
        {
            float t = Mathf.Abs(Mathf.Abs(f) - Mathf.Abs(x - listEnhanceItems[i].CenterOffSet));
            if (t < value)
            {
                closestIndex = i;
                value = t;
            }
        }
        originHorizontalValue = curHorizontalValue;

        curHorizontalValue = (int)curHorizontalValue + (((originHorizontalValue < 0) ? -0.5f : 0.5f) - listEnhanceItems[closestIndex].CenterOffSet);
        preCenterItem = curCenterItem;
        curCenterItem = listEnhanceItems[closestIndex];
        LerpTweenToTarget(originHorizontalValue, curHorizontalValue, true);
        canChangeItem = false;
        // Indexing knifes by a list index assumes the list holds only the blades, in the order
        // InitKnife added them.
        chooseKnifePanel.SetBtn(knifes[closestIndex]);
        UPlayerUtils.Save("startCenterIndex", closestIndex);
    }
    public float fadeTime = .3f;
    public float particleTime = 1f; 
    public IEnumerator UpgradeAnim()
    {
        // The upgraded blade is the one last saved by a drag end.
        int closestIndex = UPlayerUtils.GetInt("startCenterIndex", 0);
        // The overlay is created under the item's great-grandparent, so it sits above the
        // carousel.
        GameObject bg = Instantiate(upgradeBG, listEnhanceItems[closestIndex].transform.parent.parent.parent);
        Transform knifeTrans = listEnhanceItems[closestIndex].transform.GetChild(1);
        // A copy is animated, so the carousel item stays where it is until RefreshKnife.
        GameObject cloneKnife = Instantiate(knifeTrans.gameObject);
        Vector3 position = knifeTrans.position;
        cloneKnife.transform.SetParent(bg.transform, false);
        cloneKnife.transform.position = position;
        knifeTrans = cloneKnife.transform;
        GameObject originLine = Instantiate(entityLine);
        GameObject afterLine = null;
        knifeTrans.DOLocalMoveY(yOffset, largeTime);
        bg.GetComponent<Image>().DOFade(.8f, fadeTime);
        Vector3 originScale = knifeTrans.localScale;
        // The copy rises by yOffset and grows to 2.5 times its size over largeTime while the
        // background fades in to 0.8.
        knifeTrans.DOScale(2.5f * originScale, largeTime);
        yield return new WaitForSeconds(largeTime);
        upgradeParticle.SetActive(true);
        originLine.transform.SetParent(knifeTrans);
        originLine.transform.localPosition = Vector3.zero;
        originLine.transform.localRotation = Quaternion.identity;
        originLine.transform.localScale = Vector3.one;
        Vector2 knifeSize = knifeTrans.GetComponent<RectTransform>().sizeDelta;
        originLine.GetComponent<RectTransform>().sizeDelta = knifeSize;
        originLine.GetComponent<Image>().color = originColor;
        // Sized to the blade while parented to it, then moved to the overlay keeping world space,
        // so this outline stays at the old width.
        originLine.transform.SetParent(knifeTrans.parent, true);
        yield return new WaitForSeconds(particleTime);
        upgradeParticle.SetActive(false);
        afterLine = Instantiate(entityLine);
        afterLine.GetComponent<Image>().color = afterColor;
        // This outline stays a child of the copy, so it thins along with it.
        afterLine.transform.SetParent(knifeTrans);
        afterLine.transform.localPosition = Vector3.zero;
        afterLine.transform.localRotation = Quaternion.identity;
        afterLine.transform.localScale = Vector3.one;
        float originScaleX = knifeTrans.localScale.x;
        // With levelReduce 0.9, the width is multiplied by 1 - 0.1 * 1.5 = 0.85 over thinTime.
        knifeTrans.DOScaleX(originScaleX * (1f - (1f - GameManager.Instance.levelReduce) * 1.5f), thinTime);
        yield return new WaitForSeconds(1.4f);
        Destroy(originLine);
        Destroy(afterLine);
        bg.GetComponent<Image>().DOFade(0f, fadeTime);
        // Returns the copy to uniform scale 1 and its start position; the overlay and the copy are
        // destroyed when the shrink completes.
        knifeTrans.DOScale(1f, smallTime).OnComplete(()=>{ Destroy(bg); });
        knifeTrans.DOMove(position, smallTime);
        TipTool.ShowTip(LanguageManager.GetString("升级成功"));
        // Redraws the real item at its new level, using the same width rule as InitKnife.
        RefreshKnife(closestIndex);
    }
}
