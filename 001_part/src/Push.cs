/*
 * Forwards the game's ad, banner and promotion requests to a static Java class and hands the
 * answers to the given callbacks. Init builds the ad callback object and, outside the editor,
 * mJava. While mJava is null every query answers false, ShowAdAndVideo reports no data, promotion
 * data comes back null and the other calls do nothing. Boolean queries go through Ask. Ad results
 * arrive on the one shared callback object, and promotion lists arrive on a fresh object made for
 * each request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class Push {

	private U3DAdResultCallback callback;

	private AndroidJavaClass mJava = null;

	internal void Init(){
		var go = new GameObject("JavaAdCallback");
		callback = go.AddComponent<U3DAdResultCallback>();
		if (Application.isEditor)
			return;
		mJava = new AndroidJavaClass ("com.games.gp.sdks.ad.PushAPI");
		mJava.CallStatic ("initPush", go.name);
	}

	internal void ShowAdAndVideo(int position, Action<bool, PushType, AdPlayResultCode, int> resultCB){
		if (mJava == null) {
			if (resultCB != null) resultCB (false, PushType.AD, AdPlayResultCode.无数据, 0);
			return;
		}
		// 设备回传的比率是 float，游戏的回调收 int
		callback.OnResultEvt = (ok, type, code, rate) => {
			// Math.Round rounds halves to even, so a rate of 2.5 gives 2 and 3.5 gives 4.
			if (resultCB != null) resultCB (ok, type, code, (int)Math.Round (rate));
		};
		// The handler set just above replaces the one from the previous call, so only the latest
		// resultCB can receive a result.
		mJava.CallStatic ("showAdOrVideo", position);
	}

	bool Ask(string method, params object[] args){
		if (mJava == null)
			return false;
		// The params array becomes the Java call's arguments; with none given, the method is
		// called without arguments.
		return mJava.CallStatic<bool> (method, args);
	}

	internal void CheckIsInterstitialAdReady(int position, Action<bool> callback){
		if (callback != null) callback (Ask ("isInterstitialAdReady", position));
	}

	internal void CheckIsVideoAdReady(int position, Action<bool> callback){
		if (callback != null) callback (Ask ("isVideoAdReady", position));
	}

	internal void CheckIsBannerAdReady(int position, Action<bool> callback){
		if (callback != null) callback (Ask ("isBannerAdReady", position));
	}

	internal void CheckIsPopBannerAdReady(int position, Action<bool> callback){
		if (callback != null) callback (Ask ("isPopBannerAdReady", position));
	}

	internal void ShowBanner(int position, Action<bool> resultCB){
		ShowBanner (position, false, resultCB);
	}

	internal void ShowBanner(int position, bool bottom, Action<bool> resultCB){
		bool ok = Ask ("showBanner", position, bottom);
		if (resultCB != null) resultCB (ok);
	}

	internal void ShowPopBanner(int position, int width, int height, int xOffsetOfLeft, int yOffsetOfBottom, Action<bool> resultCB){
		bool ok = Ask ("showPopBanner", position, width, height, xOffsetOfLeft, yOffsetOfBottom);
		if (resultCB != null) resultCB (ok);
	}

	internal void HideBanner(){
		if (mJava != null) mJava.CallStatic ("hideBanner");
	}

	internal void ResumeBanner(){
		if (mJava != null) mJava.CallStatic ("resumeBanner");
	}

	internal bool HasBannerShow(){
		return Ask ("hasBannerShow");
	}

	internal void HidePopBanner(){
		if (mJava != null) mJava.CallStatic ("hidePopBanner");
	}

	internal void ResumePopBanner(){
		if (mJava != null) mJava.CallStatic ("resumePopBanner");
	}

	internal bool HasPopBannerShow(){
		return Ask ("hasPopBannerShow");
	}

	internal void GetGamePromotionData(bool isOnlyForOne, int position, Action<List<GameShowData>> _onGotDatas){
		if (mJava == null) {
			// Here the callback gets null, while a Java reply always yields a list that may be
			// empty, so callers must handle both.
			if (_onGotDatas != null) _onGotDatas (null);
			return;
		}
		// Its name is sent to Java so that the reply reaches this request's own closure.
		OnStringResult s = new GameObject ("Get_Promotion_Data_Callback_").AddComponent<OnStringResult> ();
		s.callback = (ret) => {
			List<GameShowData> datas = new List<GameShowData> ();
			// Text that fails to parse or is not an array leaves the list empty, and elements for
			// which Parse returns null are skipped.
			var list = __Json.Deserialize (ret) as List<object>;
			if (list != null) {
				for (int i = 0; i < list.Count; i++) {
					var item = GameShowData.Parse (list [i] as Dictionary<string, object>);
					if (item != null) datas.Add (item);
				}
			}
			if (_onGotDatas != null) _onGotDatas (datas);
		};
		mJava.CallStatic ("getGamePromotionData", isOnlyForOne, position, s.name);
	}

	internal void SendGamePromotionLog(int position, int adId){
		if (mJava != null) mJava.CallStatic ("sendGamePromotionLog", position, adId);
	}

	internal void CallPushEvent(GameShowData item, int position){
		if (mJava == null || item == null)
			return;
		mJava.CallStatic ("callPushEvent", item.id, position);
	}

	internal void SetIsVIP(bool isVIP){
		if (mJava != null) mJava.CallStatic ("setIsVIP", isVIP);
	}

	internal void SetQUARORIOWallTipsFormatAndBaisicMoneyNum(string tipsFormat, int basicMoney){
		if (mJava != null) mJava.CallStatic ("setWallTipsFormatAndBasicMoney", tipsFormat, basicMoney);
	}

	internal bool canShowMoreGame(){
		return Ask ("canShowMoreGame");
	}

	internal void startMoreGame(){
		if (mJava != null) mJava.CallStatic ("startMoreGame");
	}
}
