/*
 * Turns native ad-result messages into one event. Each handler parses the push type from the text
 * and raises OnResultEvt with a success flag, the PushType, a result code and a float that only
 * OnCD and OnQUARORIOWallReward fill.
 */
using System;
using System.Globalization;
using UnityEngine;

class U3DAdResultCallback : MonoBehaviour
{
	public Action<bool, PushType, AdPlayResultCode, float> OnResultEvt;

	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void OnSuccess(string data){
		Debug.LogError("OnSuccess");
		// int.Parse throws on non-numeric text, so the event is not raised. The cast does not
		// check the range, so 2 becomes an unnamed PushType.
		int pushType = int.Parse (data);
		if(OnResultEvt!=null)OnResultEvt(true, (PushType)pushType, AdPlayResultCode.成功, 0);
	}

	public void OnVIPSkip(string data){
		Debug.LogError("OnSuccess");
		int pushType = int.Parse (data);
		if(OnResultEvt!=null)OnResultEvt(true, (PushType)pushType, AdPlayResultCode.VIP跳过, 0);
	}

	public void OnFail(string data){
		Debug.LogError("OnFail");
		int pushType = int.Parse (data);
		if(OnResultEvt!=null)OnResultEvt(false, (PushType)pushType, AdPlayResultCode.未知, 0);
	}

	public void OnNoData(string data){
		Debug.LogError("OnNoData");
		int pushType = int.Parse (data);
		if(OnResultEvt!=null)OnResultEvt(false, (PushType)pushType, AdPlayResultCode.无数据, 0);
	}

	public void OnPlaying(string data){
		Debug.LogError("OnPlaying");
		int pushType = int.Parse (data);
		if(OnResultEvt!=null)OnResultEvt(false, (PushType)pushType, AdPlayResultCode.其他广告播放中, 0);
	}

	public void OnLimit(string data){
		Debug.LogError("OnLimit");
		int pushType = int.Parse(data);
		if(OnResultEvt!=null)OnResultEvt(false, (PushType)pushType, AdPlayResultCode.上限, 0);
	}

	public void OnCD(string data){
		Debug.LogError("OnCD:" + data);
		// Expects type_seconds. For example, "0_12.5" raises AD, CD and 12.5 remaining.
		var pars = data.Split('_');
		int pushType = int.Parse(pars[0]);
		float left = float.Parse(pars[1], CultureInfo.InvariantCulture);
		if(OnResultEvt!=null)OnResultEvt(false, (PushType)pushType, AdPlayResultCode.CD, left);
	}

	public void OnQUARORIOWallReward(string data){
		Debug.LogError("OnQUARORIOWallReward:" + data);
		var pars = data.Split('_');
		int pushType = int.Parse(pars[0]);
		// The second field is the amount granted, parsed with invariant culture so "3.5" reads the
		// same on any locale.
		float got = float.Parse(pars[1], CultureInfo.InvariantCulture);
		if(OnResultEvt!=null)OnResultEvt(true, (PushType)pushType, AdPlayResultCode.成功, got);
	}

	public string toString(){
		Debug.LogError("toString");
		return "[U3DAdResultCallback]";
	}
}
