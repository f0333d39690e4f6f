/*
 * Holds one knife configuration row as typed properties; InitValues passes icon, UnlockType and
 * price as strings to the base AddValue, together with id and name from the base members.
 */
using UnityEngine;

public class UDataKnifeConfig : UDataBase
{
    #region 常量定义
    public const string icon_icon = "icon";
    public const string UnlockType_获取方式 = "UnlockType";
    public const string price_价格 = "price";
    /// <summary>
    /// Unlike the other tables shown here, this range starts at 6001 rather than at a round
    /// thousand.
    /// </summary>
    public const int MIN_ID = 6001;
    public const int MAX_ID = 6999;
    #endregion
    #region 表格属性
    public string icon
    {
        get;
        set;
    }
    public int UnlockType
    {
        get;
        set;
    }
    public int price
    {
        get;
        set;
    }
    #endregion

    public override void InitValues()
    {
        base.AddValue("id", this.id.ToString());
        base.AddValue("name", this.name);
        base.AddValue(icon_icon, this.icon);
        base.AddValue(UnlockType_获取方式, this.UnlockType.ToString());
        base.AddValue(price_价格, this.price.ToString());
    }
}
