// Stand-in for the device's account SDK, com.games.gp.sdks.account.GPSDK: the local user (uid and sign-in are
// Environment.UserName), channel id, mail, help/about, CD keys, shares (they succeed), Facebook scores and the
// score rank (kept by the rank server in RankAPI.cs). It answers by a message to the named GameObject and
// reads the game's data through the SDKGetterInf proxy that initAPI hands it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using com.games.gp.sdks.account.rank;
using com.unity3d.player;
using UnityEngine;

namespace com.games.gp.sdks.account
{
    public static class GPSDK
    {
        static AndroidJavaProxy getter;
        static string callbackName;
        static int unreadMail;
        static bool loggedIn;
        static string nickname = Environment.UserName;
        // CD key -> reward ("type_itemId_count"); a key is redeemed once.
        static readonly Dictionary<string, string> cdKeys = new Dictionary<string, string> { ["WELCOME"] = "1_1_100" };

        public static void initAPI(AndroidJavaObject activity, bool isHorizontal, AndroidJavaProxy getterInf, string goName)
        {
            getter = getterInf;
            callbackName = goName;
            unreadMail = 1;
            Debug.Log("GPSDK initAPI (" + (isHorizontal ? "landscape" : "portrait") + "), game data: " + getter.Invoke("getUserData", null));
            UnityPlayer.UnitySendMessage(callbackName, "onMailCountChanged", unreadMail.ToString());
        }

        public static string getNickName() => nickname;
        public static string getUid() => Environment.UserName;
        public static string getChannelId() => "9000000";
        public static string gethelpstr() => "Help: write to us from the complaint dialog.";
        public static string getaboutstr() => "About: " + Environment.MachineName + ", user " + getUid();
        public static int getNeverReadMailNum() => unreadMail;

        public static void updateUserInfo(string phone, string nick, string method)
        {
            nickname = nick;
            Debug.Log("GPSDK user " + nick + ", phone " + phone);
            UnityPlayer.UnitySendMessage(callbackName, method, RankServer.Ok(new Dictionary<string, object> { ["nickname"] = nick }));
        }

        public static void showMailDialog()
        {
            Debug.Log("GPSDK mail dialog: " + unreadMail + " unread");
            unreadMail = 0;
            UnityPlayer.UnitySendMessage(callbackName, "onMailCountChanged", "0");
        }

        public static void getCDKey(string cdkey)
        {
            string reward;
            string data = cdkey != null && cdKeys.TryGetValue(cdkey, out reward) ? RankServer.Ok(new List<object> { reward }) : "";
            if (data != "") cdKeys.Remove(cdkey);
            UnityPlayer.UnitySendMessage(callbackName, "onGotCDKey", data);
        }

        public static void getAdPage() => Debug.Log("GPSDK ad page");
        public static void showActivityDialog() => Debug.Log("GPSDK activity dialog, game data: " + getter.Invoke("GetActivityNeedDataJson", null));
        public static void jumpToGP() => Debug.Log("GPSDK open the store page");
        public static void exitGame() { Debug.Log("GPSDK exit"); Application.Quit(); }
        public static void sendImageMessageToFB(string imagePath) => Debug.Log("GPSDK Facebook message " + imagePath);

        static string Me() => __Json.Serialize(new Dictionary<string, object> { ["id"] = getUid(), ["name"] = nickname, ["locale"] = CultureInfo.CurrentCulture.Name });

        public static void loginFBWithCallback(string goName)
        {
            loggedIn = true;
            UnityPlayer.UnitySendMessage(goName, "OnResult", Me());
        }

        public static void uploadScoreToFBWithCallback(string goName, int score)
        {
            if (loggedIn) RankServer.Put("facebook", score, -1, true);
            UnityPlayer.UnitySendMessage(goName, "OnResult", loggedIn ? "1" : "0");
        }

        static string Users(bool withMe) => __Json.Serialize(RankServer.Ranked("facebook").Where(u => withMe || u != getUid())
            .Select(u => RankServer.Row("facebook", u)).Select(r => new Dictionary<string, object> { ["id"] = r["uid"], ["name"] = r["nickname"], ["score"] = r["score"] }).ToList());

        public static void getFBFriends(string goName) => UnityPlayer.UnitySendMessage(goName, "OnResult", Users(false));
        public static void getFacebookFriendsScoreWithCallback(string goName) => UnityPlayer.UnitySendMessage(goName, "OnResult", Users(true));

        public static void shareFBWithCallback(string goName, bool silent, string imagePath) => UnityPlayer.UnitySendMessage(goName, "OnResult", "1");
        public static void shareTwitterWithCallback(string goName, string text, string imagePath) => UnityPlayer.UnitySendMessage(goName, "OnResult", "1");

        public static void uploadRankScoreT(int score, string method)
        {
            var e = RankServer.Put("score", score, -1, true);
            RankServer.Answer(method, RankServer.Ok(new Dictionary<string, object> { ["score"] = e.score, ["rank"] = RankServer.Ranked("score").IndexOf(getUid()) + 1 }));
        }

        public static void getRanksDataT(string method) => RankServer.Answer(method, RankServer.Ranks("score", 1, 100));
    }
}
