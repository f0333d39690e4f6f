/*
 * Holds one shop row as typed properties; InitValues passes tag, costType and price as strings to
 * the base AddValue, and stores goodsId as raw text before rebuilding the int array from that
 * text.
 */
using UnityEngine;

public class UDataShop : UDataBase
{
    #region 常量定义
    public const string tag_商店Tag = "tag";
    public const string costType_消费类型 = "costType";
    public const string price_价格 = "price";
    public const string goodsId_goodsId = "goodsId";
    public const int MIN_ID = 5000;
    public const int MAX_ID = 5999;
    #endregion
    #region 表格属性
    public int tag
    {
        get;
        set;
    }
    public int costType
    {
        get;
        set;
    }
    public int price
    {
        get;
        set;
    }
    /// <summary>
    /// Holds the raw goodsId text, stored under the literal key "_s_goodsId".
    /// </summary>
    private string _s_goodsId
    {
        get;
        set;
    }
    public int[] goodsId
    {
        get;
        set;
    }
    #endregion

    public override void InitValues()
    {
        base.AddValue("id", this.id.ToString());
        base.AddValue("name", this.name);
        base.AddValue(tag_商店Tag, this.tag.ToString());
        base.AddValue(costType_消费类型, this.costType.ToString());
        base.AddValue(price_价格, this.price.ToString());
        base.AddValue("_s_goodsId", this._s_goodsId);
        // Only the raw text goes to AddValue; the parsed array is kept in goodsId.
        this.goodsId = base.ParseToIntArray(this._s_goodsId);
    }
}
