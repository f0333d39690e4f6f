using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家的排行榜数据
/// </summary>
public class CommonRank : MonoBehaviour
{
    /// <summary>
    /// 单例对象
    /// </summary>
    static CommonRank _instance;

    public static CommonRank Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<CommonRank>();
            }
            if (_instance == null)
            {
                GameObject uiLink = GameObject.Find("SDKLinkUI");//必须要有一个SDKLinkUI对象
                if (uiLink == null)
                {
                    Debug.LogError("你的场景中必须要有一个SDKLinkUI对象");
                    _instance = new CommonRank();//打印报错
                }
                else
                {
                    _instance = uiLink.AddComponent<CommonRank>();//保底
                }

            }
            return _instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);//不允许销毁
        if (Application.isEditor)
            return;
#if UNITY_ANDROID
        mJavaClass = new AndroidJavaClass("com.games.gp.sdks.account.rank.RankAPI");
#endif
    }

    AndroidJavaClass mJavaClass;

    Action<float, float, string> mSetRanksCallback;
    Action<CommonRankData> mGetRanksCallback;

    /// <summary>
    /// 设置分数,值一比较大，数据还是添加
    /// </summary>
    /// <param name="rank_type">默认可以传0 或者 不传 或者 null</param>
    /// <param name="score">分数</param>
    /// <param name="blackExtRulesJson">黑名单,上层原样返回</param>
    /// <param name="callback">回调的数据，score,score_ext,以及整体的Json字符串</param>
    public void SetRanks(string rank_type, float score, string blackExtRulesJson, Action<float, float, string> callback)
    {
        SetRanks(rank_type, score, -1, blackExtRulesJson, callback);
    }
    /// <summary>
    /// 设置别的扩展数据
    /// </summary>
    /// <param name="rank_type">默认可以传0 或者 不传 或者 null</param>
    /// <param name="score">分数</param>
    /// <param name="score_ext">分数扩展数据,默认-1</param>
    /// <param name="blackExtRulesJson">黑名单,上层原样返回</param>
    /// <param name="callback">回调的数据，score,score_ext,以及整体的Json字符串</param>
    public void SetRanks(string rank_type, float score, float score_ext, string blackExtRulesJson, Action<float, float, string> callback)
    {
        mSetRanksCallback = callback;
        if (Application.isEditor)
        {
            if (ServerTest.Instance != null)
            {
                Dictionary<string, string> _params = new Dictionary<string, string>();
                _params["rank_type"] = rank_type;
                _params["black_ext_rules"] = blackExtRulesJson;
                _params["score"] = score + "";
                _params["score_ext"] = score_ext + "";
                StartCoroutine(ServerTest.Instance.getFromServer("ranks/setRanks", _params, OnSetRanksCallback));
            }
            else
            {
                OnSetRanksCallback("");
            }
            return;
        }
        else
        {
            if (mJavaClass == null)
            {
                OnSetRanksCallback("");
            }
            else
                mJavaClass.CallStatic("setRanksT", rank_type, score, score_ext, blackExtRulesJson, "OnSetRanksCallback");
        }
    }

    /// <summary>
    /// 设置分数
    /// </summary>
    /// <param name="data"></param>
    void OnSetRanksCallback(string data)
    {
        if (mSetRanksCallback == null)
            return;

        float score = -1;
        float score_ext = -1;
        if (string.IsNullOrEmpty(data))
        {
        }
        else
        {
            Dictionary<string, object> json = __Json.Deserialize(data) as Dictionary<string, object>;

            if (null != json && json.ContainsKey("data"))
            {
                Dictionary<string, object> data_json = json["data"] as Dictionary<string, object>;
                if (null != data_json)
                {
                    if (data_json.ContainsKey("score"))
                    {
                        score = data_json.ContainsKey("score") ? float.Parse(data_json["score"].ToString()) : -1;
                    }
                    if (data_json.ContainsKey("score_ext"))
                    {
                        score_ext = data_json.ContainsKey("score_ext") ? float.Parse(data_json["score_ext"].ToString()) : -1;
                    }
                }
            }
        }
        mSetRanksCallback(score, score_ext, data);
    }

    /// <summary>
    /// 获取排行榜数据
    /// </summary>
    /// <param name="rank_type"></param>
    /// <param name="limit"></param>
    /// <param name="blackExtRulesJson"></param>
    /// <param name="callback"></param>
    public void GetRanks(string rank_type, int limit, string blackExtRulesJson, Action<CommonRankData> callback)
    {
        mGetRanksCallback = callback;
        if (Application.isEditor)
        {
            if (Application.isEditor)
            {
                if (ServerTest.Instance != null)
                {
                    Dictionary<string, string> _params = new Dictionary<string, string>();
                    _params["rank_type"] = rank_type;
                    _params["black_ext_rules"] = blackExtRulesJson;
                    _params["limit"] = limit + "";
                    StartCoroutine(ServerTest.Instance.getFromServer("ranks/getRanks", _params, OnGetRanksCallback));
                }
                else
                {
                    OnGetRanksCallback("");
                }
                return;
            }
        }
        else
        {
            if (mJavaClass == null)
            {
                OnGetRanksCallback("");
            }
            else
                mJavaClass.CallStatic("getRanksT", rank_type, limit, blackExtRulesJson, "OnGetRanksCallback");
        }
    }

    /// <summary>
    /// Callback
    /// </summary>
    /// <param name="data"></param>
    void OnGetRanksCallback(string data)
    {
        if (mGetRanksCallback == null)
            return;
        mGetRanksCallback(ParseCommonRankData(data));
    }

    ///解析json
    CommonRankData ParseCommonRankData(string data)
    {
        CommonRankData rt = new CommonRankData();
        rt.data = data;
        try
        {
            if (string.IsNullOrEmpty(data))
            {
            }
            else
            {
                Dictionary<string, object> rank_data = __Json.Deserialize(data) as Dictionary<string, object>;

                if (null == rank_data) return rt;
                Dictionary<string, object> my_rank = rank_data.ContainsKey("myRank") ? rank_data["myRank"]as Dictionary<string, object> : null;  
                if (null != my_rank)
                {
                    rt.myRank = new CommonRankItem();
                    rt.myRank.Parse(my_rank);
                }

                List<object> rank_data_list = rank_data.ContainsKey("data") ? rank_data["data"] as List<object> : null; 
                if (null != rank_data_list)
                {
                    for (int i = 0; i < rank_data_list.Count; ++i)
                    {
                        Dictionary<string, object> my_dic = rank_data_list[i] as Dictionary<string, object>;
                        if (null == my_dic) continue;
                        CommonRankItem item = new CommonRankItem();
                        item.Parse(my_dic);
                        rt.ranks.Add(item);
                    }

                }

            }
        }
        catch (Exception e)
        {
            if (e.Message != null)
                Debug.LogError(e.Message);
        }
        return rt;
    }
}

/// <summary>
/// 单个玩家条目信息
/// </summary>
public class CommonRankItem
{
    public string uid;
    public string nickname;
    public int rankNum;
    public float score;
    public float scoreExt;

    public void Parse(Dictionary<string, object> json)
    {
        if (json == null)
            return;
        object _uid = json.ContainsKey("uid") ? json["uid"] : null;
        if (_uid == null) { uid = ""; }
        else { uid = _uid.ToString(); }

        object _nickname = json.ContainsKey("nickname") ? json["nickname"] : null;
        if (_nickname == null) { nickname = ""; }
        else { nickname = _nickname.ToString(); }

        object _rank = json.ContainsKey("rank") ? json["rank"] : null;
        if (_rank == null) { rankNum = -1; }
        else { int.TryParse(_rank.ToString(),out rankNum); }

        object _score = json.ContainsKey("score") ? json["score"] : null;
        if (_score == null) { score = -1; }
        else { float.TryParse( _score.ToString(),out score); }

        object _score_ext = json.ContainsKey("score_ext") ? json["score_ext"] : null;
        if (_score_ext == null) { scoreExt = -1; }
        else { float.TryParse(_score_ext.ToString(), out scoreExt); }
    }

    public override string ToString()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("用户ID => " + uid); sb.AppendLine();
        sb.Append("昵称 => " + nickname); sb.AppendLine();
        sb.Append("名次 => " + rankNum); sb.AppendLine();
        sb.Append("分数 => " + score); sb.AppendLine();
        sb.Append("其他 => " + scoreExt); sb.AppendLine();
        return sb.ToString();
    }
}

/// <summary>
/// 排行榜数据
/// </summary>
public class CommonRankData
{
	public CommonRankItem myRank;           // 自身玩家的排行数据
    public List<CommonRankItem> ranks = new List<CommonRankItem>();     // 排行数据
    public string data;     // 原始数据
}
