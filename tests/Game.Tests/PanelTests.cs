/*
 * Drives four game panels through a fresh game each time. Player.Run clicks and drags named
 * objects as a user would, and the tests then read the resulting texts, counts and saved prefs.
 * The shop test follows a purchase from the click to the tip text and the diamond balance. The
 * rank test feeds users to RankUI.Init and checks the row order. The carousel test checks which
 * EnhanceItem sits at the centre after a click and after a drag, and the push test checks the
 * offered price when only one knife is unowned. Every test starts with Fresh.Game, so state from
 * one test does not carry into the next.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The shop, the friends' rank, the knife offer and the knife carousel, opened and clicked as the Player does.
public class PanelTests
{
    /// <summary>
    /// Reads the Text of a named child of the given transform. Find returns null for a wrong name,
    /// so a bad name fails as a null reference and not as a failed assertion.
    /// </summary>
    static string TextOf(Transform t, string child) => t.Find(child).GetComponent<Text>().text;
    /// <summary>
    /// Looks up the tip object by name on every call, so it shows the latest message after a click.
    /// </summary>
    static string Tip() => Player.Find("tipText").GetComponent<Text>().text;

    [Fact]
    public void ShopListsEntriesAndBuysThroughThePayFlow()
    {
        Fresh.Game();
        // Sets count id 1 to 100, which GetDiamCount reads back below as the diamond balance.
        DataManager.setCount(1, 100);
        Player.Run("click ShopBtn");
        Transform content = ShopPanel.Instance.content;
        // There is one child per shop data entry, so every configured entry is listed.
        Assert.Equal(DataManagerShop.getCount(), content.childCount);
        // Children are named ShopItem followed by the entry id.
        Transform energy = content.Find("ShopItem5004");
        Assert.Equal(LanguageManager.GetString("补满体力"), TextOf(energy, "Name"));
        // The price text is the amount, a space, then the localized currency word.
        Assert.Equal("20 " + LanguageManager.GetString("钻石"), TextOf(energy, "Price"));

        // A money entry: billing answers unpaid, so nothing is spent or granted.
        Player.Run("click Buy5000");
        Assert.Equal(LanguageManager.GetString("购买失败"), Tip());
        Assert.Equal(100, DataManager.GetDiamCount());
        Assert.Equal(0, DataManager.getCount(4));

        // The diamond entry costs 20: 100 − 20 leaves 80, and count id 4 goes from 0 to 20.
        Player.Run("click Buy5004");
        Assert.Equal(LanguageManager.GetString("购买成功"), Tip());
        Assert.Equal(80, DataManager.GetDiamCount());
        Assert.Equal(20, DataManager.getCount(4));

        Player.Run("click CloseBtn");
        // Uses == instead of Assert.Null so that Unity's destroyed-object equality applies once
        // the panel is closed.
        Assert.True(ShopPanel.Instance == null);
    }

    [Fact]
    public void RankRowsFollowTheScoreWithTheirTexts()
    {
        Fresh.Game();
        // The panel must be shown before Init, because Init is reached through its Instance.
        UIManager.Instance.ShowPanel(RankUI.c_name);
        var users = new List<ThirdUser>
        {
            new ThirdUser { name = "ann", score = 3, avatar = "http://avatars.invalid/ann.png" },
            new ThirdUser { name = "bob", score = 12 },
            new ThirdUser { name = "cid", score = 7 },
        };
        // A second Init, as a second look at the rank, replaces the rows.
        RankUI.Instance.Init(users, users[0]);
        // If the second Init appended rows instead of replacing them, content would hold six
        // children and the order checks would fail.
        RankUI.Instance.Init(users, users[0]);
        // Steps three frames before reading rows, so Unity's deferred destruction of the old rows
        // has taken place.
        EngineHost.Step(3);
        List<FBUser> rows = RankUI.Instance.content.Cast<Transform>().Select(t => t.GetComponent<FBUser>()).ToList();
        // Rows follow descending score: bob 12, cid 7, ann 3.
        Assert.Equal(new[] { "bob", "cid", "ann" }, rows.Select(r => r.name.text));
        Assert.Equal(new[] { "1", "2", "3" }, rows.Select(r => r.rank.text));
        // The level text is a localized prefix, the score, then a localized suffix; for bob the
        // score is 12.
        Assert.Equal(LanguageManager.GetString("第") + 12 + LanguageManager.GetString("关"), rows[0].level.text);
        // ann's avatar uses the reserved .invalid domain, so no image loads and the sprite stays
        // null.
        Assert.Null(rows[2].avatar.sprite);

        Player.Run("click CloseBtn");
        Assert.True(RankUI.Instance == null);
    }

    [Fact]
    public void CarouselClickCentresAndSelectsTheKnife_DragEndSnaps()
    {
        Fresh.Game();
        EngineHost.LoadScene("NewMain");
        EngineHost.Step(3);
        EnhanceScrollView view = EnhanceScrollView.GetInstance;
        List<EnhanceItem> items = view.listEnhanceItems;
        // An item is centred when curHorizontalValue plus its CenterOffSet, wrapped into [0,1) by
        // Mathf.Repeat, lies within 0.001 of 0.5. For example, a value of 0.75 with an offset of
        // 0.75 gives 1.5, which wraps to 0.5. Single requires exactly one such item.
        EnhanceItem Centred() =>
            items.Single(i => Mathf.Abs(Mathf.Repeat(view.curHorizontalValue + i.CenterOffSet, 1) - 0.5f) < 1e-3f);

        Player.Run("click Knife3");
        Assert.Same(items[3], Centred());
        // A centred item's x is the position curve at 0.5 times cellWidth times the item count,
        // checked to two decimals.
        Assert.Equal(view.positionCurve.Evaluate(0.5f) * view.cellWidth * items.Count, items[3].transform.localPosition.x, 2);
        // A click saves the centred index under startCenterIndex.
        Assert.Equal(3, UPlayerUtils.GetInt("startCenterIndex", 0));
        // Knife3 is not owned: the panel offers it at its price.
        Assert.True(ChooseKnifePanel.Instance.unlockBtn.activeSelf);
        // The price shows the plain ToString of the knife's price, with no currency word.
        Assert.Equal(DataManagerKnife.Knifes[3].price.ToString(), ChooseKnifePanel.Instance.priceText.text);

        Player.Run("drag Knife3 130");
        EnhanceItem snapped = Centred();
        // A drag of 130 is long enough that, on release, the view snaps to a different item.
        Assert.NotSame(items[3], snapped);
        // After a drag, the saved index is the snapped item's CurveOffSetIndex.
        Assert.Equal(snapped.CurveOffSetIndex, UPlayerUtils.GetInt("startCenterIndex", 0));
    }

    [Fact]
    public void PushUIOffersOnlyAKnifeNotOwned()
    {
        Fresh.Game();
        // 6007 is the one knife that stays unowned below.
        UDataKnifeConfig axe = DataManagerKnife.getDataByID(6007);
        foreach (UDataKnifeConfig knife in DataManagerKnife.Knifes)
            DataManager.setCount(knife.id, knife == axe ? 0 : 1);
        // Five openings in a row must each show the axe, the only knife that can be offered.
        for (int i = 0; i < 5; i++)
        {
            UIManager.Instance.ShowPanel(PushUI.c_name);
            EngineHost.Step();
            // The price text is wrapped in parentheses: the price, a space, then the localized
            // currency word.
            Assert.Equal("(" + axe.price + " " + LanguageManager.GetString("钻石") + ")", TextOf(Player.Find("PushUI").transform, "Price"));
            UIManager.Instance.HidePanel(PushUI.c_name);
            // Steps a frame after hiding, so the next ShowPanel opens a new panel.
            EngineHost.Step();
        }
        // With every diamond knife owned nothing is offered, though share and comment knives are not owned.
        foreach (UDataKnifeConfig knife in DataManagerKnife.Knifes)
            DataManager.setCount(knife.id, knife.UnlockType == 2 ? 1 : 0);
        // isAllBuy is true here, so it considers only knives whose UnlockType is 2.
        Assert.True(DataManagerKnife.isAllBuy());
    }
}
