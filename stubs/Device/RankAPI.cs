// Stand-in for the rank server behind the device's com.games.gp.sdks.account.rank.RankAPI (common ranks and
// two-player PVP ranks). It keeps in memory the scores sent to it, per board and user, ranks them (highest
// first) and answers the SDK's rank components on the GameObject "SDKLinkUI" in the JSON their parsers read.
using System;
using System.Collections.Generic;
using System.Linq;
using com.games.gp.sdks.account;
using com.unity3d.player;

namespace com.games.gp.sdks.account.rank
{
    static class RankServer
    {
        internal class Entry { internal string nickname; internal double score, ext = -1; }

        static readonly Dictionary<string, Dictionary<string, Entry>> boards = new Dictionary<string, Dictionary<string, Entry>>();

        internal static Dictionary<string, Entry> Board(string name)
        {
            name = string.IsNullOrEmpty(name) ? "0" : name;
            if (!boards.ContainsKey(name)) boards[name] = new Dictionary<string, Entry>();
            return boards[name];
        }

        // The local user's score; a best-only board keeps the higher one.
        internal static Entry Put(string board, double score, double ext, bool bestOnly)
        {
            var b = Board(board);
            Entry e;
            if (!b.TryGetValue(GPSDK.getUid(), out e)) b[GPSDK.getUid()] = e = new Entry { score = double.MinValue };
            if (!bestOnly || score >= e.score) { e.score = score; e.ext = ext; }
            e.nickname = GPSDK.getNickName();
            return e;
        }

        internal static List<string> Ranked(string board) =>
            Board(board).OrderByDescending(p => p.Value.score).ThenByDescending(p => p.Value.ext).Select(p => p.Key).ToList();

        internal static Dictionary<string, object> Row(string board, string uid)
        {
            Entry e;
            if (uid == null || !Board(board).TryGetValue(uid, out e)) return null;
            return new Dictionary<string, object> { ["uid"] = uid, ["nickname"] = e.nickname,
                ["rank"] = Ranked(board).IndexOf(uid) + 1, ["score"] = e.score, ["score_ext"] = e.ext };
        }

        // {"myRank": the local user's row, "data": rows of ranks from..to}
        internal static string Ranks(string board, int from, int to)
        {
            var rows = Ranked(board).Skip(Math.Max(from, 1) - 1).Take(Math.Max(to - Math.Max(from, 1) + 1, 0)).Select(u => Row(board, u)).ToList();
            return __Json.Serialize(new Dictionary<string, object> { ["myRank"] = Row(board, GPSDK.getUid()), ["data"] = rows });
        }

        internal static string Ok(object data) => __Json.Serialize(new Dictionary<string, object> { ["status"] = data == null ? 0 : 1, ["data"] = data });

        internal static void Answer(string method, string json) => UnityPlayer.UnitySendMessage("SDKLinkUI", method, json);
    }

    public static class RankAPI
    {
        static object archive;

        public static void setRanksT(string rank_type, float score, float score_ext, string blackExtRulesJson, string method)
        {
            var e = RankServer.Put(rank_type, score, score_ext, true);
            RankServer.Answer(method, RankServer.Ok(new Dictionary<string, object> { ["score"] = e.score, ["score_ext"] = e.ext }));
        }

        public static void getRanksT(string rank_type, int limit, string blackExtRulesJson, string method) =>
            RankServer.Answer(method, RankServer.Ranks(rank_type, 1, limit));

        static string Pvp(string rank_type) => "pvp_" + (string.IsNullOrEmpty(rank_type) ? "0" : rank_type);

        public static void setPvpArchiveT(string jsonData, string method)
        {
            archive = __Json.Deserialize(jsonData);
            var json = archive as Dictionary<string, object>;
            if (json != null && json.ContainsKey("score")) RankServer.Put(Pvp(null), Convert.ToDouble(json["score"]), -1, false);
            RankServer.Answer(method, RankServer.Ok(archive));
        }

        public static void getPvpArchiveT(string method) => RankServer.Answer(method, RankServer.Ok(archive));

        public static void getPvpRankT(string rank_type, int startRank, int endRank, string method) =>
            RankServer.Answer(method, RankServer.Ranks(Pvp(rank_type), startRank, endRank > 0 ? endRank : int.MaxValue));

        public static void addPvpScoreT(string rank_type, float scoreChange, string method)
        {
            RankServer.Entry e;
            double old = RankServer.Board(Pvp(rank_type)).TryGetValue(GPSDK.getUid(), out e) ? e.score : 0;
            RankServer.Put(Pvp(rank_type), old + scoreChange, -1, false);
            RankServer.Answer(method, RankServer.Ok(RankServer.Row(Pvp(rank_type), GPSDK.getUid())));
        }

        public static void getPvpRivalT(string rank_type, string fuid, string method) =>
            RankServer.Answer(method, RankServer.Ok(RankServer.Row(Pvp(rank_type), fuid)));

        // The 20 users whose scores lie nearest the given one, in rank order.
        public static void getPvpUserListT(string rank_type, float score, string method)
        {
            var board = RankServer.Board(Pvp(rank_type));
            var near = board.OrderBy(p => Math.Abs(p.Value.score - score)).Take(20).Select(p => p.Key).ToList();
            var rows = RankServer.Ranked(Pvp(rank_type)).Where(near.Contains).Select(u => RankServer.Row(Pvp(rank_type), u)).ToList();
            RankServer.Answer(method, RankServer.Ok(rows));
        }
    }
}
