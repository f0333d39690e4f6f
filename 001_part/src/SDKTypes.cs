/*
 * Shared data shapes. GRewardItem carries one reward or consumption parsed by SDKCallbackInf, and
 * GRewardType classifies it. AdPlayResultCode and PushType describe the ad results raised by
 * U3DAdResultCallback. SDKCallback is the game-side interface that SDKCallbackInf forwards to.
 */
using System.Collections.Generic;
using UnityEngine;

public class GRewardItem{

	public int itemId;
	public int count;
	/// <summary>
	/// The raw first field of the reward string, kept alongside the type derived from it.
	/// </summary>
	public int typeId;
	public GRewardType type;
}

public enum GRewardType{
	添加物品,
	升级物品,
	解锁到指定关卡,
	解锁后面关卡,
	开启全关卡,
	消耗物品,
	类型未知
}

internal enum _LogType{
	死亡日志 = 1,
	消费日志,
	计费日志,
	产出日志 = 5,
	临时日志,
	点击日志,
	页面跳转日志,
	界面展示日志 = 10,
}

/// <summary>
/// 广告结果代码
/// </summary>
public enum AdPlayResultCode{
	成功 = 0,
	VIP跳过,
	CD,
	上限, 
	其他广告播放中,
	无数据,
	跳过,
	未知
}

/// <summary>
/// 视频类型
/// </summary>
public enum PushType{
	AD = 0, 
	Video,
	QUARORIOWall = 3, //福利墙
}

public interface SDKCallback{
	void OnMailCountChanged(int count);
	void UseUIMode(int modeId);
	void OnGotServerData(string data, List<GRewardItem> items);
	string GetUserData();
	void JumpPage(string data);
	int GetMaxScore();
	int GetGameLevel(bool isMax);
	void ShowTips(string tip);
}
