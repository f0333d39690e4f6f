// The host's part: the panels that the scripts load from UIPrefabs/ (UIManager.ShowPanel, TipTool,
// GameManager.BindingPayLoading), built in code from the game's own components with just the objects,
// fields and button bindings that the scripts look up. Art is a blank placeholder.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's UI panels in code and registers each builder with the engine host under
/// UIManager.UI_PANEL_PATH joined to the panel's name. Each builder makes a root object with
/// Build.UI and adds the game's script for that panel. It then adds child labels, images and
/// buttons under the child names that the script looks up. Each button is bound to a handler on
/// that script, and the children the script needs are stored in its fields. The shop and rank
/// panels also carry an inactive row template for their lists, NoHpUI and PayLoading get no script,
/// and tipText is a bare Text carrying a TipTool.
/// </summary>
static class UIPrefabs
{
    public static void RegisterAll()
    {
        // Each key here is the name callers ask for; Register prefixes it with
        // UIManager.UI_PANEL_PATH, so a panel requested under any other name finds no builder
        // among these.
        Register("FailUI", FailPanel);
        Register("PushUI", PushPanel);
        Register("ConfirmUITemp", ConfirmPanel);
        Register("ShopPanel", Shop);
        Register("RankUI", Rank);
        Register("ExitUI", ExitPanel);
        Register("CommentUI", CommentPanel);
        Register("NoHpUI", NoHpPanel);
        Register("PayLoading", PayLoading);
        Register("tipText", Tip);
    }

    /// <summary>
    /// The builder is passed along uncalled; when it runs is left to EngineHost.
    /// </summary>
    static void Register(string name, System.Func<GameObject> build) =>
        EngineHost.RegisterPrefab(UIManager.UI_PANEL_PATH + name, build);

    static GameObject FailPanel()
    {
        var go = Build.UI("FailUI", null);
        var fail = go.AddComponent<FailUI>();
        var t = go.transform;
        Build.Lang(t, "Title", "游戏失败");
        fail.tipObj = Build.Lang(t, "Tip", "钻石不足").gameObject;
        // The tip starts hidden; FailUI holds it in tipObj and can turn it on.
        fail.tipObj.SetActive(false);
        Build.Btn(t, "ReviveBtn", "复活", fail.OnClickRevive);
        fail.reviveText = Build.Label(t, "ReviveCost");
        // The retry and buy-energy buttons are kept as GameObjects in FailUI's fields, unlike the
        // revive and close buttons, which are only bound to handlers.
        fail.RetryBtn = Build.Btn(t, "RetryBtn", "重新开始", fail.OnClickRetry).gameObject;
        fail.BuyEnergyBtn = Build.Btn(t, "BuyEnergyBtn", "补满体力", fail.OnClickAddEnergy).gameObject;
        Build.Btn(t, "CloseBtn", "关闭", fail.OnClickClose);
        return go;
    }

    static GameObject PushPanel()
    {
        var go = Build.UI("PushUI", null);
        var push = go.AddComponent<PushUI>();
        var t = go.transform;
        Build.Lang(t, "Title", "新飞刀");
        push.knifeImg = Build.Img(t, "KnifeImg");
        // The knife count is read when the panel is built, so knifeSprites follows the count at
        // that moment.
        push.knifeSprites = Scenes.Sprites(DataManagerKnife.getCount());
        push.priceText = Build.Label(t, "Price");
        Build.Btn(t, "BuyBtn", "购买", push.OnClickBuy);
        Build.Btn(t, "NoBtn", "不了", push.OnClickNO);
        return go;
    }

    static GameObject ConfirmPanel()
    {
        var go = Build.UI("ConfirmUITemp", null);
        var confirm = go.AddComponent<ConfirmUITemp>();
        var t = go.transform;
        Build.Lang(t, "Text", "钻石不足");
        Build.Btn(t, "ShopBtn", "商店", confirm.OnCLickShop);
        Build.Btn(t, "FreeDiamBtn", "免费钻石", confirm.OnClickFreeDiam);
        Build.Btn(t, "CloseBtn", "关闭", confirm.OnClose);
        return go;
    }

    /// <summary>ShopPanel copies the inactive ShopItem row (Name, Price, BuyBtn) into Content per entry.</summary>
    static GameObject Shop()
    {
        var go = Build.UI("ShopPanel", null);
        var shop = go.AddComponent<ShopPanel>();
        var t = go.transform;
        Build.Lang(t, "Title", "商店");
        shop.content = Build.UI("Content", t).transform;
        // The template row is a sibling of Content, not a child, so it is not among the rows
        // placed in Content.
        var row = Build.UI("ShopItem", t);
        row.SetActive(false);
        Build.Label(row.transform, "Name");
        Build.Label(row.transform, "Price");
        // BuyBtn on the template is bound to no handler here.
        Build.Btn(row.transform, "BuyBtn", "购买", null);
        shop.itemTemplate = row;
        Build.Btn(t, "CloseBtn", "关闭", shop.OnClickClose);
        return go;
    }

    /// <summary>RankUI copies the inactive FBUser row into Content per user.</summary>
    static GameObject Rank()
    {
        var go = Build.UI("RankUI", null);
        var rank = go.AddComponent<RankUI>();
        var t = go.transform;
        Build.Lang(t, "Title", "排行榜");
        rank.content = Build.UI("Content", t).transform;
        // As in the shop, the template sits on the panel root beside Content; its FBUser fields
        // point at the row's own labels and image, so rowTemplate carries those references.
        var row = Build.UI("FBUser", t);
        row.SetActive(false);
        var user = row.AddComponent<FBUser>();
        user.rank = Build.Label(row.transform, "Rank");
        user.avatar = Build.Img(row.transform, "Avatar");
        user.name = Build.Label(row.transform, "Name");
        user.level = Build.Label(row.transform, "Level");
        rank.rowTemplate = user;
        Build.Btn(t, "CloseBtn", "关闭", rank.OnClickClose);
        return go;
    }

    static GameObject ExitPanel()
    {
        var go = Build.UI("ExitUI", null);
        var exit = go.AddComponent<ExitUI>();
        var t = go.transform;
        Build.Lang(t, "Text", "确定退出游戏吗");
        Build.Btn(t, "ExitBtn", "退出", exit.OnClickExit);
        Build.Btn(t, "ContinueBtn", "继续游戏", exit.OnClickContinue);
        return go;
    }

    static GameObject CommentPanel()
    {
        var go = Build.UI("CommentUI", null);
        var comment = go.AddComponent<CommentUI>();
        var t = go.transform;
        Build.Lang(t, "Text", "喜欢这个游戏吗");
        Build.Btn(t, "CommentBtn", "去评论", comment.OnClickComment);
        Build.Btn(t, "AdviceBtn", "提建议", comment.OnClickAdvice);
        Build.Btn(t, "CloseBtn", "关闭", comment.OnClickClose);
        return go;
    }

    static GameObject NoHpPanel()
    {
        var go = Build.UI("NoHpUI", null);
        Build.Lang(go.transform, "Text", "体力不足");
        Build.Btn(go.transform, "CloseBtn", "关闭", () =>
        {
            // The name given here must match "NoHpUI" as registered above.
            UIManager.Instance.HidePanel("NoHpUI");
            // EnterGame hid the knife chooser; show it again so the player can go home, buy or wait.
            if (ChooseKnifePanel.Instance != null)
                ChooseKnifePanel.Instance.gameObject.SetActive(true);
        });
        return go;
    }

    static GameObject PayLoading()
    {
        // PayLoading has neither script nor buttons, so nothing inside it closes it; it has to be
        // hidden from code.
        var go = Build.UI("PayLoading", null);
        Build.Lang(go.transform, "Text", "支付中");
        return go;
    }

    internal static GameObject Tip()
    {
        var text = Build.Add<Text>("tipText", null);
        // The Text itself is the root object and TipTool sits on the same object; startPos places
        // the tip 200 units up on y.
        text.gameObject.AddComponent<TipTool>().startPos = new Vector3(0, 200, 0);
        return text.gameObject;
    }
}
