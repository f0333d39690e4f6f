/*
 * Fills one leaderboard row from a user and rank, orders it among its siblings and loads the
 * avatar asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameUtils;

public class FBUser :MonoBehaviour {
    public Text name;
    public Text rank;
    public Text level;
    public Image avatar;

    public void Init(ThirdUser user, int rank) {
        name.text = user.name;
        this.rank.text = rank.ToString();
        level.text = LanguageManager.GetString("第") + user.score + LanguageManager.GetString("关");
        // Rank is 1-based, so rank 1 becomes the first child.
        transform.SetSiblingIndex(rank-1);
        AsyncImageDownload.Instance.SetAsyncImage(user.avatar, avatar);
    }
}
