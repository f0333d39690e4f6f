/*
 * Static entry point the game calls for payments, ads and game promotion, analytics and logs,
 * server parameters, and social sharing and ranking. Most public methods forward straight to one
 * of five static helper objects, so the facade keeps little state of its own: the SDKCallback
 * sink, a promotion-list event, a server-control string and a server parameter dictionary. Init
 * must run first: it installs the callback, replaces every helper with a fresh instance,
 * initializes each one, then checks the scene for U3DPayConfig and an SDKLinkUI object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class JALDELIX 
{
    /// <summary>
    /// Helpers are created when the type loads so calls never hit a null field. Until Init runs
    /// they are uninitialized; Analystics, for example, drops every log until its Init creates the
    /// Java class.
    /// </summary>
    static Push push = new Push();
    static Payment payment = new Payment();
    static Analystics analys = new Analystics();
    public static User user = new User();
    internal static __LogSender log = new __LogSender();


    /// <summary>
    /// Sink for SDK-to-game notifications; after Init it is never null, because a null argument
    /// installs DefaultSDKCallback.
    /// </summary>
    internal static SDKCallback mInf = null;

    /// <param name="callback">没有回调时，传null, 切记传过来的数据需要Uncode方法解析</param>
    public static void Init(SDKCallback callback)
    {
        Debug.LogError("Init JALDELIX");

        if (callback == null)
        {
            mInf = new DefaultSDKCallback();
        }
        else
        {
            mInf = callback;
        }


        // Init builds new helpers instead of reusing the ones from type load, so a second Init
        // discards the earlier instances and whatever they held.
        payment = new Payment();
        analys = new Analystics();
        push = new Push();
        user = new User();
        log = new __LogSender();

        // Each helper is initialized right after all five exist, so any helper can rely on the
        // others' fields being set.
        user.Init();
        payment.Init();
        push.Init();
        analys.Init();
        log.Init();


        U3DPayConfig tmpPayConfig;
        // A missing U3DPayConfig is only reported; Init carries on and payment setup is left to
        // the Payment helper.
        tmpPayConfig = GameObject.FindObjectOfType<U3DPayConfig>();
        if (tmpPayConfig == null)
        {
            Debug.LogError("你需要在场景中挂载U3DPayConfig脚本，用来配置各种计费点的信息");
        }
        // The GameObject must be named exactly "SDKLinkUI": CommonRank.Instance and
        // CommonPVPRank.Instance look it up by that name and attach themselves to it.
        SDKLinkUI manager = GameObject.FindObjectOfType<SDKLinkUI>();
        if (manager == null)
        {
            GameObject uiLink = new GameObject("SDKLinkUI");
            uiLink.AddComponent<SDKLinkUI>();
        }
    }

    /// <summary>
    /// Plain pass-through; the result arrives only through _callback.
    /// </summary>
    public static void DoCharge(int cId, bool isBuyItem, int itemIdFor, int consumePath, Action<bool> _callback)
    {
        payment.DoCharge(cId, isBuyItem, itemIdFor, consumePath, _callback);
    }

    public static void CheckMonthValidate(int chargeId, Action<bool> _callback)
    {
        payment.CheckMonthValidate(chargeId, _callback);
    }

    /// <summary>
    /// 总支付额
    /// </summary>
    /// <returns>单位是美元</returns>
    public static float TotalPay
    {
        get { return payment.TotalPay; }
    }

    /// <summary>
    /// 今日支付额
    /// </summary>
    /// <returns>单位是美元</returns>
    public static float TodayPay
    {
        get { return payment.TodayPay; }
    }



    /// <summary>
    /// 发送统计
    /// </summary>
    /// <param name="category">统计分类</param>
    /// <param name="action">事件行为</param>
    /// <param name="label">事件标签（与逻辑无关，后台记录）</param>
    public static void SendGPLog(string category, string action,string label)
    {
        analys.SendLog(category, action, label);
    }

    /// <summary>
    /// 获取游戏推广信息
    /// </summary>
    /// <param name="isOnlyForOne">是否是获取单个id</param>
    /// <param name="positioin">推广的位置，详见 PushPostion</param>
    /// <param name="_onGotDatas"></param>
    public static void GetGamePromotionData(bool isOnlyForOne, int positioin, Action<List<GameShowData>> _onGotDatas)
    {
        Debug.LogError("GetGamePromotionData");
        push.GetGamePromotionData(isOnlyForOne, positioin, _onGotDatas);
    }

    /// <summary>
    /// 游戏推广的展示统计log
    /// </summary>
    /// <param name="position">位置标示</param>
    /// <param name="adId">广告id</param>
    public static void SendGamePromotionLog(int position, int adId)
    {
        push.SendGamePromotionLog(position, adId);
    }

    /// <summary>
    /// 调用模拟画面点击游戏推广的事件
    /// </summary>
    /// <param name="item">推广的游戏</param>
    /// <param name="position">位置标示</param>
    public static void CallPushEvent(GameShowData item, int position)
    {
        push.CallPushEvent(item, position);
    }
    /// <summary>
    /// 设置是否是vip标示
    /// </summary>
    /// <param name="isVIP"></param>
    public static void SetIsVIP(bool isVIP)
    {
        push.SetIsVIP(isVIP);
    }
    /// <summary>
    /// 设置格万墙提示信息格式和基础金额
    /// </summary>
    /// <param name="tipsFormat">提示信息格式如：奖励 : %1$d(youpai)，这里的%1$d就是代表基础奖励的金额，%1$d自身携带了英文逗号，所以不能用+%1$d这样的格式显示，可以使用+ %1$d这样的</param>
    /// <param name="basicMoney">基础奖励金额</param>
    public static void SetQUARORIOWallTipsFormatAndBaisicMoneyNum(string tipsFormat, int basicMoney)
    {
        // Turns a C#-style placeholder into the Android-style one the ad wall expects. "Reward
        // {0}" becomes "Reward %1$d"; "Reward" with no placeholder becomes "Reward+ %1$d".
        // tipsFormat must not be null.
        if (!tipsFormat.Contains("{0}"))
        {
            tipsFormat += "+ %1$d";
        }
        else
        {
            tipsFormat = tipsFormat.Replace("{0}", "%1$d");
        }

        push.SetQUARORIOWallTipsFormatAndBaisicMoneyNum(tipsFormat, basicMoney);
    }

    /// <summary>
    /// 显示广告和视频
    /// </summary>
    /// <param name="position">广告展示的地点</param>
    /// <param name="resultCB">参数1：是否展示成功，参数2：推送类型，参数3：结果码，参数4：奖励相关的比率</param>
    public static void ShowAdAndVideo(int position, Action<bool,PushType,AdPlayResultCode,int> resultCB = null)
    {
        push.ShowAdAndVideo(position, resultCB);
    }

    /// <summary>
    /// 检查广告是否准备好
    /// </summary>
    /// <param name="position">地点</param>
    /// <param name="callback">回调</param>
    public static void CheckIsInterstitialAdReady(int position, Action<bool> callback)
    {
        push.CheckIsInterstitialAdReady(position, callback);
    }

    public static void CheckIsVideoAdReady(int position, Action<bool> callback)
    {
        push.CheckIsVideoAdReady(position, callback);
    }

    public static void CheckIsBannerAdReady(int position, Action<bool> callback)
    {
        push.CheckIsBannerAdReady(position, callback);
    }

    public static void CheckIsPopBannerAdReady(int position, Action<bool> callback)
    {
        push.CheckIsPopBannerAdReady(position, callback);
    }

    /// <summary>
    /// 显示banner
    /// </summary>
    /// <param name="position"></param>
    /// <param name="resultCB"></param>
    public static void ShowBanner(int position, Action<bool> resultCB)
    {
        push.ShowBanner(position, resultCB);
    }

    /// <summary>
    /// 显示banner(移动到右下角)
    /// </summary>
    /// <param name="position"></param>
    /// <param name="bottom"></param>
    /// <param name="resultCB"></param>
    public static void ShowBanner(int position,bool bottom, Action<bool> resultCB)
    {
        push.ShowBanner(position, bottom, resultCB);
    }

    public static void ShowPopBanner(int position, int width, int height, int xOffsetOfLeft, int yOffsetOfBottom, Action<bool> resultCB)
    {
        push.ShowPopBanner(position, width, height, xOffsetOfLeft, yOffsetOfBottom, resultCB);
    }

    public static void HideBanner()
    {
        push.HideBanner();
    }

    public static void ResumeBanner()
    {
        push.ResumeBanner();
    }

    public static bool HasBannerShow()
    {
        return push.HasBannerShow();
    }


    public static void HidePopBanner()
    {
        push.HidePopBanner();
    }

    public static void ResumePopBanner()
    {
        push.ResumePopBanner();
    }

    public static bool HasPopBannerShow()
    {
        return push.HasPopBannerShow();
    }

    public static void SendStartGameLog()
    {
        log.SendStartGameLog();
    }

    public static void SendGameOverLog(bool isWin, int revieveCount, float distance, float score, int gameTimeSeconds,int coinCollection)
    {
        log.SendGameOverLog(isWin, revieveCount, distance, score, gameTimeSeconds,coinCollection);
    }

    public static void SendConsumeLog(bool isBuyItem, int costCount, int coinOrDiamondId, int itemIdFor, int consumePath)
    {
        log.SendConsumeLog(isBuyItem,costCount, coinOrDiamondId,itemIdFor, consumePath);
    }

    public static void SendPageLog(bool isPage, string from, string to, string mark)
    {
        log.SendPageLog(isPage, from, to, mark);
    }





    #region 服务器控制单机游戏时使用
    /// <summary>
    /// Starts empty; callers must treat an empty string as "no server control data".
    /// </summary>
    public static string serverControlData = "";//服务器控制单机游戏时使用
    #endregion

    internal static Action<string> _onGotPackageListDataEvent;
    /// <summary>
    /// Custom accessors wrap the internal delegate field so that code inside the assembly can
    /// invoke it directly while games can only subscribe or unsubscribe.
    /// </summary>
    public static event Action<string> OnGotPackageListDataEvent
    {
        add
        {
            _onGotPackageListDataEvent += value;
        }
        remove
        {
            _onGotPackageListDataEvent -= value;
        }
    }

    #region 服务器参数组
    //服务器参数组
    internal static Dictionary<string, string> serverDynamicData = new Dictionary<string, string>();

	/// <summary>
	/// Only a value that parses as an integer decides the result. "1" or "5" gives true, "0" or
	/// "-3" gives false, and a missing key, "true" or "abc" returns defaultVal.
	/// </summary>
	public static bool GetServerParamB (string key,bool defaultVal)
	{
		string val = "";
		// A missing key leaves val empty, which fails TryParse and keeps the default.
		if (serverDynamicData.ContainsKey (key)) {
			val = serverDynamicData [key];
		}

		int _i = -1;
		if (int.TryParse (val, out _i)) {
			defaultVal = _i > 0;
		}
			
		return defaultVal;
	}

	/// <summary>
	/// Returns the stored integer when it parses. A missing key, "1.5" or text returns deaultVal.
	/// </summary>
	public static int GetServerParamI (string key,int deaultVal)
	{
		string val = "";
		if (serverDynamicData.ContainsKey (key)) {
			val = serverDynamicData [key];
		}

		int _i = -1;
		if (int.TryParse (val, out _i)) {
			deaultVal = _i;
		}

		return deaultVal;
	}

	public static float GetServerParamF (string key,float deaultVal)
	{
		string val = "";
		if (serverDynamicData.ContainsKey (key)) {
			val = serverDynamicData [key];
		}
		float _i = -1;
		// The invariant culture makes "1.5" parse on any device locale. Commas are not accepted
		// under NumberStyles.Float, so "1,5" falls back to deaultVal.
		if (float.TryParse (val, NumberStyles.Float, CultureInfo.InvariantCulture, out _i)) {
			deaultVal = _i;
		}

		return deaultVal;
	}

	/// <summary>
	/// Unlike the typed getters, this returns whatever string is stored, even an empty one;
	/// defaultVal is used only when the key is absent.
	/// </summary>
	public static string GetServerParamS (string key,string defaultVal)
	{
		string val = defaultVal;
		if (serverDynamicData.ContainsKey (key)) {
			val = serverDynamicData [key];
		}

		return val;
	}



    #endregion

    /// <summary>
    /// 弹出投诉面板
    /// </summary>
    public static void showComplaintDialog()
    {
        // Forwards to the user helper's activity dialog method.
        user.showActivityDialog();
    }
    /// <summary>
    /// 跳转到GP
    /// </summary>
    public static void jumpToGP()
    {
        user.jumpToGP();
    }

    /// <summary>
    /// Exit is delegated to the user helper; nothing here saves or cleans up first.
    /// </summary>
    public static void ExitGame()
    {
        user.exitGame();
    }

    /// <summary>
    /// 方格宝盒的解锁相关的方法
    /// </summary>
    /// <returns>是否可以显示方格宝盒</returns>
    public static Boolean canShowMoreGame()
    {
        // Forwards to the push helper, which decides whether the box can be shown.
        return push.canShowMoreGame();
    }

    /// <summary>
    /// 开始显示方格宝盒
    /// </summary>
    public static void startMoreGame()
    {
        push.startMoreGame();
    }

    #region 专题分享的相关方法
    /// <summary>
    /// Private, so games cannot reach it; the result arrives through callback.
    /// </summary>
    static void getFBFriends(Action<List<ThirdUser>> callback)
    {
        user.getFBFriends(callback);
    }
    
	/// <summary>
	/// 发送消息至FB，Caution:需要在FB中配置analysis相关参数
	/// </summary>
	/// <param name="message">发送的消息内容</param>
	public static void sendMessageToFB(String message)
    {
        user.sendMessageToFB(message);
    }

    /// <summary>
    /// 分享到twitter
    /// </summary>
    /// <param name="result">带返回结果的那么方法，结果为：成功/失败或无效（用户取消这种也算是失败）</param>
    /// <param name="imagePath">分享的image（不加该参数则默认截取当前游戏屏幕图片）的path目前仅仅支持Android平台且unity需要5.0以上</param>
    public static void ShareTwitter(Action<Boolean> result, String imagePath = "")
    {
		// The versions are compared as text, case-insensitively and culture-aware, not as numbers.
		// "4.7.2f1" sorts before "5.0", so the callback gets false without the user helper being
		// called.
		if (String.Compare (Application.unityVersion, "5.0", true) < 0) {
			Debug.Log ("twitter分享目前支持5.0以上unity打包");
			if (result != null)
				result (false);
		} else
			user.shareTwitter (result, imagePath);

    }

    public static void uploadRankScore(int score, Action<String> callback)
    {
        // The score goes to the user helper as given; the result comes back as a raw string.
        user.uploadRankScore(score, callback);
    }

    public static void getRankData(Action<String> callback)
    {
        user.getRankData(callback);
    }

    /// <summary>
    /// 分享到facebook，类似微信
    /// </summary>
    /// <param name="result">带返回结果的那么方法，结果为：成功/失败或无效（用户取消这种也算是失败）</param>
    /// <param name="imagePath">分享的image（不加该参数则默认截取当前游戏屏幕图片）的path目前仅仅支持Android平台且unity需要5.0以上</param>
    public static void ShareFacebook(Action<Boolean> result, String imagePath = "")
    {
        // Unlike ShareTwitter and ShareFacebookSlient, this path has no editor version check and
        // always calls the user helper.
        user.shareFackbook(result, imagePath);
    }

    /// <summary>
    /// 测试版功能，在已经登录的情况下分享到facebook
    /// </summary>
    /// <param name="result">带返回结果的那么方法，结果为：成功/失败或无效（用户取消这种也算是失败）</param>
    /// <param name="imagePath">分享的image（不加该参数则默认截取当前游戏屏幕图片）的path目前仅仅支持Android平台且unity需要5.0以上</param>
    public static void ShareFacebookSlient(Action<Boolean> result, String imagePath = "")
    {
		// Same textual version check as ShareTwitter, reported with false through result.
		if (String.Compare (Application.unityVersion, "5.0", true) < 0) {
			Debug.Log ("facebook分享目前支持5.0以上unity打包");
			if (result != null)
				result (false);
		} else
			user.shareFackbookSlient (result, imagePath);

    }

    // 登录FB
    public static void LoginToFacebook(Action<ThirdUser> callback)
    {
        // The signed-in user, or the helper's failure value, comes back through callback.
        user.login(callback);
    }

    /// <summary>
    /// 上传得分到Facebook，需要在FB登陆状态
    /// </summary>
    /// <param name="score">得分</param>
    /// <param name="callback">返回结果 是否成功</param>
    public static void SubmitScoreToFacebook(int score, Action<bool> callback)
    {
        // The helper takes the callback before the score, the reverse of this method's parameters.
        user.uploadScoreToFackbook(callback, score);
    }

    /// <summary>
    /// 获得好友的得分排名，需要在FB登陆状态
    /// </summary>
    /// <param name="callback">好友得分信息</param>
    public static void GetFacebookScoreRank(Action<List<ThirdUser>> callback)
    {
        // Friend scores come back as ThirdUser entries; a Facebook login via LoginToFacebook must
        // come first.
        user.getFacebookFriendsScore(callback);
    }
    #endregion
}
