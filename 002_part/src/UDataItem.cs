/*
 * Holds one item table row as typed properties; InitValues passes each one to the base AddValue as
 * a string under its key constant, with id and name from the base members. Each constant's value
 * matches the property name.
 */
using UnityEngine;

public class UDataItem : UDataBase
{
    #region 常量定义
    public const string describe_物品描述 = "describe";
    public const string icon_物品Logo = "icon";
    public const string canBeUsed_是否可使用 = "canBeUsed";
    public const string sellPrice_物品价格 = "sellPrice";
    public const string pileAmount_pileAmount = "pileAmount";
    public const string value_物品数量 = "value";
    public const string shopId_商店ID = "shopId";
    /// <summary>
    /// This is the only table shown here whose lower ID bound is negative; the range runs up to
    /// 999, just below UDataRole's 1000.
    /// </summary>
    public const int MIN_ID = -100;
    public const int MAX_ID = 999;
    #endregion
    #region 表格属性
    public string describe
    {
        get;
        set;
    }
    public string icon
    {
        get;
        set;
    }
    public bool canBeUsed
    {
        get;
        set;
    }
    public float sellPrice
    {
        get;
        set;
    }
    public int pileAmount
    {
        get;
        set;
    }
    public int value
    {
        get;
        set;
    }
    public int shopId
    {
        get;
        set;
    }
    #endregion

    public override void InitValues()
    {
        base.AddValue("id", this.id.ToString());
        base.AddValue("name", this.name);
        base.AddValue(describe_物品描述, this.describe);
        base.AddValue(icon_物品Logo, this.icon);
        // Stored as True or False.
        base.AddValue(canBeUsed_是否可使用, this.canBeUsed.ToString());
        // sellPrice is a float, so its text follows the current culture's decimal separator.
        base.AddValue(sellPrice_物品价格, this.sellPrice.ToString());
        base.AddValue(pileAmount_pileAmount, this.pileAmount.ToString());
        base.AddValue(value_物品数量, this.value.ToString());
        base.AddValue(shopId_商店ID, this.shopId.ToString());
    }
}
