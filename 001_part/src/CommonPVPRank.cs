using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 双人pvp排行榜
/// </summary>
public class CommonPVPRank : MonoBehaviour
{

    /// <summary>
    /// 单例对象
    /// </summary>
    static CommonPVPRank _instance;

    public static CommonPVPRank Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<CommonPVPRank>();
            }
            if (_instance == null)
            {
                GameObject uiLink = GameObject.Find("SDKLinkUI");//必须要有一个SDKLinkUI对象
                if (uiLink == null)
                {
                    Debug.LogError("你的场景中必须要有一个SDKLinkUI对象");
                    _instance = new CommonPVPRank();//打印报错
                }
                else
                {
                    _instance = uiLink.AddComponent<CommonPVPRank>();//保底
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

    Action<string> mSetPvpArchiveCallback;
    Action<string> mGetPvpArchiveCallback;
    Action<string> mGetPvpRankCallback;
    Action<string> mAddPvpScoreCallback;
    Action<string> mGetPvpRivalCallback;
    Action<string> mGetPvpUserListCallback;

    /// <summary>
    /// 设置分数和扩展属性
    /// </summary>
    /// <param name="jsonData"></param>
    /// <param name="callback"></param>
    public void SetPvpArchive(string jsonData, Action<string> callback)
    {
        mSetPvpArchiveCallback = callback;
        if (Application.isEditor)
        {
            if (ServerTest.Instance != null)
            {
                Dictionary<string, string> _params = new Dictionary<string, string>();
                _params["data"] = jsonData;
                StartCoroutine(ServerTest.Instance.getFromServer("commonpvp/setArchive", _params, OnSetPvpArchiveCallback));
            }
            else
            {
                OnSetPvpArchiveCallback("");
            }
        }
        else if (mJavaClass == null)
        {
            OnSetPvpArchiveCallback("");
        }
        else
            mJavaClass.CallStatic("setPvpArchiveT", jsonData, "OnSetPvpArchiveCallback");
    }

    /// <summary>
    /// 设置分数Callback
    /// </summary>
    /// <param name="data"></param>
    void OnSetPvpArchiveCallback(string data)
    {
        if (mSetPvpArchiveCallback != null)
            mSetPvpArchiveCallback(data);
    }

    /// <summary>
    /// 获取存档
    /// </summary>
    /// <param name="callback"></param>
    public void GetPvpArchive(Action<string> callback)
    {
        mGetPvpArchiveCallback = callback;
        if (Application.isEditor)
        {
            if (ServerTest.Instance != null)
            {
                StartCoroutine(ServerTest.Instance.getFromServer("commonpvp/getArchive", null, OnGetPvpArchiveCallback));
            }
            else
            {
                OnGetPvpArchiveCallback("");
            }
        }
        else if (mJavaClass == null)
        {
            OnGetPvpArchiveCallback("");
        }
        else
            mJavaClass.CallStatic("getPvpArchiveT", "OnGetPvpArchiveCallback");
    }

    /// <summary>
    /// Callback
    /// </summary>
    /// <param name="data"></param>
    void OnGetPvpArchiveCallback(string data)
    {
        if (mGetPvpArchiveCallback != null)
            mGetPvpArchiveCallback(data);
    }

    /// <summary>
    /// 获取排行
    /// </summary>
    /// <param name="rank_type">排行类别 默认 可以传0 或者 不传 或者 null</param>
    /// <param name="startRank">起始排行 默认1</param>
    /// <param name="endRank">终止排行 不传，负数，0，都是所有排名的排行数据</param>
    /// <param name="callback"></param>
    public void GetPvpRank(string rank_type, int startRank, int endRank, Action<string> callback)
    {
        mGetPvpRankCallback = callback;
        if (Application.isEditor)
        {
            if (ServerTest.Instance != null)
            {
                Dictionary<string, string> _params = new Dictionary<string, string>();
                _params["startR"] = startRank + "";
                _params["endR"] = endRank + "";
                _params["rank_type"] = rank_type;
                StartCoroutine(ServerTest.Instance.getFromServer("commonpvp/getPvpRank", _params, OnGetPvpRankCallback));
            }
            else
            {
                OnGetPvpRankCallback("");
            }
        }
        else if (mJavaClass == null)
        {
            OnGetPvpRankCallback("");
        }
        else
            mJavaClass.CallStatic("getPvpRankT", rank_type, startRank, endRank, "OnGetPvpRankCallback");
    }

    /// <summary>
    /// Callback
    /// </summary>
    /// <param name="data"></param>
    void OnGetPvpRankCallback(string data)
    {
        if (mGetPvpRankCallback != null)
            mGetPvpRankCallback(data);
    }

    /// <summary>
    /// 直接增减分数
    /// </summary>
    /// <param name="scoreChange">可以为负数</param>
    /// <param name="callback"></param>
    public void AddPvpScore(string rank_type, float scoreChange, Action<string> callback)
    {
        mAddPvpScoreCallback = callback;
        if (Application.isEditor)
        {
            if (ServerTest.Instance != null)
            {
                Dictionary<string, string> _params = new Dictionary<string, string>();
                _params["score"] = scoreChange + "";
                _params["rank_type"] = rank_type;
                StartCoroutine(ServerTest.Instance.getFromServer("commonpvp/addPvpScore", _params, OnAddPvpScoreCallback));
            }
            else
            {
                OnAddPvpScoreCallback("");
            }
        }
        else if (mJavaClass == null)
        {
            OnAddPvpScoreCallback("");
        }
        else
            mJavaClass.CallStatic("addPvpScoreT", rank_type, scoreChange, "OnAddPvpScoreCallback");
    }

    /// <summary>
    /// Callback
    /// </summary>
    /// <param name="data"></param>
    void OnAddPvpScoreCallback(string data)
    {
        if (mAddPvpScoreCallback != null)
            mAddPvpScoreCallback(data);
    }

    /// <summary>
    /// 获取一次互动的另一个对象，会影响其它API里的myRank数据
    /// </summary>
    /// <param name="rank_type"></param>
    /// <param name="fuid"></param>
    /// <param name="callback"></param>
    public void GetPvpRival(string rank_type, string fuid, Action<string> callback)
    {
        mGetPvpRivalCallback = callback;
        if (Application.isEditor)
        {
            if (ServerTest.Instance != null)
            {
                Dictionary<string, string> _params = new Dictionary<string, string>();
                _params["fuid"] = fuid;
                _params["rank_type"] = rank_type;
                StartCoroutine(ServerTest.Instance.getFromServer("commonpvp/getPvpRival", _params, OnGetPvpRivalCallback));
            }
            else
            {
                OnGetPvpRivalCallback("");
            }
        }
        else if (mJavaClass == null)
        {
            OnGetPvpRivalCallback("");
        }
        else
            mJavaClass.CallStatic("getPvpRivalT", rank_type, fuid, "OnGetPvpRivalCallback");
    }

    /// <summary>
    /// Callback
    /// </summary>
    /// <param name="data"></param>
    void OnGetPvpRivalCallback(string data)
    {
        if (mGetPvpRivalCallback != null)
            mGetPvpRivalCallback(data);
    }

    /// <summary>
    /// 获取某个积分前后的对象数据，暂定总获取20条
    /// </summary>
    /// <param name="rank_type"></param>
    /// <param name="score"></param>
    /// <param name="callback"></param>
    public void GetPvpUserList(string rank_type, float score, Action<string> callback)
    {
        mGetPvpUserListCallback = callback;
        if (Application.isEditor)
        {
            if (ServerTest.Instance != null)
            {
                Dictionary<string, string> _params = new Dictionary<string, string>();
                _params["score"] = score.ToString();
                _params["rank_type"] = rank_type;
                StartCoroutine(ServerTest.Instance.getFromServer("commonpvp/getPvpUserList", _params, OnGetPvpUserListCallback));
            }
            else
            {
                OnGetPvpUserListCallback("");
            }
        }
        else if (mJavaClass == null)
        {
            OnGetPvpUserListCallback("");
        }
        else
            mJavaClass.CallStatic("getPvpUserListT", rank_type, score, "OnGetPvpUserListCallback");
    }

    /// <summary>
    /// Callback
    /// </summary>
    /// <param name="data"></param>
    void OnGetPvpUserListCallback(string data)
    {
        if (mGetPvpUserListCallback != null)
            mGetPvpUserListCallback(data);
    }
}
