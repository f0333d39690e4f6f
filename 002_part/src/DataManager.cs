/*
 * Stores player progress as saved key-value pairs: per-item levels and counts keyed by a prefix
 * plus an id, diamonds as item 1, the current and maximum game level, the current knife, and
 * energy that refills over time. Changes to counts and energy notify one registered listener. A
 * purchase stores the caller's callback and request in static fields and hands the item to the
 * payment kit. callback_dealPay later reports success once. Energy reads GameManager.Instance
 * settings, so that instance must exist first.
 */
using System;
using UnityEngine;
public static class DataManager
{
    private static Action _callback;
    public static void AddListener(Action callback)
    {
        // Assignment replaces any earlier listener, so only the last one registered is notified.
        _callback = callback;
    }

    public static void removeListener(Action callback)
    {
        _callback -= callback;
    }

    public static void sendListener()
    {
        if (_callback != null)
        { 
            // Fires after saved counts or energy change; nothing happens when no listener is set.
            _callback();
        }
    }

    public const string c_keyCount = "DataManagerC";
    public const string c_keyLevel = "DataManagerL";
    public const string c_keyTime = "timeCountDown";

    #region 等级管理
    public static int getLevel(this UDataBase data)
    {
        return getLevel(data.id);
    }

    public static int getLevel(int id)
    {
        return UPlayerUtils.GetInt(c_keyLevel + id, 1);
    }

    public static void setLevel(this UDataBase data, int level)
    {
        setLevel(data.id, level);
    }
    public static void setLevel(int id, int level)
    {
        UPlayerUtils.Save(c_keyLevel + id, level);
    }

    public static void addLevel(this UDataBase data, int level)
    {
        addLevel(data.id, level);
    }
    public static void addLevel(int id, int level)
    {
        setLevel(id, getLevel(id) + level);
    }

    public static float GetScaleProportion(int id) {
        // Scale shrinks geometrically with level: with levelReduce 0.9, level 1 gives 0.9 and
        // level 3 gives 0.729.
        return Mathf.Pow(GameManager.Instance.levelReduce, getLevel(id));
    }

    public static float GetScaleProportion(this UDataKnifeConfig knife)
    {
        return GetScaleProportion(knife.id);
    }
    #endregion

    #region 道具管理
    /// <summary>
    /// Diamonds are stored as the count of item id 1.
    /// </summary>
    public static int GetDiamCount() { return getCount((int)CustomItemId.钻石); }
    public static void AddDiamCount(int count) { addCount((int)CustomItemId.钻石, count); sendListener(); }

    public static int getCount(this UDataBase data)
    {
        return getCount(data.id);
    }

    public static int getCount(int id)
    {
        // Items with no saved count read as zero: not owned.
        return UPlayerUtils.GetInt(c_keyCount + id, 0);
    }

    public static void setCount(this UDataBase data, int count)
    {
        setCount(data.id, count);
    }

    public static void setCount(int id, int count)
    {
        UPlayerUtils.Save(c_keyCount + id, count);
        sendListener();
    }

    public static void addCount(this UDataBase data, int count)
    {
        addCount(data.id, count);
    }
    public static void addCount(int id, int count)
    {
        UPlayerUtils.Save(c_keyCount + id, getCount(id) + count);
        sendListener();
    }
    /// <summary>
    /// 道具减少
    /// </summary>
    /// <param name="id"></param>
    /// <param name="useCount"></param>
    /// <returns></returns>
    public static bool useCount(int id, int useCount)
    {
        // Deducts only when enough is held: with 5 held, using 3 saves 2 and returns true, while
        // using 6 changes nothing and returns false.
        int count = getCount(id);
        if (count >= useCount)
        {
            setCount(id, count - useCount);
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool useCount(this UDataBase data, int count)
    {
        return useCount(data.id, count);
    }
    #endregion

    #region 关卡管理
    public static int GetGameLevel()
    {
        return UPlayerUtils.GetInt("level", 1);
    }
    public static void SetCurrentLevel(int level) {
        UPlayerUtils.Save("level", level);
    }

    public static void SetMaxLevel(int maxLv = 0) {
        // A nonzero argument overwrites the stored maximum; zero raises it by one, so a stored 4
        // becomes 5.
        if (maxLv != 0) {
            UPlayerUtils.Save("maxLevel", maxLv); return;
        }
        var cur = GetMaxLevel();
        UPlayerUtils.Save("maxLevel", ++cur);
    }
    public static int GetMaxLevel()
    {
        return UPlayerUtils.GetInt("maxLevel", 1);
    }

    #endregion 

    #region 商店管理
    /// <summary>
    /// 花安装包内钻石购买刀
    /// </summary>
    /// <param name="cost">价格</param>
    /// <param name="knife">刀</param>
    /// <param name="action">结果</param>
    public static void DealKnifePay(int cost, UDataKnifeConfig knife, Action<bool> action)
    {
        // Pays from the saved diamond balance without the payment kit. With enough diamonds it
        // subtracts the cost, grants one knife and reports true; otherwise it reports false and
        // changes nothing.
        if (GetDiamCount() >= cost)
        {
            AddDiamCount(-cost);
            addCount(knife, 1);
            if (action != null) action(true);
        }
        else
        {
            if (action != null) action(false);
        }
    }

    /// <summary>
    /// 只是购买,无法提升级
    /// </summary>
    /// <param name="data"></param>
    /// <param name="action"></param>
    public static void dealPay(this UDataBase data, UDealPayReason reason, Action<bool> action = null, int pageID = -1, int buyCount = 1)
    {
        // The count or level sent to the payment kit comes from getPayParam.
        dealPayCustom(data, reason, getPayParam(data, reason, buyCount), action, pageID);
    }

    public static void dealPayCustom(this UDataBase data, UDealPayReason reason, int countOrLevel, Action<bool> action = null, int pageID = -1)
    {
        // Request state lives in static fields, so only one purchase can be pending; a second call
        // replaces the first caller's callback.
        s_callbackDealPay = action;
        s_data = data;
        s_reason = reason;
        s_countOrLevel = countOrLevel;

        if (pageID == -1)
        {
            // -1 means no page was given, so the payment kit's top charge page is used.
            pageID = USDKUtils.UCommon.TopChargePageId;
        }
        // A reason outside these three starts no purchase, so the stored callback is never called.
        switch (reason)
        {
            case UDealPayReason.KNIFE:
                // Looks up the pay item for this id and count and starts a plain purchase, with
                // callback_dealPay receiving the result.
                var itemKnife = USDKUtils.UPay.GetPayConfigItem(data.id, countOrLevel, UDealPayReason.KNIFE);
                // 只是购买
                USDKUtils.UPay.Buy(itemKnife, data.id, countOrLevel, pageID, false, callback_dealPay);
                break;
            case UDealPayReason.UPGRADE:
                Debug.Log(data.id);
                var itemUpgrade = USDKUtils.UPay.GetPayConfigItem(data.id, countOrLevel, UDealPayReason.UPGRADE);
                USDKUtils.UPay.Upgrade(itemUpgrade, data.id, countOrLevel, pageID, callback_dealPay);
                break;
            case UDealPayReason.QUICK_UPGRADE:
                var itemQuickUpgrade = USDKUtils.UPay.GetPayConfigItem(data.id, countOrLevel, UDealPayReason.QUICK_UPGRADE);
                USDKUtils.UPay.QuickUpgrade(itemQuickUpgrade, data.id, countOrLevel, pageID, callback_dealPay, true);
                break;
        }
    }



    #region 内部自定义方法|勿删 

    /// <summary>
    /// UPGRADE asks for the next level (stored level 3 gives 4), KNIFE passes the buy count, and
    /// anything else sends 0.
    /// </summary>
    private static int getPayParam(UDataBase data, UDealPayReason reason, int buyCount)
    {
        switch (reason)
        {
            case UDealPayReason.UPGRADE:
                Debug.Log("level:" + getLevel(data));
                return getLevel(data) + 1;
            case UDealPayReason.KNIFE:
                return buyCount;
            case UDealPayReason.QUICK_UPGRADE:
            default:
                return 0;
        }
    }

    static UDataBase s_data;
    static UDealPayReason s_reason;
    static int s_countOrLevel;
    static int s_levelUp;
    static Action<bool> s_callbackDealPay;
    /// <summary>
    /// Runs when the payment kit reports back; any code other than SUCCESS counts as failure and is
    /// logged only in the editor.
    /// </summary>
    static void callback_dealPay(UPayResult reason, int itemID, int itemCount)
    {
        if (reason.code == UPayResultCode.SUCCESS)
        {
            
        }
        else
        {
            if (Application.isEditor)
            {
                Debug.LogError("计费失败代码:" + reason.code + " 信息:" + reason.message + " id:" + itemID + " param:" + itemCount);
            }
        }
        if (s_callbackDealPay != null)
        {
            s_callbackDealPay(reason.code == UPayResultCode.SUCCESS);
            // Cleared after one call so a later result cannot reach the same caller twice.
            s_callbackDealPay = null;
        }
    }
    #endregion

    #endregion
    #region 当前正在使用的刀
    public static int curKnifeID
    {
        get { return UPlayerUtils.GetInt("curKnifeID", 6001); }
        set { UPlayerUtils.Save("curKnifeID", value); }
    }

    public static int EnergyCount {
        get {
            // With the energy module off, energy reads as 10 and writes are ignored.
            if (!GameManager.Instance.useHP)
                return 10;
            return UPlayerUtils.GetInt(c_keyCount + (int)CustomItemId.体力, GameManager.Instance.maxEnergy);
        }
        set {
            if (!GameManager.Instance.useHP)
                return;
            int max = GameManager.Instance.maxEnergy;
            // Clamps into 0 to maxEnergy: with a max of 20, 25 saves 20 and -3 saves 0.
            int count = value >= max ? max : value;
            UPlayerUtils.Save(c_keyCount + (int)CustomItemId.体力, count >= 0 ? count : 0);
            if (EnergyCount >= GameManager.Instance.maxEnergy) {
                UPlayerUtils.Save("canRecordTime", 0);
            }
            // This flag drives GameManager.Update, which keeps adding energy only while the bar is
            // below maximum.
            GameManager.Instance.energyNotFull = EnergyCount < GameManager.Instance.maxEnergy;
            sendListener();
        }
    }


    /// <summary>
    /// Credits energy earned while the game was closed, using the last refill time that GameManager
    /// saves.
    /// </summary>
    public static void EnergyCountDown() {
        var d = UPlayerUtils.GetString(c_keyTime, string.Empty);
        // No saved time means no refill was ever recorded, so refilling is switched off.
        if (string.IsNullOrEmpty(d)) {
            GameManager.Instance.energyNotFull = false;
            return;
        }
        DateTime lastTime = DateTime.Parse(d, System.Globalization.CultureInfo.InvariantCulture);
        // Only whole intervals count: 17 minutes at 5 minutes each adds 3 points, and the setter
        // caps the total at maxEnergy.
        TimeSpan timeSpan = DateTime.Now - lastTime;
        // 每刷新5分钟加1点体力
        // A clock set back since (a time zone or daylight saving change) credits nothing.
        EnergyCount += Math.Max(0, (int)timeSpan.TotalMinutes / GameManager.Instance.energyIntervalMinu);
    }

    #endregion


    #region 是否购买
    /// <summary>
    /// 道具是否购买
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static bool isGet(int id)
    {
        // An item counts as owned when its saved count is above zero.
        return getCount(id) > 0;
    }

    public static bool isGet(this UDataBase data)
    {
        return getCount(data) > 0;
    }
    #endregion

}
