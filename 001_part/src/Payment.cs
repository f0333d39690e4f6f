/*
 * Starts paid purchases through a static Java pay class and hands each result back to its caller.
 * Init must run first. It builds the callback object whose success and fail events feed OnResult,
 * and outside the editor it creates mJava. DoCharge parks the caller's action in mPaying under the
 * item's gpName until OnResult finds and removes it. A success also adds the price to the totals
 * kept in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class Payment {

	private U3DPayCallback callback;

	private AndroidJavaClass mJava = null;

	// 等待结果的计费，以计费名称(goodsId)为键
	private Dictionary<string, Action<bool>> mPaying = new Dictionary<string, Action<bool>> ();

	internal void Init(){
		var go = new GameObject("JavaPayCallback");
		callback = go.AddComponent<U3DPayCallback>();
		callback.OnSuccessEvt = (goodsId) => OnResult (goodsId, true);
		callback.OnFailEvt = (goodsId, msg) => OnResult (goodsId, false);
		// In the editor mJava stays null, so DoCharge answers false at once and CheckMonthValidate
		// gives false.
		if (Application.isEditor)
			return;
		mJava = new AndroidJavaClass ("com.games.gp.sdks.pay.PayAPI");
		mJava.CallStatic ("initPay", go.name);
	}

	internal void DoCharge(int cId, bool isBuyItem, int itemIdFor, int consumePath, Action<bool> _callback){
		PayItem item = U3DPayConfig.GetPayItem (cId);
		if (item == null || mJava == null) {
			Debug.LogError ("DoCharge 无效的计费点:" + cId);
			if (_callback != null) _callback (false);
			return;
		}
		// A second charge for the same gpName before its result arrives replaces this action, so
		// the earlier callback never runs.
		mPaying [item.gpName] = (ok) => {
			if (ok) {
				AddPay (item.gpPrice);
				JALDELIX.log.SendPaymentLog (isBuyItem, cId, itemIdFor, consumePath);
			}
			if (_callback != null) _callback (ok);
		};
		mJava.CallStatic ("pay", item.gpName, item.isMonthly);
	}

	void OnResult(string goodsId, bool ok){
		Action<bool> cb;
		if (goodsId == null || !mPaying.TryGetValue (goodsId, out cb))
			return;
		// The entry is removed before invoking, so a callback that starts a new charge of the same
		// goods keeps that new entry.
		mPaying.Remove (goodsId);
		cb (ok);
	}

	internal void CheckMonthValidate(int chargeId, Action<bool> _callback){
		PayItem item = U3DPayConfig.GetPayItem (chargeId);
		bool valid = item != null && item.isMonthly && mJava != null && mJava.CallStatic<bool> ("isMonthValid", item.gpName);
		if (_callback != null) _callback (valid);
	}

	/// <summary>
	/// 总支付额，单位是美元
	/// </summary>
	internal float TotalPay {
		get { return PlayerPrefs.GetFloat ("__TotalPay", 0); }
	}

	/// <summary>
	/// 今日支付额，单位是美元，换日清零
	/// </summary>
	internal float TodayPay {
		get { return PlayerPrefs.GetString ("__PayDay", "") == Today ? PlayerPrefs.GetFloat ("__TodayPay", 0) : 0; }
	}

	static string Today {
		get { return DateTime.Now.ToString ("yyyy-MM-dd"); }
	}

	void AddPay(float money){
		// This is read before __PayDay is rewritten. With the stored day yesterday at 4.99, a 0.99
		// payment stores 0.99 for today, not 5.98.
		float today = TodayPay;
		PlayerPrefs.SetFloat ("__TotalPay", TotalPay + money);
		PlayerPrefs.SetFloat ("__TodayPay", today + money);
		PlayerPrefs.SetString ("__PayDay", Today);
		PlayerPrefs.Save ();
	}
}
