// Stand-in for the device's ad and promotion service, com.games.gp.sdks.ad.PushAPI: ads are always ready and
// answer played (OnSuccess to the ad callback GameObject; positions below 0 are videos), banners show, and the
// promoted games are read from the JSON file named by the PROMOTION_FILE setting (none set: no entries).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.unity3d.player;
using UnityEngine;

namespace com.games.gp.sdks.ad
{
    public static class PushAPI
    {
        static string callbackName;
        static bool bannerLoaded, bannerShown, popLoaded, popShown;

        public static void initPush(string goName) => callbackName = goName;

        public static void showAdOrVideo(int position)
        {
            PushType type = position < 0 ? PushType.Video : PushType.AD;
            Debug.Log("PushAPI plays " + type + " at " + position);
            UnityPlayer.UnitySendMessage(callbackName, "OnSuccess", ((int)type).ToString());
        }

        public static bool isInterstitialAdReady(int position) => true;
        public static bool isVideoAdReady(int position) => true;
        public static bool isBannerAdReady(int position) => true;
        public static bool isPopBannerAdReady(int position) => true;

        public static bool showBanner(int position, bool bottom)
        {
            Debug.Log("PushAPI banner at " + position + (bottom ? ", bottom right" : ""));
            return bannerLoaded = bannerShown = true;
        }
        public static bool showPopBanner(int position, int width, int height, int xOffsetOfLeft, int yOffsetOfBottom)
        {
            Debug.Log("PushAPI pop banner at " + position + ": " + width + "x" + height + " +" + xOffsetOfLeft + "+" + yOffsetOfBottom);
            return popLoaded = popShown = true;
        }
        public static void hideBanner() => bannerShown = false;
        public static void resumeBanner() => bannerShown = bannerLoaded;
        public static bool hasBannerShow() => bannerShown;
        public static void hidePopBanner() => popShown = false;
        public static void resumePopBanner() => popShown = popLoaded;
        public static bool hasPopBannerShow() => popShown;

        static List<object> Entries()
        {
            string path = Environment.GetEnvironmentVariable("PROMOTION_FILE");
            if (string.IsNullOrEmpty(path)) return new List<object>();
            return __Json.Deserialize(File.ReadAllText(path)) as List<object> ?? new List<object>();
        }

        public static void getGamePromotionData(bool isOnlyForOne, int position, string goName)
        {
            var entries = Entries().Take(isOnlyForOne ? 1 : int.MaxValue).ToList();
            UnityPlayer.UnitySendMessage(goName, "OnResult", __Json.Serialize(entries));
        }

        public static void sendGamePromotionLog(int position, int adId) => Debug.Log("PushAPI promotion " + adId + " shown at " + position);

        public static void callPushEvent(int adId, int position)
        {
            var entry = Entries().OfType<Dictionary<string, object>>().FirstOrDefault(e => e.ContainsKey("id") && e["id"].ToString() == adId.ToString());
            Debug.Log("PushAPI promotion " + adId + " clicked at " + position + ": open " + (entry != null && entry.ContainsKey("download_link") ? entry["download_link"] : "nothing"));
        }

        public static void setIsVIP(bool isVIP) => Debug.Log("PushAPI VIP " + isVIP);

        // %1$d stands for the basic money, shown with thousands separators.
        public static void setWallTipsFormatAndBasicMoney(string tipsFormat, int basicMoney) =>
            Debug.Log("PushAPI wall tip: " + tipsFormat.Replace("%1$d", basicMoney.ToString("#,0")));

        public static bool canShowMoreGame() => Entries().Count > 0;
        public static void startMoreGame() => Debug.Log("PushAPI more games: " + __Json.Serialize(Entries()));
    }
}
