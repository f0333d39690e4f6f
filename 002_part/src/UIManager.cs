/*
 * Opens and closes UI panels loaded from Resources under UIPrefabs, parents them to the scene
 * canvas and caches each instance by name. ShowPanel reuses a live cached panel or loads a new
 * one. HidePanel either deactivates a panel and leaves it cached for reuse, or destroys it and
 * drops the entry.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// 用于存放UI界面信息的物体的组件
/// </summary>
public class UIInfoData: MonoBehaviour
{
    public string UIName; //Prefab名称
    public string UIPath; //Prefab的加载路径
    public object[] UIParam;

    public UIInfoData(string name, string path, params object[] _params)
    {
        UIName = name;
        UIPath = path;
        UIParam = _params;
    }
}
/// <summary>
/// 该类是UI管理类,目的是用于界面的打开显示,关闭
/// </summary>
public class UIManager
{
    #region 字段
    private static UIManager _instance;          //单例
    
    //UI界面的路径,以后要修改路径的时候只要在这里修改
    public const string UI_PANEL_PATH = "UIPrefabs/";
    //添加一个子UI界面的时候用的父节点
    GameObject RootCanvas = null;
    //记录已经显示的UI界面
    private Dictionary<string, GameObject> dicOpenedUIs = new Dictionary<string, GameObject>();
    //控件的路径，比如<SelectPositionBtn>，为选择位置的按钮
    public const string UI_CONTROLS_PREFAB = "UI_Prefab/Control/";
    //界面图片路径
    public const string UI_ICON_PATH = "UI/Icon/";
    #endregion
     
    /// <summary>
    /// Created on first access and kept for the life of the process, so the cache outlives scene
    /// loads.
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UIManager();
            }
            return _instance;

        }
    }

    /// <summary>
    /// 获取Canvas对象到RootUI中
    /// </summary>
    /// <param name="name"></param>
    public void SetCanvasByName(string name=null)
    {
        // Unity's null check also treats a destroyed canvas as null, so the canvas is found again
        // after a scene change; the name defaults to Canvas.
        if (null == RootCanvas)
            RootCanvas = GameObject.Find(string.IsNullOrEmpty(name)?"Canvas":name);//获取画布

    }

    /// <summary>
    /// 显示的是哪个界面的Panel
    /// </summary>
    /// <param name="panelName"></param>
    public void ShowPanel(string panelName, int priority=0)
    {
        //给RootUI赋值
        SetCanvasByName(null);
        //声明一个游戏物体,等下用
        GameObject UIPrefab = null;
        // Without a canvas the call does nothing.
        if (null == RootCanvas)
        {
           
            return;
        }

        //如果有的话,直接从字典中获取就可以
        //什么时候需要打开界面,什么时候找字典里面获取东西.
        if (dicOpenedUIs.ContainsKey(panelName))
        {
            UIPrefab = dicOpenedUIs[panelName];
        }

        //看看UIPrefab知否为空,有可能在字典中不存在
        if (null != UIPrefab && null != UIPrefab.GetComponent<RectTransform>())
        {
            // A panel from an unloaded scene reads as null here, so it is loaded fresh below.
            UIPrefab.SetActive(true);
            var pos = UIPrefab.transform.localPosition;
            // The z position is set to minus priority, so priority 2 gives z -2.
            UIPrefab.transform.localPosition = new Vector3(pos.x, pos.y, -priority);
        }
        //字典中不存在,就要重新加载Prefab
        else
        {
            UnityEngine.Object UIPanel = Resources.Load(UI_PANEL_PATH + panelName);
            // A missing prefab is silently skipped.
            if (null != UIPanel)
            {
                //实例化
                UIPrefab = UnityEngine.Object.Instantiate(UIPanel) as GameObject;

                //设置父节点
                UIPrefab.transform.SetParent(RootCanvas.transform, false);
                UIPrefab.transform.localScale = Vector3.one;

                UIPrefab.SetActive(true);
                var pos = UIPrefab.transform.localPosition;
                UIPrefab.transform.localPosition = new Vector3(pos.x, pos.y, -priority);
                //加到字典集合中
                if (!dicOpenedUIs.ContainsKey(panelName))
                {
                    dicOpenedUIs.Add(panelName, UIPrefab);
                }
                else
                {
                    // Overwrites a stale entry left by a destroyed panel.
                    dicOpenedUIs[panelName] = UIPrefab;
                }
            }
        }

    }
    /// <summary>
    /// 会销毁此物体
    /// </summary>
    /// <param name="panelName"></param>
    /// <param name="isDestroy">true 销毁 ，false隐藏</param>
    public void HidePanel(string panelName,bool isDestroy=true)
    {
        //一个GameObj 声明个空值.存储此界面中
        GameObject UIPrefab = null;


        // Unknown names are ignored. By default the panel is destroyed and removed from the cache;
        // passing false only deactivates it, so ShowPanel can reactivate it later.
        if (!dicOpenedUIs.ContainsKey(panelName))
            return;
        UIPrefab = dicOpenedUIs[panelName];


        //判断是否成功获取到此物体，
        if (null == UIPrefab || null == UIPrefab.GetComponent<RectTransform>())
            return ;
        //如果是隐藏的话，设置不显示 

        if (!isDestroy)
        { UIPrefab.SetActive(false); return; }

        //从字典中移除
        UnityEngine.Object.Destroy(UIPrefab);
        // Removing the entry makes the next ShowPanel load a fresh instance.
        dicOpenedUIs.Remove(panelName);

    }

    public void ClearChildren(GameObject parent)
    {
        // The count is read once; Destroy is deferred to the end of the frame, so child indices
        // stay valid during the loop.
        int childCount = parent.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            UnityEngine.Object.Destroy(parent.transform.GetChild(i).gameObject);
        }
    }
}
