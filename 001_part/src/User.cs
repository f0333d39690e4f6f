/*
 * Wraps the Java account SDK class behind AndroidJavaClass static calls. Init must run first. It
 * creates the SDKCallbackInf receiver and, outside the editor, creates mJava and calls initAPI
 * with the current activity, orientation, an SDKGetterInf and the receiver's GameObject name. Most
 * calls return early or a fixed placeholder in the editor or while mJava is null. Asynchronous
 * results come back through GameObjects whose names are passed to Java, or through stored update
 * and rank callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class User {

	internal SDKCallbackInf callback;

	/// <summary>
	/// Stays null in the editor and before Init, which is what most methods check before calling
	/// Java.
	/// </summary>
	private AndroidJavaClass mJava = null; 

	/// <summary>
	/// Holds only the latest updateUserInfo callback. A second call before a result replaces the
	/// first, and the callback is not cleared after use.
	/// </summary>
	private Action<bool, string> mUpdateNicknameCallback;

	internal void Init(){
		var go = new GameObject("JavaCallback11");
		callback=go.AddComponent<SDKCallbackInf>();
		// In the editor the receiver exists but its SDK callback is never assigned here.
		if (Application.isEditor)
			return;
		mJava = new AndroidJavaClass ("com.games.gp.sdks.account.GPSDK");  
		using(AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (var activy = player.GetStatic<AndroidJavaObject>("currentActivity")) {
			callback.callback = JALDELIX.mInf;
			
			// A square screen counts as portrait. For example, 1920x1080 gives true.
			bool isHorizontal = Screen.width > Screen.height;
			Debug.LogError ("width=" + Screen.width);
			Debug.LogError ("height=" + Screen.height);
			Debug.LogError ("isHorizontal=" + isHorizontal);
			
			mJava.CallStatic("initAPI", activy, isHorizontal, new SDKGetterInf{callback = JALDELIX.mInf}, go.name);
			
		}
	}

	public string getNickName(){
		if (Application.isEditor) {
			return Environment.UserName;
		}
		if (mJava == null) return "";
		return mJava.CallStatic<string> ("getNickName");
	}

	public string getChannelId(){
		if (Application.isEditor)
			return "9999999";
		
		// This returns the same value as the editor branch, which SDKCallbackInf.ParseParam uses
		// to turn on logging.
		if (mJava == null)
			return "9999999";
		return mJava.CallStatic<string> ("getChannelId");
	}

	public void updateUserInfo(string nickname, string phone, Action<bool, string> callback){
		mUpdateNicknameCallback = callback;
		if (Application.isEditor) {
			if (ServerTest.Instance != null) {
				Dictionary<string, string> parm = new Dictionary<string, string> ();
				parm ["nickname"] = nickname;
				parm ["phone"] = phone;
				ServerTest.Instance.getFromServer_ ("user/updateUser", parm,updateUserInfoResultCallback);
			}else{
				// With no test server, the empty result is reported at once as success.
				updateUserInfoResultCallback("");
			}
		} else{
			if(mJava==null)
				return;
			// Phone comes before nickname here. The last argument names the SDKCallbackInf method
			// that receives the result.
			mJava.CallStatic("updateUserInfo", phone, nickname, "updateUserInfoResultCallback");
		}
	}

	internal void updateUserInfoResultCallback(string data){
		if (mUpdateNicknameCallback == null)
			return;
		// Empty data counts as success. Otherwise only a status that parses to 1 succeeds. For
		// example, {"status":1} gives true, while {"status":2}, a missing status (read as -1),
		// non-object JSON or a parse exception all give false.
		if(string.IsNullOrEmpty(data)){
			mUpdateNicknameCallback(true, data);
			return;
		}
		try{
			var json = __Json.Deserialize(data) as Dictionary<string, object>;
			if(json!=null){
				string resultCode = json.ContainsKey("status")?json["status"].ToString():"-1";
				int resCode = -1;
				int.TryParse(resultCode, out resCode);
				if(resCode==1){
					mUpdateNicknameCallback(true, data);
				}else{
					mUpdateNicknameCallback(false, data);
				}
				
			}else{
				mUpdateNicknameCallback(false, data);
			}
		}catch{
			mUpdateNicknameCallback(false, data);
		}
	}

	public string getUid(){
		if (Application.isEditor) {
			return Environment.UserName;
		}
		if (mJava == null) return "";
		return mJava.CallStatic<string> ("getUid");
	}

	public void getCDKey(string cdkey){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		mJava.CallStatic ("getCDKey", cdkey);
	}

	public void getAdPage(){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		mJava.CallStatic ("getAdPage");
	}

	public void showMailDialog(){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		mJava.CallStatic ("showMailDialog", null);
	}

	public int getNeverReadMailNum(){
		// The editor reports one unread mail so that mail UI can be exercised without the SDK.
		if(Application.isEditor) return 1;
		int mailCount = 0;
		if (mJava == null)
			return 0;
		mailCount = mJava.CallStatic<int> ("getNeverReadMailNum");
		return mailCount;
	}

	void SynaData(){
	}

	public string getHelp(){
		if (Application.isEditor)
			return "PC Help";
		if (mJava == null)
			return "";
		return mJava.CallStatic<string> ("gethelpstr");
	}

	public string getAbout(){
		if (Application.isEditor)
			return "PC About";
		if (mJava == null)
			return "";
		return mJava.CallStatic<string> ("getaboutstr");
	}

	internal void getFBFriends(Action<List<ThirdUser>> result){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		// Each call adds a new GameObject with the same name and passes that name to Java as the
		// result receiver.
		OnStringResult s=new GameObject("Get_Facebook_Friends_Callback_").AddComponent<OnStringResult>();
		s.callback=(ret)=>{
			if(result!=null)result(parseUser(ret));
		};
		mJava.CallStatic("getFBFriends", s.name);
	}

	internal void sendMessageToFB(string imagePath){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		mJava.CallStatic("sendImageMessageToFB", imagePath);
	}

	internal void login(Action<ThirdUser> callback){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		OnStringResult s=new GameObject("Facebook_Login_Callback_").AddComponent<OnStringResult>();
		s.callback=(ret)=>{
			if(callback!=null){
				// An empty login result is reported as a null user. Otherwise the JSON object is
				// handed to ThirdUser.Parse.
				if(string.IsNullOrEmpty(ret))
					callback(null);
				else{
					var json = __Json.Deserialize(ret) as Dictionary<string, object>;
					ThirdUser user = ThirdUser.Parse(json);
					callback(user);
				}

			}
		};
		mJava.CallStatic("loginFBWithCallback", s.name);
	}

	internal void uploadScoreToFackbook(Action<bool> result, int score){
		if (Application.isEditor)
			return;
		Debug.LogError ("->" + score);
		if (mJava == null)
			return;
		OnShareResult s=new GameObject("Upload_Facebook_Callback_").AddComponent<OnShareResult>();
		s.callback=result;

		mJava.CallStatic("uploadScoreToFBWithCallback", s.name, score);
	}


	internal void getFacebookFriendsScore(Action<List<ThirdUser>> result){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		OnStringResult s=new GameObject("Get_Facebook_Friends_Score_Callback_").AddComponent<OnStringResult>();
		s.callback=(ret)=>{
			if(result!=null){ 
				result(parseUser(ret));
			}
		};
		mJava.CallStatic("getFacebookFriendsScoreWithCallback", s.name);
	}

	private List<ThirdUser> parseUser(string data){
		if (string.IsNullOrEmpty (data))
			return null;
		// Returns null for empty text or JSON that is not an array. Non-object elements reach
		// ThirdUser.Parse as null.
		var list = __Json.Deserialize(data) as List<object>;
		if (list == null)
			return null;
		List<ThirdUser> user = new List<ThirdUser>();
		for(int i = 0; i < list.Count; i++){
			var item = ThirdUser.Parse(list[i] as Dictionary<string, object>);
			user.Add(item);
		}
		return user;
	}

	internal void shareFackbook(Action<bool> result, string imagePath){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		OnShareResult s=new GameObject("Share_Facebook_Callback_").AddComponent<OnShareResult>();
		s.callback=result;
		mJava.CallStatic("shareFBWithCallback", s.name,false, imagePath);
	}
	
	internal void shareFackbookSlient(Action<bool> result, string imagePath){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		OnShareResult s=new GameObject("Share_Facebook_Callback_").AddComponent<OnShareResult>();
		s.callback=result;
		// This is identical to shareFackbook except that the flag passed to Java is true.
		mJava.CallStatic("shareFBWithCallback", s.name,true, imagePath);
	}

	internal void shareTwitter(Action<bool> result, string imagePath){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		OnShareResult s=new GameObject("Share_Twitter_Callback_").AddComponent<OnShareResult>();
		s.callback=result;
		// The share text is passed as empty, so only the image path is supplied.
		mJava.CallStatic("shareTwitterWithCallback", s.name, "",  imagePath);
	}

	internal void showActivityDialog(){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		mJava.CallStatic("showActivityDialog");
	}


	internal void jumpToGP(){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		mJava.CallStatic("jumpToGP");
	}

	public void exitGame(){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		mJava.CallStatic("exitGame");
	}

	internal void uploadRankScore(int score, Action<string> callback){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		// The callback is kept on the shared SDKLinkUI instance, and Java is told which receiver
		// method to call. A second upload before the result replaces the earlier callback.
		SDKLinkUI.Instance.uploadRankCB = callback;
		mJava.CallStatic("uploadRankScoreT", score, "OnUploadRankScoreResultReceiver");
	}

	internal void getRankData(Action<string> callback){
		if (Application.isEditor)
			return;
		if (mJava == null)
			return;
		// The same pattern as uploadRankScore, with its own stored callback field.
		SDKLinkUI.Instance.getRanksDataCB = callback;
		mJava.CallStatic("getRanksDataT", "OnGetRankDataResultReceiver");
	}
}
