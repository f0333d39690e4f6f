using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// GMGSDK相关的回调方法处理
/// </summary>
public class SDKCallbackImpl : SDKCallback
{

	/// <summary>
	/// 初始化GMGSDK调用时的回调/以及游戏断点还原时的数据恢复
    /// <param name="data">data判断游戏是否有断点数据存在，如果data为null则没有断点数据</param>
	/// </summary>
    public void OnGotServerData(string data,List<GRewardItem> items){
        Debug.LogError("OnGotServerData:" + data);
	}


    
    /// <summary>
    /// 在服务器下发UI模式的时候调用
    /// (0:平台上没有发送过游戏UI模式或游戏关卡模式)
    /// (1:UI从右往左排列，关卡数在右边，游戏UI模式)
    /// (2:UI从左往右排列，关卡数在左边，游戏UI模式)
    /// (3:UI从左往右排列，关卡数在左边，多人(2人)PK游戏UI模式)
    /// (4:UI从左往右排列，关卡数在左边，多人(3人)PK游戏UI模式)
    /// </summary>
    /// <param name="modeId"></param>
	public void UseUIMode(int modeId){
        Debug.LogError("UseUIMode:"+modeId);
    }

	/// <summary>
	/// 如果在sdk初始化的时候传了游戏数据，那么游戏在玩的时候如果设计需求有需要更新游戏数据到平台，这时SDK会调用该方法获取游戏数据
	/// 小造型：游戏数据有不同的道具，如：飞机大战类游戏里飞机的造型；
	/// 游戏：游戏数据有血量，等级，经验等；
	/// 总的游戏数据是有sdk储存的，并且在以后先玩游戏下载游戏的时候可以还原道具数量，并且能在游戏重新下载安装时候同样显示
	/// </summary>
	public string GetUserData(){
        string data = "100_1_5,101_1_3,102_1_1,103_0_0,104_0_0";
        return data;
	}


	/// <summary>
	/// 游戏用户的消息数改变的回调监听
	/// </summary>
	/// <param name="count">Count.</param>
	public void OnMailCountChanged(int count){
        Debug.LogError("onMailCountChanged:" + count);
	}
    
	/// <summary>
	/// 获取游戏关卡数的回调监听
	/// </summary>
    public int GetGameLevel(bool isMax)
    {
        return 1;
    }

	/// <summary>
	/// 获取用户游戏内成绩情况的回调监听
	/// </summary>
    public int GetMaxScore()
    {
        return 111;
    }


	/// <summary>
	/// sdk收到消息跳转指令的回调监听
	/// </summary>
	/// <param name="data">json字符串，数据结构 {"type":1,"detail":"www.baidu.com"}</param>
    public void JumpPage(string data) {
        Debug.LogError("JumpPage(有需求的时候才需要实现该接口):" + data);
	}


    /// <summary>
    /// GMG需要显示某些提示的时候会回传回简单的需要客户端显示的内容文本
	/// 游戏需要在合适的时机将这些文本显示出来
    /// </summary>
    /// <param name="tip">提示文本</param>
    public void ShowTips(string tip)
    {
        Debug.LogError("ShowTips:" + tip);
    }



}
