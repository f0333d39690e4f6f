/*
 * Caches the knife config list from UDataManager on first use and answers lookups over it: by id,
 * by predicate, the first id, the count, and whether every knife is owned. Every accessor calls
 * init first, so no setup is needed.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 获取数据管理类
/// </summary>
public static class DataManagerKnife
{

    /// <summary>
    /// Returns a new array on each call, so callers may change it without touching the cache.
    /// </summary>
    public static UDataKnifeConfig[] Knifes {
        get {
            init();
            return list.ToArray();
        }
        
    }

    /// <summary>
    /// Returns the cached list itself, so changes to it affect every later lookup.
    /// </summary>
    public static List<UDataKnifeConfig> ShopList {
        get { init();return list; }
    }

    public static int knifeMaxLevel = 6;
    public static float levelSub = 0.1f;

    static List<UDataKnifeConfig> list;
    /// <summary>
    /// 获取数据个数
    /// </summary>
    /// <returns></returns>
    public static int getCount()
    {
        init();
        return list.Count;
    }

    static void init()
    {
        if (list == null)
        {
            list = UDataManager.Find<UDataKnifeConfig>();
        }
    }
    /// <summary>
    /// 获取数据集合
    /// </summary>
    /// <returns></returns>
    public static List<UDataKnifeConfig> getDatasByCondition(Func<UDataKnifeConfig, bool> iter)
    {
        init();
        List<UDataKnifeConfig> data = new List<UDataKnifeConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            if (iter(list[i]))
                data.Add(list[i]);
        }

        return data;
    }



    /// <summary>
    /// 获取到编辑器ID开始位置
    /// </summary>
    /// <returns></returns>
    public static int getIDStart()
    {
        init();
        // Takes the id of the first config in load order; an empty list throws here.
        return list[0].id;
    }
    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static UDataKnifeConfig getDataByID(int id)
    {
        init();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == id)
            {
                // Linear search; null means no config has this id.
                return list[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取数据,可以设定条件
    /// </summary>
    /// <param name="iter">例子：( d => { return true; } )</param>
    /// <returns></returns>
    public static List<UDataKnifeConfig> getDataByCondition(Func<UDataKnifeConfig, bool> iter)
    {
        init();
        List<UDataKnifeConfig> data = new List<UDataKnifeConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            if (iter(list[i])) data.Add(list[i]);
        }

        return data;
    }

    /// <summary>
    /// 是否所有获取完
    /// </summary>
    /// <returns></returns>
    public static bool isAllBuy()
    {
        // Collects the knives PushUI can offer, not owned and bought with diamonds (UnlockType 2);
        // if none are left, all are bought.
        List<UDataKnifeConfig> list = getDatasByCondition(knife =>
        {
            if (knife.isGet() || knife.UnlockType != (int)UnlockType.购买)
                return false;
            else
                return true;
        });
        return list.Count <= 0;
    }
}
