// Stand-in for the device's billing service, com.games.gp.sdks.pay.PayAPI. Billing answers UNPAID: every charge
// gets OnFail {"goodsId":..,"msg":..} on the pay callback GameObject. Only tests switch PaidForTests on.
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

namespace com.games.gp.sdks.pay
{
    public static class PayAPI
    {
        /// <summary>Set by tests alone, never by the game or the example.</summary>
        public static bool PaidForTests;

        static string callbackName;
        static readonly HashSet<string> months = new HashSet<string>();

        public static void initPay(string goName) => callbackName = goName;

        public static void pay(string goodsId, bool isMonthly)
        {
            Debug.Log("PayAPI charge " + goodsId + (PaidForTests ? ": paid" : ": unpaid"));
            if (!PaidForTests)
            {
                UnityPlayer.UnitySendMessage(callbackName, "OnFail", __Json.Serialize(new Dictionary<string, object> { ["goodsId"] = goodsId, ["msg"] = "unpaid" }));
                return;
            }
            if (isMonthly) months.Add(goodsId);
            UnityPlayer.UnitySendMessage(callbackName, "OnSuccess", goodsId);
        }

        public static bool isMonthValid(string goodsId) => months.Contains(goodsId);
    }
}
