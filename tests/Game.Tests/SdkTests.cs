/*
 * Exercises the SDK facade JALDELIX end to end. Boot resets the engine, routes engine log lines
 * into a list, and installs a pay config with a recording callback. Each test then calls JALDELIX
 * or sends messages to named device objects, and asserts on the log, on what the callback
 * recorded, or on values returned. Rec answers the SDK's questions with fixed values (user data
 * 100_1_5, max score 77, levels 9 and 4), so tests can find those numbers in device output. The
 * later tests pin lower-level rules: the bundled JSON reader and writer, reward code parsing, ad
 * rate rounding and persisted pay totals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.games.gp.sdks.pay;
using UnityEngine;
using Xunit;

// The SDK's jobs through JALDELIX and the device stand-in, then the rules they rest on.
public class SdkTests
{
    /// <summary>
    /// Records each callback as a line of text in got and keeps the latest reward list in items.
    /// Its getters return fixed values that tests look for in the log.
    /// </summary>
    class Rec : SDKCallback
    {
        public readonly List<string> got = new List<string>();
        /// <summary>
        /// Replaced on every OnGotServerData call, so it holds only the latest delivery, which may
        /// be null.
        /// </summary>
        public List<GRewardItem> items;
        public void OnMailCountChanged(int count) => got.Add("mail " + count);
        public void UseUIMode(int modeId) => got.Add("mode " + modeId);
        public void OnGotServerData(string data, List<GRewardItem> items) { this.items = items; got.Add("data " + data); }
        public string GetUserData() => "100_1_5";
        public void JumpPage(string data) => got.Add("jump " + data);
        public int GetMaxScore() => 77;
        /// <summary>
        /// Returns 9 when the maximum is asked for, which shows up below as ConsumeMaxLevel and as
        /// level.
        /// </summary>
        public int GetGameLevel(bool isMax) => isMax ? 9 : 4;
        public void ShowTips(string tip) => got.Add("tip " + tip);
    }

    /// <summary>
    /// xUnit makes a new instance for each test, so this list starts empty in every test.
    /// </summary>
    readonly List<string> log = new List<string>();
    /// <summary>
    /// Holds charge point 1's product name, so a late paid answer can be sent for it.
    /// </summary>
    string gems;
    /// <summary>
    /// Found by name on each access, so it is looked up only after Boot has created it.
    /// </summary>
    static GameObject Device => GameObject.Find("JavaCallback11");

    // Engine reset, fresh prefs, a pay config with charge points 1 (0.99$) and 2 (monthly, 4.99$), then Init.
    Rec Boot(bool nullCallback = false)
    {
        Fresh.Engine();
        EngineHost.Log = log.Add;
        var rec = new Rec();
        // Each Boot draws new product names from Guid, so no two boots share a product name.
        Fresh.Sdk(nullCallback ? null : rec, new List<PayItem> {
            new PayItem { chargeId = 1, gpName = gems = "gems_" + Guid.NewGuid(), gpPrice = 0.99f },
            new PayItem { chargeId = 2, gpName = "month_" + Guid.NewGuid(), gpPrice = 4.99f, isMonthly = true } });
        return rec;
    }

    bool? Charge(int chargeId)
    {
        bool? result = null;
        // The result is read right after the call, so a non-null value means the answer came back
        // synchronously; null means no answer came.
        JALDELIX.DoCharge(chargeId, true, 5, 2, ok => result = ok);
        return result;
    }

    [Fact]
    public void InitWithNullCallbackUsesDefaultAndReportsMail()
    {
        // With no callback given, the SDK falls back to a default callback that writes mail counts
        // to the log.
        Boot(nullCallback: true);
        Assert.Contains("OnMailCountChanged:1", log);
        Assert.Equal(1, JALDELIX.user.getNeverReadMailNum());
        JALDELIX.user.showMailDialog();
        // Showing the mail dialog marks the mail read: the count goes from 1 to 0 and is reported
        // again.
        Assert.Equal(0, JALDELIX.user.getNeverReadMailNum());
        Assert.Contains("OnMailCountChanged:0", log);
    }

    [Fact]
    public void ChargeIsUnpaidAndTotalsStayZero()
    {
        Boot();
        // Billing answers unpaid by default, so totals stay 0 and no type 3 log is written.
        Assert.False(Charge(1));
        bool? month = null;
        JALDELIX.CheckMonthValidate(2, ok => month = ok);
        Assert.False(month);
        Assert.Equal(0f, JALDELIX.TotalPay);
        Assert.Equal(0f, JALDELIX.TodayPay);
        Assert.DoesNotContain(log, l => l.StartsWith("LogAPI log 3"));
    }

    [Fact]
    public void AdsPlayAndBannersShow()
    {
        Boot();
        var got = new List<string>();
        // The second call passes no callback, so got ends up with only the first call's result.
        JALDELIX.ShowAdAndVideo(-1, (ok, type, code, rate) => got.Add(ok + " " + type + " " + code + " " + rate));
        JALDELIX.ShowAdAndVideo(4);
        Assert.Equal(new[] { "True Video 成功 0" }, got);
        JALDELIX.CheckIsVideoAdReady(-1, ok => got.Add("ready " + ok));
        Assert.Equal("ready True", got.Last());
        JALDELIX.ShowBanner(1, ok => got.Add("banner " + ok));
        Assert.True(JALDELIX.HasBannerShow());
        JALDELIX.HideBanner();
        Assert.False(JALDELIX.HasBannerShow());
        // ResumeBanner brings back the banner that HideBanner hid.
        JALDELIX.ResumeBanner();
        Assert.True(JALDELIX.HasBannerShow());
    }

    [Fact]
    public void GameLogsAndAnalyticsReachTheDevice()
    {
        Boot();
        JALDELIX.SendGameOverLog(true, 2, 30, 120, 45, 7);
        JALDELIX.SendConsumeLog(false, 20, 1, 6, 3);
        JALDELIX.SendGPLog("cat", "act", "lab");
        // Type 1 lines carry the game-over values, for example a score of 120.
        Assert.Contains(log, l => l.StartsWith("LogAPI log 1 ") && l.Contains("\"DeathScore\":120") && l.Contains("\"DeathResult\":1") && l.Contains("\"DeathRoadName\":4"));
        Assert.Contains(log, l => l.StartsWith("LogAPI log 2 ") && l.Contains("\"ConsumeHeroId\":\"4_6\"") && l.Contains("\"ConsumeMaxLevel\":9"));
        Assert.Contains("Analystics cat / act / lab", log);
    }

    [Fact]
    public void ServerParamsFromPackageListData() => Fresh.Culture("de-DE", () =>
    {
        // On a comma-decimal phone: the server's dot decimals, as text ("f") or number ("g"), read the same.
        Boot();
        string got = null;
        JALDELIX.OnGotPackageListDataEvent += d => got = d;
        // Mixes string and number values, plus "bad", which parses as neither a bool nor a number.
        string data = "{\"param\":{\"on\":\"1\",\"off\":0,\"n\":\"6\",\"f\":\"0.5\",\"g\":0.5,\"s\":\"x\",\"bad\":\"abc\"}}";
        Device.SendMessage("onGotPackListData", data);
        Assert.Equal(data, got);
        Assert.Equal(data, JALDELIX.serverControlData);
        Assert.True(JALDELIX.GetServerParamB("on", false));
        Assert.False(JALDELIX.GetServerParamB("off", true));
        // Unparseable values fall back to the given default.
        Assert.True(JALDELIX.GetServerParamB("bad", true));
        Assert.Equal(6, JALDELIX.GetServerParamI("n", 1));
        Assert.Equal(3, JALDELIX.GetServerParamI("bad", 3));
        // Under de-DE the decimal separator is a comma, yet both the text "0.5" and the number 0.5
        // read as 0.5.
        Assert.Equal(0.5f, JALDELIX.GetServerParamF("f", 1));
        Assert.Equal(0.5f, JALDELIX.GetServerParamF("g", 1));
        Assert.Equal("x", JALDELIX.GetServerParamS("s", ""));
        Assert.Equal("d", JALDELIX.GetServerParamS("missing", "d"));
    });

    [Fact]
    public void RewardsCdKeysJumpPageAndUiMode()
    {
        var rec = Boot();
        // The first use of WELCOME grants item 1 with count 100 and type 1; reusing the key only
        // produces a tip.
        JALDELIX.user.getCDKey("WELCOME");
        Assert.Equal(new[] { 1, 100, 1 }, new[] { rec.items[0].itemId, rec.items[0].count, rec.items[0].typeId });
        JALDELIX.user.getCDKey("WELCOME");
        Assert.Equal("tip 无效的操作", rec.got.Last());
        Device.SendMessage("jumpPage", "{\"type\":1}");
        Device.SendMessage("UseUIMode", "2");
        Assert.Equal(new[] { "jump {\"type\":1}", "mode 2" }, rec.got.Skip(rec.got.Count - 2));
        // "7_3" comes back as a single item of the consume type with count 3.
        GameObject.Find("SDKLinkUI").SendMessage("reduceUserItems", "7_3");
        Assert.Equal(GRewardType.消耗物品, rec.items.Single().type);
        Assert.Equal(3, rec.items.Single().count);
    }

    [Fact]
    public void CommonAndPvpRanksAreKeptAndRanked()
    {
        Boot();
        string board = "b" + Guid.NewGuid();
        var scores = new List<float>();
        // A lower score does not replace the kept best, so both calls report 50.
        CommonRank.Instance.SetRanks(board, 50, "", (s, e, d) => scores.Add(s));
        CommonRank.Instance.SetRanks(board, 20, "", (s, e, d) => scores.Add(s));
        Assert.Equal(new[] { 50f, 50f }, scores);
        CommonRankData ranks = null;
        CommonRank.Instance.GetRanks(board, 10, "", r => ranks = r);
        Assert.Equal(1, ranks.myRank.rankNum);
        Assert.Equal(50f, ranks.ranks.Single().score);
        string pvp = null;
        // PVP scores add up: 5 + (−2) = 3.
        CommonPVPRank.Instance.AddPvpScore(board, 5, d => pvp = d);
        CommonPVPRank.Instance.AddPvpScore(board, -2, d => pvp = d);
        CommonPVPRank.Instance.GetPvpRank(board, 1, 0, d => pvp = d);
        // __Json reads integers as long, hence the expected 3L.
        var mine = (Dictionary<string, object>)((Dictionary<string, object>)__Json.Deserialize(pvp))["myRank"];
        Assert.Equal(3L, mine["score"]);
    }

    [Fact]
    public void FacebookTwitterLoginScoresAndRankUpload()
    {
        Boot();
        ThirdUser me = null;
        bool? shared = null, twitter = null, submitted = null;
        List<ThirdUser> friends = null;
        JALDELIX.LoginToFacebook(u => me = u);
        // The logged-in id is the operating system's user name.
        Assert.Equal(Environment.UserName, me.id);
        JALDELIX.SubmitScoreToFacebook(2000000001, ok => submitted = ok);
        JALDELIX.GetFacebookScoreRank(l => friends = l);
        Assert.True(submitted);
        Assert.Equal(2000000001, friends.Single(f => f.id == me.id).score);
        JALDELIX.ShareFacebook(ok => shared = ok);
        JALDELIX.ShareTwitter(ok => twitter = ok);
        Assert.True(shared == true && twitter == true);
        string up = null, data = null;
        JALDELIX.uploadRankScore(2000000001, d => up = d);
        JALDELIX.getRankData(d => data = d);
        Assert.Contains("\"rank\":1", up);
        Assert.Contains("\"myRank\":{", data);
    }

    [Fact]
    public void PromotionDataFromTheFileAndPushEvents()
    {
        Boot();
        // Before the file is set there is nothing to show.
        Assert.False(JALDELIX.canShowMoreGame());
        string file = Path.GetTempFileName();
        // The id 12 is given as a string and 13 as a number, and both read as ints; screen 1 marks
        // the first game as horizontal.
        File.WriteAllText(file, "[{\"id\":\"12\",\"title\":\"A\",\"download_link\":\"https://a.example\",\"screen\":1},{\"id\":13,\"title\":\"B\"}]");
        Environment.SetEnvironmentVariable("PROMOTION_FILE", file);
        try
        {
            List<GameShowData> all = null, one = null;
            JALDELIX.GetGamePromotionData(false, 0, l => all = l);
            // Passing true returns just one game.
            JALDELIX.GetGamePromotionData(true, 0, l => one = l);
            Assert.Equal(new[] { 12, 13 }, all.Select(g => g.id));
            Assert.True(all[0].isHorizontal);
            Assert.Single(one);
            Assert.True(JALDELIX.canShowMoreGame());
            all[0].clickEvt(3);
            Assert.Contains("PushAPI promotion 12 clicked at 3: open https://a.example", log);
            JALDELIX.SetQUARORIOWallTipsFormatAndBaisicMoneyNum("Get {0}", 12000);
            Assert.Contains("PushAPI wall tip: Get 12,000", log);
        }
        finally { Environment.SetEnvironmentVariable("PROMOTION_FILE", null); }
    }

    [Fact]
    public void UserInfoHelpAboutAndUpdate()
    {
        Boot();
        Assert.Equal(Environment.UserName, JALDELIX.user.getUid());
        Assert.NotEqual("", JALDELIX.user.getHelp());
        Assert.NotEqual("", JALDELIX.user.getAbout());
        string result = null;
        JALDELIX.user.updateUserInfo("Neo", "555", (ok, d) => result = ok + " " + d);
        Assert.Equal("Neo", JALDELIX.user.getNickName());
        Assert.StartsWith("True", result);
    }

    [Fact]
    public void DeviceReadsTheGamesData()
    {
        Boot();
        Assert.Contains("GPSDK initAPI (portrait), game data: 100_1_5", log);
        JALDELIX.showComplaintDialog();
        string line = log.Single(l => l.StartsWith("GPSDK activity dialog, game data: "));
        // The JSON part of the line starts at its first brace.
        var json = (Dictionary<string, object>)__Json.Deserialize(line.Substring(line.IndexOf('{')));
        Assert.Equal(77L, json["score"]);
        Assert.Equal("100_1_5", json["dropCount"]);
        Assert.Equal(9L, json["level"]);
    }

    [Fact]
    public void JsonRoundTripsEdgeCases()
    {
        Boot();
        // Covers escapes, long.MaxValue, a decimal, an exponent, null, false, nested empty
        // containers and a negative number.
        string text = "{\"s\":\"é\\\"\\n\\u0041\",\"i\":9223372036854775807,\"d\":1.0,\"e\":1e2,\"n\":null,\"b\":false,\"a\":[[],{}],\"neg\":-5}";
        var d = (Dictionary<string, object>)__Json.Deserialize(text);
        Assert.Equal("é\"\nA", d["s"]);
        Assert.Equal(long.MaxValue, d["i"]);
        Assert.Equal(1.0, d["d"]);
        Assert.Equal(100.0, d["e"]);
        Assert.Null(d["n"]);
        Assert.Equal(false, d["b"]);
        Assert.Equal(-5L, d["neg"]);
        Assert.IsType<List<object>>(((List<object>)d["a"])[0]);
        Assert.Equal(text.Replace("\\u0041", "A").Replace("1.0", "1").Replace("1e2", "100"), __Json.Serialize(d));
        Assert.Null(__Json.Deserialize(""));
        // Truncated or empty input gives null instead of throwing.
        Assert.Null(__Json.Deserialize("{\"a\":"));
        Assert.Null(__Json.Deserialize(null));
    }

    [Fact]
    public void RewardTypesFollowTheRewardCode()
    {
        var rec = Boot();
        var link = GameObject.Find("SDKLinkUI");
        // Each code is split on "_": "1_7_5" gives typeId 1, itemId 7 and count 5. For type 3, the
        // second part (1, 0 or −1) picks between three different reward types, and type 9 is
        // unknown.
        link.SendMessage("AddItem", "{\"status\":1,\"data\":[\"1_7_5\",\"2_3_1\",\"3_1_9\",\"3_0_0\",\"3_-1_0\",\"9_1_1\"]}");
        Assert.Equal(new[] { GRewardType.添加物品, GRewardType.升级物品, GRewardType.解锁到指定关卡, GRewardType.解锁后面关卡, GRewardType.开启全关卡, GRewardType.类型未知 },
            rec.items.Select(i => i.type));
        Assert.Equal(new[] { 7, 5, 1 }, new[] { rec.items[0].itemId, rec.items[0].count, rec.items[0].typeId });
        int calls = rec.got.Count;
        // A status of 0 delivers nothing, so the callback is not called.
        link.SendMessage("AddItem", "{\"status\":0,\"data\":[\"1_7_5\"]}");
        Assert.Equal(calls, rec.got.Count);
        // Status 1 without data delivers a null list.
        link.SendMessage("AddItem", "{\"status\":1}");
        Assert.Null(rec.items);
    }

    [Fact]
    public void AdResultRateIsRoundedToInt() => Fresh.Culture("de-DE", () =>
    {
        // On a comma-decimal phone the device's "2.6" is still 2.6.
        Boot();
        var got = new List<string>();
        JALDELIX.ShowAdAndVideo(1, (ok, type, code, rate) => got.Add(ok + " " + code + " " + rate));
        var ads = GameObject.Find("JavaAdCallback");
        // "0_2.6" yields the CD code with rate 2.6, which rounds to 3.
        ads.SendMessage("OnCD", "0_2.6");
        ads.SendMessage("OnLimit", "1");
        Assert.Equal(new[] { "True 成功 0", "False CD 3", "False 上限 0" }, got);
    });

    [Fact]
    public void PaidChargesAddToPersistedTotalsAndTodayResetsOnANewDay()
    {
        Boot();
        // A static flag makes billing answer paid; finally resets it so that other tests still see
        // unpaid.
        PayAPI.PaidForTests = true;
        try
        {
            Assert.True(Charge(1));
            Assert.True(Charge(2));
            bool? month = null;
            JALDELIX.CheckMonthValidate(2, ok => month = ok);
            Assert.True(month);
        }
        finally { PayAPI.PaidForTests = false; }
        // 0.99 + 4.99 = 5.98, compared to three decimals.
        Assert.Equal(5.98f, JALDELIX.TotalPay, 3);
        Assert.Contains(log, l => l.StartsWith("LogAPI log 3 ") && l.Contains("\"ChargeMoney\":4.99") && l.Contains("\"ChargeHeroId\":\"1_5\""));
        // Reset keeps prefs, so both totals survive it.
        EngineHost.Reset();
        Assert.Equal(5.98f, JALDELIX.TotalPay, 3);
        Assert.Equal(5.98f, JALDELIX.TodayPay, 3);
        // Storing an earlier day under __PayDay makes today's total 0, while the overall total is
        // kept.
        PlayerPrefs.SetString("__PayDay", "2000-01-01");
        Assert.Equal(0f, JALDELIX.TodayPay);
        Assert.Equal(5.98f, JALDELIX.TotalPay, 3);
    }

    [Fact]
    public void UnpaidChargeStaysUnpaid()
    {
        Boot();
        Assert.False(Charge(1));
        Assert.Contains(log, l => l.Contains("\"msg\":\"unpaid\""));
        // a late "paid" answer for a charge already answered unpaid changes nothing
        GameObject.Find("JavaPayCallback").SendMessage("OnSuccess", gems);
        // 99 is not a configured charge point, so it answers false.
        Assert.False(Charge(99));
        Assert.Equal(0f, JALDELIX.TotalPay);
    }
}
