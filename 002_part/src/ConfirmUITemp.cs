/*
 * Dialog for when diamonds run short. It offers the shop or a rewarded video worth
 * GameManager.Instance.videoReward diamonds, and it closes itself through UIManager after the shop
 * choice or a successful video.
 */
using UnityEngine;

public class ConfirmUITemp : MonoBehaviour {

    public const string c_name = "ConfirmUITemp";

    public void OnCLickShop()
    {
        UIManager.Instance.ShowPanel("ShopPanel", 0);
        OnClose();
    }

    public void OnClickFreeDiam()
    {
        JALDELIX.ShowAdAndVideo((int)ADpos.钻石不足提示框, (ok, type, code, rate) =>
        {
            if (code == AdPlayResultCode.成功)
            {
                var count = GameManager.Instance.videoReward;
                DataManager.AddDiamCount(count);
                TipTool.ShowTip(LanguageManager.GetString("获得") + count + LanguageManager.GetString("钻石s"));
                OnClose();
            }
            else if (code == AdPlayResultCode.上限)
            {
            //上限（3），当日播放达到上限
                TipTool.ShowTip(LanguageManager.GetString("今日播放数达到上限"));
            }
            else
            {
                // On any failure result the dialog stays open, so the player can try again or
                // choose the shop.
                TipTool.ShowTip(LanguageManager.GetString("广告播放失败"));             
            }
          
        });
    }

    public void OnClose()
    {
        UIManager.Instance.HidePanel(c_name, true);
    }
}
