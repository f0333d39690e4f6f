/*
 * Checks the game's data layer by calling it directly rather than through screens. Most tests
 * start from NewPlayer, which resets the engine onto a new temporary save file through
 * Fresh.Engine, installs DataSuport as the pay toolkit's data support, adds a GameManager and
 * steps once. The other tests only reset the engine. Billing registers charge points as the Init
 * scene does, and Pay turns dealPay's callback into a nullable bool, so null means no answer came
 * back before dealPay returned.
 */
using System.Linq;
using com.games.gp.sdks.pay;
using UnityEngine;
using Xunit;

// Saves, tables, the pay flow and the language files, through the game's DataManager* and LanguageManager.
public class DataTests
{
    // A new player with the toolkit joined as the game's start joins it; GameManager must exist for energy.
    static GameManager NewPlayer(bool useHP = false)
    {
        Fresh.Engine();
        USDKUtils.UPay.dataSupport = new DataSuport();
        GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
        gm.useHP = useHP;
        EngineHost.Step();
        return gm;
    }

    /// <summary>
    /// Each id becomes a charge point priced 1 and named item plus the id (5000 gives item5000),
    /// and the SDK is started with no callback.
    /// </summary>
    static void Billing(params int[] chargeIds) =>
        Fresh.Sdk(null, chargeIds.Select(id => new PayItem { chargeId = id, gpName = "item" + id, gpPrice = 1 }).ToList());

    static bool? Pay(UDataBase data, UDealPayReason reason, int pageId = -1)
    {
        bool? result = null;
        // result is set only if dealPay answers before it returns; an answer that arrives later is
        // lost to the caller.
        DataManager.dealPay(data, reason, ok => result = ok, pageId, 1);
        return result;
    }

    [Fact]
    public void DiamondPackGrantsOnlyWhenCharged()
    {
        NewPlayer();
        Billing(5000);
        UDataShop pack = DataManagerShop.getDataByID(5000);
        // Without the test payment flag the charge fails, so no diamonds are granted.
        Assert.False(Pay(pack, UDealPayReason.KNIFE, (int)PageID.商店));
        Assert.Equal(0, DataManager.GetDiamCount());

        // The flag is cleared in finally so that a failing assertion does not leave later tests
        // paying.
        PayAPI.PaidForTests = true;
        try
        {
            Assert.True(Pay(pack, UDealPayReason.KNIFE, (int)PageID.商店));
        }
        finally { PayAPI.PaidForTests = false; }
        // Pack 5000 adds 100 diamonds, and this is checked only after the flag is back off.
        Assert.Equal(100, DataManager.GetDiamCount());
    }

    [Fact]
    public void LanguageFilesHoldTheSameKeys()
    {
        EngineHost.Reset();
        LanguageManager.SetLanguage(SystemLanguage.English);
        Assert.Equal("Diamonds", LanguageManager.GetString("钻石"));
        var en = LanguageManager.GetAll().Keys.ToList();

        LanguageManager.SetLanguage(SystemLanguage.ChineseSimplified);
        Assert.Equal("钻石", LanguageManager.GetString("钻石"));
        // Sorting both key lists makes the check ignore file order, and any key found in one
        // language file but not the other fails it.
        Assert.Equal(en.OrderBy(k => k), LanguageManager.GetAll().Keys.OrderBy(k => k));
        foreach (UDataShop entry in DataManagerShop.ShopList)
            Assert.True(LanguageManager.HasString(entry.name));
    }

    [Fact]
    public void LevelProgressSurvivesARestart()
    {
        NewPlayer();
        Assert.Equal(1, DataManager.GetGameLevel());
        DataManager.SetCurrentLevel(7);
        DataManager.SetMaxLevel();

        // Reset reloads from the same save file, so level 7 must come back from what was saved.
        EngineHost.Reset();
        Assert.Equal(7, DataManager.GetGameLevel());
        Assert.Equal(2, DataManager.GetMaxLevel());
    }

    [Fact]
    public void TooFewDiamondsBuysNothing()
    {
        NewPlayer(useHP: true);
        DataManager.AddDiamCount(99);
        UDataKnifeConfig knife = DataManagerKnife.getDataByID(6004);
        Assert.False(Pay(knife, UDealPayReason.dealByBuy));
        Assert.False(DataManager.isGet(knife));

        DataManager.EnergyCount = 0;
        // 99 − 80 leaves 19 diamonds, and the refused purchase of pack 5004 must leave both energy
        // and diamonds as they were.
        DataManager.AddDiamCount(-80);
        Assert.False(Pay(DataManagerShop.getDataByID(5004), UDealPayReason.dealByBuy));
        Assert.Equal(0, DataManager.EnergyCount);
        Assert.Equal(19, DataManager.GetDiamCount());
    }

    [Fact]
    public void EnergyStaysWithinZeroAndMax()
    {
        GameManager gm = NewPlayer(useHP: true);
        // Energy is clamped when set: max + 5 reads back as max, and −3 reads back as 0.
        DataManager.EnergyCount = gm.maxEnergy + 5;
        Assert.Equal(gm.maxEnergy, DataManager.EnergyCount);
        Assert.False(gm.energyNotFull);
        DataManager.EnergyCount = -3;
        Assert.Equal(0, DataManager.EnergyCount);
        Assert.True(gm.energyNotFull);
    }

    [Fact]
    public void LevelFileCoversLevelsOneToFiftyAndTheWrap()
    {
        EngineHost.Reset();
        LevelDataManager.Instance.GetLevels();
        // GetLevels is called twice, so the count also shows that a repeated load does not append
        // the rows again.
        var levels = LevelDataManager.Instance.GetLevels();
        Assert.Equal(51, levels.Count);
        for (int i = 0; i < levels.Count; i++)
        {
            // Row index equals ID, so the 51 rows run from 0 to 50 in order.
            Assert.Equal(i, levels[i].ID);
            Assert.True(levels[i].readyBall > 0 && levels[i].maxAngle > 20 && levels[i].zone > 0);
            Assert.InRange(levels[i].clockWise, 0, 2);
        }
        Assert.True(levels[50].speed > levels[1].speed && levels[50].readyBall > levels[1].readyBall);
    }

    [Fact]
    public void TablesLoadEveryRowWithPrivateColumnsAndType()
    {
        EngineHost.Reset();
        Assert.Equal(6001, DataManagerKnife.getIDStart());
        Assert.True(DataManagerKnife.getCount() >= 8);
        Assert.All(DataManagerKnife.getDataByCondition(k => k.UnlockType == 2), k => Assert.True(k.price > 0));
        Assert.Equal(new[] { 4, 20 }, DataManagerShop.getDataByID(5004).goodsId);
        Assert.Equal(UDataType.UDataShop, UDataUtils.GetDataTypeById(5004));
        Assert.Equal("钻石", new DataSuport().GetItemName(1));
    }
}
