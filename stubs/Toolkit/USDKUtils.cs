// Stands in for the toolkit's SDK helpers (USDKUtils): UCommon's page ids and UPay, which prices a
// purchase from the game's tables and settles it. A purchase priced in diamonds (item 1) is paid
// and granted through the game's UDataSupport; one priced in money goes through JALDELIX.DoCharge
// (charge id = the row's id) and is granted only when the charge succeeds.
using System;
using GameUtils;

public enum UPayResultCode
{
    SUCCESS = 0,
    buyOk = SUCCESS,
    FAIL = 1
}

public class UPayResult
{
    public UPayResultCode code;
    public string message;
}

namespace USDKUtils
{
    public static class UCommon
    {
        // The page id sent with a charge when the caller names none.
        public static int TopChargePageId = 0;
    }

    // What one purchase costs and what it grants.
    public class UPayConfigItem
    {
        public int chargeId;
        // Table costType: 0 money (price in US dollars), 1 diamonds.
        public int costType;
        public int price;
        // Pairs of item id and count, granted per unit bought.
        public int[] goods;
    }

    public static class UPay
    {
        public const int COST_MONEY = 0;
        public const int COST_DIAMOND = 1;
        public const int DIAMOND_ITEM = 1;

        // Set by the game at start: new DataSuport().
        public static UDataSupport dataSupport;

        // A bought row costs its price (and costType, diamonds when it has none) per unit and grants
        // its goodsId pairs, or itself when it has none; an upgrade to level n costs the shown
        // (n - 1) * 10 diamonds.
        public static UPayConfigItem GetPayConfigItem(int id, int countOrLevel, UDealPayReason reason)
        {
            if (reason != UDealPayReason.KNIFE)
                return new UPayConfigItem { chargeId = id, costType = COST_DIAMOND, price = (countOrLevel - 1) * 10, goods = new int[0] };
            UDataBase row = UDataManager.GetValueById(id);
            string costType = row.GetValue("costType");
            int[] goods = row.ParseToIntArray(row.GetValue("_s_goodsId"));
            return new UPayConfigItem
            {
                chargeId = id,
                costType = costType == null ? COST_DIAMOND : int.Parse(costType),
                price = int.Parse(row.GetValue("price")) * countOrLevel,
                goods = goods.Length > 0 ? goods : new[] { id, 1 }
            };
        }

        public static void Buy(UPayConfigItem item, int itemId, int count, int pageId, bool showConfirm, Action<UPayResult, int, int> callback)
        {
            Pay(item, itemId, count, pageId, true, showConfirm, () =>
            {
                for (int i = 0; i + 1 < item.goods.Length; i += 2)
                    dataSupport.AddItemCount(item.goods[i], item.goods[i + 1] * count);
            }, callback);
        }

        public static void Upgrade(UPayConfigItem item, int itemId, int level, int pageId, Action<UPayResult, int, int> callback)
        {
            Pay(item, itemId, level, pageId, false, false, () => dataSupport.UpgradeItemLevel(itemId, level), callback);
        }

        public static void QuickUpgrade(UPayConfigItem item, int itemId, int level, int pageId, Action<UPayResult, int, int> callback, bool showConfirm)
        {
            Pay(item, itemId, level, pageId, false, showConfirm, () => dataSupport.UpgradeItemLevel(itemId, level), callback);
        }

        static void Pay(UPayConfigItem item, int itemId, int countOrLevel, int pageId, bool isBuyItem, bool showConfirm, Action grant, Action<UPayResult, int, int> callback)
        {
            if (showConfirm)
            {
                dataSupport.ShowCurrencyConfirmDialog(itemId, countOrLevel, item.chargeId, item.price, dataSupport.GetItemName(itemId), ok =>
                {
                    if (ok)
                        Pay(item, itemId, countOrLevel, pageId, isBuyItem, false, grant, callback);
                    else
                        Finish(callback, false, "cancelled", itemId, countOrLevel);
                });
                return;
            }
            if (item.costType == COST_DIAMOND)
            {
                bool paid = dataSupport.UseItemCount(DIAMOND_ITEM, item.price);
                if (paid)
                    grant();
                Finish(callback, paid, paid ? "paid in diamonds" : "not enough diamonds", itemId, countOrLevel);
                return;
            }
            JALDELIX.DoCharge(item.chargeId, isBuyItem, itemId, pageId, ok =>
            {
                if (ok)
                    grant();
                Finish(callback, ok, ok ? "charged" : "charge failed", itemId, countOrLevel);
            });
        }

        static void Finish(Action<UPayResult, int, int> callback, bool ok, string message, int itemId, int countOrLevel)
        {
            if (callback != null)
                callback(new UPayResult { code = ok ? UPayResultCode.SUCCESS : UPayResultCode.FAIL, message = message }, itemId, countOrLevel);
        }
    }
}
