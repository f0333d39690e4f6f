// Calls, once each, the SDK facade's public calls that the game does not reach, and prints what comes back.
// The device's own messages (package list data, rewards, jump page, UI mode) are sent the way the device
// sends them: a message to the SDK's callback objects.
using System;
using System.Collections.Generic;
using UnityEngine;

class Program
{
    static void Show(string call, object result) => Console.WriteLine("== " + call + " -> " + result);

    static void Main()
    {
        EngineHost.Reset();
        // Logs go to the console, and player prefs go to a fixed file name in the temp folder, so
        // every run of this example uses the same file.
        EngineHost.Log = Console.WriteLine;
        EngineHost.PrefsPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sdk-example.prefs.json");
        // The config object stays inactive while U3DPayConfig is added and its pay list filled,
        // and is switched on only afterwards. In Unity, Awake of a component added to an inactive
        // object waits for activation, so that code sees the list already set.
        var config = new GameObject("U3DPayConfig");
        config.SetActive(false);
        // chargeId 1 is the item that DoCharge buys at the end.
        config.AddComponent<U3DPayConfig>().GPPayItems = new List<PayItem> { new PayItem { chargeId = 1, gpName = "diamonds_100", gpPrice = 0.99f } };
        config.SetActive(true);
        // Init comes before the Find calls; JavaCallback11 and SDKLinkUI are looked up by name
        // afterwards, and a failed lookup would leave device or link null for the SendMessage
        // calls below.
        JALDELIX.Init(null);
        GameObject device = GameObject.Find("JavaCallback11"), link = GameObject.Find("SDKLinkUI");

        // SetRanks and GetRanks both use rank id "0"; GetRanks asks for 10 rows and prints the
        // player's own rank and how many rows came back.
        CommonRank.Instance.SetRanks("0", 120, "", (score, ext, data) => Show("SetRanks", score + " " + ext + " " + data));
        CommonRank.Instance.GetRanks("0", 10, "", r => Show("GetRanks", "my rank " + r.myRank.rankNum + ", " + r.ranks.Count + " rows: " + r.data));
        CommonPVPRank.Instance.SetPvpArchive("{\"score\":10,\"hero\":2}", d => Show("SetPvpArchive", d));
        CommonPVPRank.Instance.GetPvpArchive(d => Show("GetPvpArchive", d));
        CommonPVPRank.Instance.AddPvpScore("0", 5, d => Show("AddPvpScore", d));
        CommonPVPRank.Instance.GetPvpRank("0", 1, 0, d => Show("GetPvpRank", d));
        // The rival query passes the player's own uid from the SDK user.
        CommonPVPRank.Instance.GetPvpRival("0", JALDELIX.user.getUid(), d => Show("GetPvpRival", d));
        CommonPVPRank.Instance.GetPvpUserList("0", 12, d => Show("GetPvpUserList", d));
        JALDELIX.ShareTwitter(ok => Show("ShareTwitter", ok));
        JALDELIX.ShareFacebookSlient(ok => Show("ShareFacebookSlient", ok));
        JALDELIX.sendMessageToFB("shot.png");
        JALDELIX.uploadRankScore(300, d => Show("uploadRankScore", d));
        JALDELIX.getRankData(d => Show("getRankData", d));

        JALDELIX.CheckIsInterstitialAdReady(1, ok => Show("CheckIsInterstitialAdReady", ok));
        JALDELIX.CheckIsVideoAdReady(-1, ok => Show("CheckIsVideoAdReady", ok));
        JALDELIX.CheckIsBannerAdReady(1, ok => Show("CheckIsBannerAdReady", ok));
        JALDELIX.CheckIsPopBannerAdReady(1, ok => Show("CheckIsPopBannerAdReady", ok));
        JALDELIX.ShowBanner(1, ok => Show("ShowBanner", ok));
        JALDELIX.ShowBanner(1, true, ok => Show("ShowBanner bottom", ok));
        // Each HasBannerShow call comes right after a hide or resume, so the printed value is the
        // state that call left.
        JALDELIX.HideBanner(); Show("HasBannerShow after HideBanner", JALDELIX.HasBannerShow());
        JALDELIX.ResumeBanner(); Show("HasBannerShow after ResumeBanner", JALDELIX.HasBannerShow());
        JALDELIX.ShowPopBanner(2, 300, 250, 10, 20, ok => Show("ShowPopBanner", ok));
        JALDELIX.HidePopBanner(); Show("HasPopBannerShow after HidePopBanner", JALDELIX.HasPopBannerShow());
        JALDELIX.ResumePopBanner(); Show("HasPopBannerShow after ResumePopBanner", JALDELIX.HasPopBannerShow());

        JALDELIX.SendStartGameLog();
        JALDELIX.SendGameOverLog(true, 1, 30, 120, 45, 7);
        JALDELIX.SendConsumeLog(true, 20, 1, 5, 2);
        JALDELIX.SendPageLog(true, "Start", "NewMain", "play");
        JALDELIX.SendGPLog("example", "run", "sdk");

        JALDELIX.OnGotPackageListDataEvent += d => Show("OnGotPackageListDataEvent", d);
        // The JSON carries a param object. The four keys read next are the ones sent here, each
        // with a default for when a key is absent: false, 4, 1 and empty.
        device.SendMessage("onGotPackListData", "{\"param\":{\"show_ad\":\"1\",\"revive_cost\":\"6\",\"ad_rate\":\"0.5\",\"title\":\"Knives\"}}");
        Show("GetServerParamB/I/F/S", JALDELIX.GetServerParamB("show_ad", false) + " " + JALDELIX.GetServerParamI("revive_cost", 4)
            + " " + JALDELIX.GetServerParamF("ad_rate", 1) + " " + JALDELIX.GetServerParamS("title", ""));
        link.SendMessage("AddItem", "{\"status\":1,\"data\":[\"1_1_50\",\"3_1_20\"]}");
        link.SendMessage("reduceUserItems", "1_20");
        JALDELIX.user.getCDKey("WELCOME");
        JALDELIX.user.getCDKey("WELCOME");
        device.SendMessage("jumpPage", "{\"type\":1,\"detail\":\"shop\"}");
        device.SendMessage("UseUIMode", "2");
        JALDELIX.user.getAdPage();

        Show("user", JALDELIX.user.getUid() + " / " + JALDELIX.user.getNickName() + " / channel " + JALDELIX.user.getChannelId());
        JALDELIX.user.updateUserInfo("Knifer", "5550100", (ok, d) => Show("updateUserInfo", ok + " " + d));
        Show("getHelp", JALDELIX.user.getHelp());
        Show("getAbout", JALDELIX.user.getAbout());
        Show("mail count", JALDELIX.user.getNeverReadMailNum());
        JALDELIX.user.showMailDialog();
        Show("mail count after reading", JALDELIX.user.getNeverReadMailNum());
        Show("canShowMoreGame", JALDELIX.canShowMoreGame());
        JALDELIX.startMoreGame();
        JALDELIX.SetIsVIP(true);
        JALDELIX.SetQUARORIOWallTipsFormatAndBaisicMoneyNum("Reward {0}", 12000);

        // The charge uses chargeId 1, the only PayItem set up at the start; TotalPay and TodayPay
        // are printed after it.
        JALDELIX.DoCharge(1, true, 5, 2, ok => Show("DoCharge", ok));
        JALDELIX.CheckMonthValidate(1, ok => Show("CheckMonthValidate", ok));
        Show("TotalPay / TodayPay", JALDELIX.TotalPay + " / " + JALDELIX.TodayPay);
    }
}
