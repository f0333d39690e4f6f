/*
 * Builds analytics records through static calls on an Android Java class. Each record follows a
 * fixed order: InitLog starts a record of one log type, setters fill its fields, and SendLog with
 * the same type sends it. The public methods wrap that sequence for page, play, consume and
 * payment logs, and read levels from JALDELIX.mInf. Init must run first, because each Java call is
 * skipped while the class is null, and also in the editor.
 */
using System;
using UnityEngine;

class __LogSender
{
    /// <summary>
    /// Null until Init runs on a device; every Java-calling method checks this before calling.
    /// </summary>
    AndroidJavaClass mJava;
    internal void Init()
    {
        // In the editor no Java class is created, so all logging becomes a no-op.
        if (Application.isEditor) return;
        mJava = new AndroidJavaClass("com.games.gp.sdks.account.log.LogAPI");
    }

    /// <summary>
    /// isPage maps to page type 1 and anything else to 2; the four fields are set between InitLog
    /// and SendLog of the same type.
    /// </summary>
    public void SendPageLog(bool isPage, string from, string to, string mark)
    {
        InitLog((int)_LogType.页面跳转日志);
        SetPageType(isPage ? 1 : 2);
        SetPageFrom(from);
        SetPageTo(to);
        SetPageRemark(mark);
        SendLog((int)_LogType.页面跳转日志);
    }
    public void SendStartGameLog()
    {
        // A game start reuses the play record with result code -100 and -1 for revive count,
        // distance and score, setting it apart from game over, which sends 1 for a win or 0 for a
        // loss.
        SendPlayLog(-100, -1, -1, -1, 0, 0);
    }
    public void SendGameOverLog(bool isWin, int revieveCount, float distance, float score, int gameTimeSeconds, int coinCollection)
    {
        SendPlayLog(isWin ? 1 : 0, revieveCount, distance, score, gameTimeSeconds, coinCollection);
    }
    /// <summary>
    /// Score and distance are cut to int by the casts, e.g. 12.9 becomes 12, and the road field
    /// gets GetGameLevel(false).
    /// </summary>
    void SendPlayLog(int code,int revieveCount,float distance,float score,int gameTimeSeconds,int coinCollection)
    {
        InitLog((int)_LogType.死亡日志);
        SetDeathScore((int)score);
        SetDeathDistance((int)distance);
        SetDeathRoadName(JALDELIX.mInf.GetGameLevel(false));
        SetDeathRevieveCount(revieveCount);
        SetDeathCoinCollection(coinCollection);
        SetDeathGameTime(gameTimeSeconds);
        SetDeathResult(code);
        SendLog((int)_LogType.死亡日志);
    }
    public void SendConsumeLog(bool isBuyItem, int costCount, int coinOrDiamondId, int itemIdFor, int consumePath)
    {
        InitLog((int)_LogType.消费日志);
        // The hero field joins a prefix and the item id: a bought item 25 gives "1_25", otherwise
        // "4_25".
        SetConsumeHeroId((isBuyItem ? 1 : 4) + "_" + itemIdFor);
        // The coin or diamond id goes into the card-number field, while costCount fills the
        // diamond-number field.
        SetConsumeCardNum(coinOrDiamondId);
        SetConsumeItemId(itemIdFor);
        // The distance field gets GetGameLevel(false) and the max-level field GetGameLevel(true).
        SetConsumeDistance(JALDELIX.mInf.GetGameLevel(false));
        SetConsumeDiamondNum(costCount);
        SetConsumePath(consumePath);
        SetConsumeMaxLevel(JALDELIX.mInf.GetGameLevel(true));
        SendLog((int)_LogType.消费日志);
    }
    public void SendPaymentLog(bool isBuyItem, int chargeId, int itemIdFor, int consumePath)
    {
		try{
			// The price comes from the pay config by charge id; a missing entry is logged and 0 is
			// sent as the money.
			PayItem item = U3DPayConfig.GetPayItem(chargeId);
			float money = item!=null ? item.gpPrice : 0;
			if (item == null) {
				Debug.Log("config is null");
			} else {
				Debug.Log("config : " + item.gpPrice);
			}
			InitLog ((int)_LogType.计费日志);
			SetChargeId (chargeId);
			SetChargeHeroId ((isBuyItem ? 1 : 4) + "_" + itemIdFor);
			SetChargeMoney (money);
			SetChargeLevel (JALDELIX.mInf.GetGameLevel (false));
			SetChargePath (consumePath);
			SetChargeMaxLevel (JALDELIX.mInf.GetGameLevel (true));
			SendLog ((int)_LogType.计费日志);
		}catch(Exception e){
			Debug.LogError ("sendPaymentLog Exception ===="+ e.Message);
		}
    }

    /// <summary>
    /// CallStatic resolves Java static methods by exact name and by a signature built from the C#
    /// argument types, so changing an int parameter here or in any setter changes which Java method
    /// is looked up.
    /// </summary>
    internal void InitLog(int logType)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        // Starts a new record of this type; later setters write into it until SendLog.
        mJava.CallStatic("initLogT", logType);
    }
    internal void SendLog(int logType)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        // The type passed here should match the one given to InitLog for the record being sent.
        mJava.CallStatic("sendLog", logType);
    }
    internal void SendPageLog(int logType, string data, string callback)
    {
    }

    /// <summary>
    /// Death setters fill the play record and are called by SendPlayLog between InitLog and SendLog
    /// of the same type.
    /// </summary>
    internal void SetDeathScore(int score)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setDeathScore", score);

    }
    internal void SetDeathDistance(int distance)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setDeathDistance", distance);
    }
    internal void SetDeathRoadName(int deadRoadName)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setDeathRoadName", deadRoadName);
    }
    internal void SetDeathRevieveCount(int revieveCount)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setDeathRevieveCount", revieveCount);
    }
    /// <summary>
    /// Item costs and items are sent as strings, unlike the numeric death fields.
    /// </summary>
    internal void SetDeathItemCosts(string itemCosts)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setDeathItemCosts", itemCosts);
    }
    internal void SetDeathDiamondNum(int diamondNum)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setDeathDiamondNum", diamondNum);
    }
    internal void SetDeathResult(int result)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setDeathResult", result);
    }
    internal void SetDeathItems(string items)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setDeathItems", items);
    }
    internal void SetDeathGameStar(int gameStar)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setDeathGameStar", gameStar);
    }
    internal void SetDeathCoinCollection(int coinCollection)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setDeathCoinCollection", coinCollection);
    }
    internal void SetDeathGameTime(int gameTime)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setDeathGameTime", gameTime);
    }
    internal void SetDeathPath(int path)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setDeathPath", path);
    }
    internal void SetDeathHeroId(string heroId)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setDeathHeroId", heroId);
    }

    /// <summary>
    /// Consume setters fill the consume record and are called by SendConsumeLog between InitLog and
    /// SendLog of the same type.
    /// </summary>
    internal void SetConsumeItemId(int itemId)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setConsumeItemId", itemId);
    }
    internal void SetConsumeDistance(int distance)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setConsumeDistance", distance);
    }
    internal void SetConsumeMaxLevel(int maxLevel)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setConsumeMaxLevel", maxLevel);
    }
    internal void SetConsumeCardNum(int cardNum)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setConsumeCardNum", cardNum);
    }
    internal void SetConsumeDiamondNum(int diamondNum)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setConsumeDiamondNum", diamondNum);
    }
    internal void SetConsumePath(int path)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setConsumePath", path);
    }
    internal void SetConsumeHeroId(string heroId)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setConsumeHeroId", heroId);
    }

    /// <summary>
    /// Money is passed as a float, so the Java method is looked up with a float parameter.
    /// </summary>
    internal void SetChargeMoney(float money)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setChargeMoney", money);
    }
    internal void SetChargeMaxLevel(int maxLevel)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setChargeMaxLevel", maxLevel);
    }
    internal void SetChargeId(int chargeId)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setChargeId", chargeId);
    }
    internal void SetChargeLevel(int level)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setChargeLevel", level);
    }
    internal void SetChargePath(int path)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setChargePath", path);
    }
    internal void SetChargeHeroId(string heroId)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setChargeHeroId", heroId);
    }

    /// <summary>
    /// Page setters fill the page-jump record built by SendPageLog(bool, ...).
    /// </summary>
    internal void SetPageType(int type)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setPageType", type);
    }
    internal void SetPageFrom(string from)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setPageFrom", from);
    }
    internal void SetPageTo(string To)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setPageTo", To);
    }
    internal void SetPageRemark(string remark)
    {
        if (Application.isEditor) return;
        if (mJava == null) return;
        mJava.CallStatic("setPageRemark", remark);
    }
}
