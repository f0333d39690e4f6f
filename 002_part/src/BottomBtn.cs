/*
 * Button handlers for the bottom bar: rating, sharing and a leaderboard flow. The leaderboard runs
 * as nested callbacks. Facebook login comes first, then score submission, then fetching the
 * friends' ranking. Each step starts inside the previous step's callback, and the rank panel is
 * filled and shown only at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameUtils;

public class BottomBtn : MonoBehaviour {

    public Text tesText;

    public static BottomBtn Instance { get; private set; }

    private void Awake()
    {
        // The most recently awakened instance replaces any earlier one.
        Instance = this;
    }

    // 点赞
    public void OnClickLikeBtn()
    {
        JALDELIX.jumpToGP();
    }

    // 分享
    public void OnClickFaceBook()
    {
        UPlayerUtils.Save("NewRecord", 0);
        JALDELIX.ShareFacebook((b) =>
        {
            if (b)
            {
                TipTool.ShowTip(LanguageManager.GetString("分享成功"));
            }
            else
            {
                TipTool.ShowTip(LanguageManager.GetString("分享失败"));
            }
        }, string.Empty);
    }

    // 排行榜
    public void OnClickRankBtn()
    {
        // Without a network the login would fail, so the flow stops with a tip before any call is
        // made.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            TipTool.ShowTip(LanguageManager.GetString("请检查网络连接"));
            return;
        }

        UPlayerUtils.Save("NewRecord", 0);
        ThirdUser curUser = null;
        JALDELIX.LoginToFacebook((user) =>
        {
            curUser = user;
            if (curUser == null)
            {
                // A null user ends the flow here, and no panel is opened.
                Debug.Log("未获取到fb用户数据");return;
            }

            // The panel is opened so that RankUI.Instance exists, then hidden until the ranking
            // data arrives.
            UIManager.Instance.ShowPanel("RankUI",0);
            if (RankUI.Instance)
            {
                RankUI.Instance.gameObject.SetActive(false);
            }

            // The submitted score is the highest level reached, and the ranking is fetched whether
            // or not the upload succeeded.
            JALDELIX.SubmitScoreToFacebook(DataManager.GetMaxLevel(), (b) =>
            {
                Debug.Log("上传的 maxLevel: " + DataManager.GetMaxLevel());
                TipTool.ShowTip(b ? LanguageManager.GetString("上传分数成功") : LanguageManager.GetString("上传分数失败"));
                JALDELIX.GetFacebookScoreRank((list) =>
                {
                    Debug.Log("开始打印排行榜数据————————————————————————————————————————————————————————");
                    Debug.Log("list count: "+list.Count);
                    for (int i = 0; i < list.Count; i++)
                    {
                        Debug.Log("***下面是第"+(i+1)+"个好友的数据***");
                        Debug.Log(list[i].ToString());
                    }
                    Debug.Log("排行榜数据打印结束————————————————————————————————————————————————————————");
                    // Init gets the list before activation, so the panel appears already filled.
                    RankUI.Instance.Init(list, curUser);
                    RankUI.Instance.gameObject.SetActive(true); 
                });
            });
        });
    }
}
