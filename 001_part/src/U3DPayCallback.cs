/*
 * U3DPayCallback relays native purchase results to two event delegates. U3DPayConfig turns its
 * inspector list of PayItem entries into a static chargeId lookup on Awake, which GetPayItem then
 * serves to the rest of the game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class U3DPayCallback : MonoBehaviour
{
	public Action<string> OnSuccessEvt;
	public Action<string, string> OnFailEvt;
	
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}


	void OnSuccess(string goodsId){
		Debug.Log ("Pay OnSuccess");
		if (OnSuccessEvt != null)
			OnSuccessEvt (goodsId);
	}

	void OnFail(string data){
		Debug.Log ("Pay OnFail : " + data);

		// 使用Json 转换
		var json = __Json.Deserialize(data) as Dictionary<string, object>;
		
		string goodsId = json["goodsId"].ToString();
		string msg = json["msg"].ToString();

		if(OnFailEvt!=null)OnFailEvt(goodsId, msg);
	}
}

/// <summary>
/// GMG支付项管理类
/// </summary>
public class U3DPayConfig : MonoBehaviour{
	public List<PayItem> GPPayItems;
	
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
		
		Debug.Log("___");
		// An empty list leaves any map built earlier in place, because the clear below is skipped.
		if(GPPayItems == null || GPPayItems.Count == 0) return;
		
		payIndexMaps.Clear();
		
		for(int i = 0; i < GPPayItems.Count; i++){
			var item = GPPayItems[i];
			
			if(item == null){
				continue;
			}
			
			// Entries with neither store name are left out. A repeated chargeId keeps the last
			// entry.
			if(string.IsNullOrEmpty(item.gpName) && string.IsNullOrEmpty(item.iosName)){
				continue;
			}
			
			payIndexMaps[item.chargeId] = item;
			Debug.Log("++" + item.chargeId + " , " + item.gpName + " , " + item.gpPrice);
		}
	}

	/// <summary>
	/// The map is static, so it is shared by every U3DPayConfig instance and outlives the object
	/// that filled it.
	/// </summary>
	static Dictionary<int, PayItem> payIndexMaps = new Dictionary<int, PayItem>();
	
	internal static PayItem GetPayItem(int chargeId){
		Debug.Log("GetPayItem:" + chargeId + " , " + payIndexMaps.ContainsKey(chargeId));
		// Returns null before any Awake has filled the map, or for an unknown chargeId.
		if(payIndexMaps == null || payIndexMaps.Count == 0) return null;
		if(!payIndexMaps.ContainsKey(chargeId))	return null;
		var item = payIndexMaps[chargeId];
		return item;
	}
}

/// <summary>
/// 具体支付项
/// </summary>
[Serializable]
public class PayItem{
	/// <summary>
	/// 计费点ID
	/// </summary>
	public int chargeId;
	/// <summary>
	/// 是否为包月计费
	/// </summary>
	public bool isMonthly;
	#region GP属性
	/// <summary>
	/// GP 计费名称
	/// </summary>
	public string gpName;
	/// <summary>
	/// 计费价格
	/// </summary>
	public float gpPrice;
	#endregion
	
	#region IOS属性
	/// <summary>
	/// IOS 计费名称
	/// </summary>
	public string iosName;
	/// <summary>
	/// IOS 计费价格
	/// </summary>
	public float iosPrice;
	#endregion
}
