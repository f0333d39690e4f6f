/*
 * Implements a Java interface for the Android side through AndroidJavaProxy, so Java code can ask
 * Unity for data. It returns user data from an assigned callback and activity data gathered from
 * the game, serialized as a JSON string.
 */
using System.Collections.Generic;
using UnityEngine;

internal class SDKGetterInf : AndroidJavaProxy
{
    internal SDKCallback callback;
    /// <summary>
    /// The base string is the fully qualified Java interface name; AndroidJavaProxy resolves it by
    /// that exact name.
    /// </summary>
    public SDKGetterInf() : base("com.games.gp.sdks.account.SDKGetterInf")
    {
        PrintLog("Init");
    }

    private void PrintLog(string message)
    {
        Debug.LogError("SDKGetterInf " + message);
    }

    internal string getUserData()
    {
        PrintLog("getUserData");
        // With no callback assigned, Java receives an empty string rather than null.
        if (callback != null) return callback.GetUserData();
        return "";
    }

    internal string GetActivityNeedDataJson()
    {
		PrintLog ("GetActivityNeedData");
		// 获取并传递活动需要的数据
		Dictionary<string,object> dic = new Dictionary<string, object>();
		// Max score, the GetUserData result, GetGameLevel(true) and today's and total pay go under
		// fixed keys.
		dic["score"] = JALDELIX.mInf.GetMaxScore ();
		dic ["dropCount"] = JALDELIX.mInf.GetUserData ();
		dic ["level"] = JALDELIX.mInf.GetGameLevel (true);
		dic ["dayCharge"] = JALDELIX.TodayPay;
		dic ["totalPrice"] = JALDELIX.TotalPay;
		return __Json.Serialize(dic);
    }
}
