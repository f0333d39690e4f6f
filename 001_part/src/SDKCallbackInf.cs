/*
 * Receives string messages from the native SDK on a persistent GameObject and turns them into
 * game-side calls. Reward and consumption strings become GRewardItem lists sent through
 * SDKCallback.OnGotServerData. Pack-list JSON is stored in JALDELIX's static data, and other
 * messages go to SDKCallback or User. Every forward is skipped while callback is null, and
 * User.Init sets it only on the device path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class SDKCallbackInf : MonoBehaviour {

	internal SDKCallback callback;

	void Awake ()
	{
		// Keeps the receiver across scene loads: User.Init hands this GameObject's name to
		// initAPI, so the object must still exist whenever the native side reports back.
		DontDestroyOnLoad(gameObject);
	}

	void PrintLog(string message){
		Debug.LogError("SDKCallbackInf "+message);
	}

	internal void onMailCountChanged(string data){
		PrintLog("onMailCountChanged:"+data);

		// int.Parse throws on non-numeric text, and then no callback is made.
		int mailCount = int.Parse(data);
		if(callback!=null)
			callback.OnMailCountChanged(mailCount);
	}

	internal void giveUserReward(string data){
		PrintLog("giveUserReward:"+data);
		if(string.IsNullOrEmpty(data))
			return;
		
		var json = __Json.Deserialize(data) as Dictionary<string, object>;
		if(json == null){
			Debug.LogError("解析出来的数据 = " + json);
			return;
		}
		
		// Interpolation turns a numeric or string status into the same text. A status of 0 ends
		// here and nothing is forwarded.
		string code = $"{json ["status"]}";
		if (code=="0")
			return;
		
		List<object> rewards = null;
		if (json.ContainsKey ("data")) {
			rewards = json ["data"] as List<object>;
		}
		// A missing or non-list data entry still reaches ParseReward as null, which reports the
		// raw string with no items.
		ParseReward (data, rewards != null ? rewards.ToArray () : null);
	}

	void ParseReward(string serverData, object[] datas){
		if (datas == null) {
			if (callback != null)
				callback.OnGotServerData (serverData, null);
			return;
		}
		
		List<GRewardItem> items = new List<GRewardItem>();
		int star;
		int code;
		int id=-1;
		// Each entry is star_code_id. For example, "3_1_20" gives typeId 3, itemId 1, count 20 and
		// type 解锁到指定关卡. An entry with fewer than three parts throws. int.TryParse writes 0 on
		// failure, so an unparsable field ends as 0, not the preset -1.
		for (int i = 0; i < datas.Length; i++) {
			string data = datas [i].ToString ();
			string[] pars = data.Split('_');

			star = -1;
			code = -1;
			id = -1;
			int.TryParse(pars[0], out star);
			int.TryParse(pars[1], out code);
			int.TryParse(pars[2], out id);
			
			GRewardItem item = new GRewardItem ();
			item.itemId = code;
			item.count = id;
			item.typeId = star;
			items.Add(item);
			switch(star){
			case 1:
				item.type = GRewardType.添加物品;
				break;
			case 2:
				item.type = GRewardType.升级物品;
				break;
			case 3:
				// Codes other than 1, 0 and -1 leave type at its default, the first GRewardType
				// member.
				if (code == 1) {
					item.type = GRewardType.解锁到指定关卡;
				} else if (code == 0) {
					item.type = GRewardType.解锁后面关卡;
				} else if (code == -1) {
					item.type = GRewardType.开启全关卡;
				}
				break;
			default:
				item.type = GRewardType.类型未知;
				break;
			}
		}

		if(callback!=null)callback.OnGotServerData(serverData, items);
	}

	internal void reduceUserItems(string items) {
		PrintLog("reduceUserItems:"+items);
		if(string.IsNullOrEmpty(items))
			return;
		
		// Expects itemId_count. For example, "12_3" yields one 消耗物品 item for id 12 with count 3.
		// Any parse or index failure is swallowed and no callback is made.
		try{
			List<GRewardItem> reduces = new List<GRewardItem>();
			string [] ret = items.Split('_');
			int itemId = 0;
			int count = 0;
			itemId = int.Parse(ret[0]);
			count = int.Parse(ret[1]);
			GRewardItem item = new GRewardItem();
			item.itemId = itemId;
			item.count = count;
			item.type = GRewardType.消耗物品;
			reduces.Add(item);

			if(callback!=null)callback.OnGotServerData(items, reduces);

		}catch{}
	}

	internal void commonMethod(string data){
		var json = __Json.Deserialize(data) as Dictionary<string, object>;
		string method = json["method"].ToString();
		string param = json["param"].ToString();
		PrintLog("commonMethod:"+method+","+param);
	}

	internal void onGotPackListData(string data) {
		PrintLog("onGotPackListData:"+data);
		// The raw text is stored before parsing. The event below fires even for empty data or for
		// JSON without a param entry.
		if("" != data) {
			JALDELIX.serverControlData = data;
			var json = __Json.Deserialize(data) as Dictionary<string, object>;
			if (json != null) {
				if (json.ContainsKey ("param")) {
					var ret = json ["param"] as Dictionary<string, object>;
					ParseParam (ret);
				}
			}
		}

		if(JALDELIX._onGotPackageListDataEvent!=null) {
			JALDELIX._onGotPackageListDataEvent(data);
		}
	}

	private void ParseParam(Dictionary<string, object> json){
		IEnumerator e = json.Keys.GetEnumerator ();

		// Logging is on in the editor, or when getChannelId yields the value it returns in the
		// editor or before the Java class exists.
		bool PrintData = Application.isEditor || JALDELIX.user.getChannelId() == "9999999";
		
		while (e.MoveNext ()) {
			var key = e.Current.ToString ();
			if (!string.IsNullOrEmpty (key)) {
				// Invariant culture keeps a decimal like 1.5 as "1.5" on any device locale. A key
				// seen again overwrites the earlier value, and a null value becomes an empty
				// string.
				string value = Convert.ToString (json [key], System.Globalization.CultureInfo.InvariantCulture);
				JALDELIX.serverDynamicData [key] = value;
				if (PrintData) {
					Debug.Log (key + " ==> " + value);
				}
			}
		}
	}

	internal void onGotCDKey(string data){
		
		PrintLog("onGotCDKey:"+data);
		if (string.IsNullOrEmpty (data)) {
			if (JALDELIX.mInf != null) {
				JALDELIX.mInf.ShowTips ("无效的操作");
			}
		} else
			giveUserReward (data);
	}

	internal void jumpPage(string data){
		PrintLog("jumpPage : "+data);
		if (callback!=null) 
		callback.JumpPage (data);

	}
	internal void updateUserInfoResultCallback(string data){
		// This carries the result of User.updateUserInfo, whose Java call names this method as its
		// receiver.
		JALDELIX.user.updateUserInfoResultCallback(data);
	}

	internal void UseUIMode(string data){
		PrintLog("UseUIMode:"+data);

		int mode = int.Parse(data);
		if(callback!=null)
			callback.UseUIMode(mode);

	}
}
