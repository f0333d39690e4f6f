/*
 * Loads and caches the shop entries from UDataManager on first use, then serves the count, the
 * first id, lookup by id and filtered copies. Each accessor loads the list first.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 获取数据管理类
/// </summary>
public static class DataManagerShop
{
    /// <summary>
    /// 刷新功能列表，需要每次都刷新功能的状态
    /// </summary>
    public static List<UDataShop> ShopList {
        // Hands out the cached list itself, not a copy.
        get { init();return list; }
    }

   static List<UDataShop> list = null;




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
        if(list == null)
        {
            list = UDataManager.Find<UDataShop>();
        }
    }


    /// <summary>
    /// 获取到编辑器ID开始位置
    /// </summary>
    /// <returns></returns>
    public static int getIDStart()
    {
        init();
        // An empty list makes this throw, since index 0 does not exist.
        return list[0].id;
    }
    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static UDataShop getDataByID(int id)
    {
        init();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == id)
            {
                return list[i];
            }
        }
        // Null when no entry matches the id.
        return null;
    }
    /// <summary>
    /// 获取数据,可以设定条件
    /// </summary>
    /// <param name="iter">例子：( d => { return true; } )</param>
    /// <returns></returns>
    public static List<UDataShop> getDataByCondition(Func<UDataShop, bool> iter)
    {
        init();
        List<UDataShop> data = new List<UDataShop>();
        for (int i = 0; i < list.Count; i++)
        {
            // The returned new list keeps the cached list's order.
            if (iter(list[i])) data.Add(list[i]);
        }

        return data;
    }

}
