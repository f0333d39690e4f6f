// Stand-in for the device's log and analytics services, com.games.gp.sdks.account.log.LogAPI and
// com.games.gp.sdks.analysis.Analystics: a log is gathered field by field and printed when sent.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace com.games.gp.sdks.account.log
{
    public static class LogAPI
    {
        static int type;
        static readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public static void initLogT(int logType) { type = logType; fields.Clear(); }
        public static void sendLog(int logType)
        {
            Debug.Log("LogAPI log " + logType + (logType == type ? " " : " (not started) ") + __Json.Serialize(fields));
            fields.Clear();
        }

        static void Set(object value, [CallerMemberName] string setter = "") => fields[setter.Substring(3)] = value;

        public static void setDeathScore(int v) => Set(v);
        public static void setDeathDistance(int v) => Set(v);
        public static void setDeathRoadName(int v) => Set(v);
        public static void setDeathRevieveCount(int v) => Set(v);
        public static void setDeathCoinCollection(int v) => Set(v);
        public static void setDeathGameTime(int v) => Set(v);
        public static void setDeathResult(int v) => Set(v);
        public static void setConsumeHeroId(string v) => Set(v);
        public static void setConsumeCardNum(int v) => Set(v);
        public static void setConsumeItemId(int v) => Set(v);
        public static void setConsumeDistance(int v) => Set(v);
        public static void setConsumeDiamondNum(int v) => Set(v);
        public static void setConsumePath(int v) => Set(v);
        public static void setConsumeMaxLevel(int v) => Set(v);
        public static void setChargeId(int v) => Set(v);
        public static void setChargeHeroId(string v) => Set(v);
        public static void setChargeMoney(float v) => Set(v);
        public static void setChargeLevel(int v) => Set(v);
        public static void setChargePath(int v) => Set(v);
        public static void setChargeMaxLevel(int v) => Set(v);
        public static void setPageType(int v) => Set(v);
        public static void setPageFrom(string v) => Set(v);
        public static void setPageTo(string v) => Set(v);
        public static void setPageRemark(string v) => Set(v);
    }
}

namespace com.games.gp.sdks.analysis
{
    public static class Analystics
    {
        public static void Send(string category, string action, string label) =>
            Debug.Log("Analystics " + category + " / " + action + " / " + label);
    }
}
