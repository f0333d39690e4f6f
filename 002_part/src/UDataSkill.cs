/*
 * Holds one skill table row as typed properties; InitValues passes each one to the base AddValue
 * as a string under its key constant, with id and name from the base members. Each constant's
 * value equals the property name, so the buff-related values are stored under buffId, buffTarget,
 * bufferRound and buffRatio.
 */
using UnityEngine;

public class UDataSkill : UDataBase
{
    #region 常量定义
    public const string namePic_技能名称图 = "namePic";
    public const string describe_技能描述 = "describe";
    public const string icon_技能Logo = "icon";
    public const string cd_技能CD = "cd";
    public const string triggerRatio_triggerRatio = "triggerRatio";
    public const string hurtRate_hurtRate = "hurtRate";
    public const string addHp_添加血量 = "addHp";
    public const string buffId_BuffID = "buffId";
    public const string buffTarget_buffTarget = "buffTarget";
    public const string bufferRound_bufferRound = "bufferRound";
    public const string buffRatio_buffRatio = "buffRatio";
    public const int MIN_ID = 2000;
    /// <summary>
    /// The 2000–2999 block lies between UDataRole's range and UDataBuff's 3000.
    /// </summary>
    public const int MAX_ID = 2999;
    #endregion
    #region 表格属性
    public string namePic
    {
        get;
        set;
    }
    public string describe
    {
        get;
        set;
    }
    /// <summary>
    /// Unlike the icon of the other tables, which is a string, this icon is a float, so it is
    /// stored through float.ToString.
    /// </summary>
    public float icon
    {
        get;
        set;
    }
    public int cd
    {
        get;
        set;
    }
    public int triggerRatio
    {
        get;
        set;
    }
    public int hurtRate
    {
        get;
        set;
    }
    public int addHp
    {
        get;
        set;
    }
    public int buffId
    {
        get;
        set;
    }
    public int buffTarget
    {
        get;
        set;
    }
    public int bufferRound
    {
        get;
        set;
    }
    public int buffRatio
    {
        get;
        set;
    }
    #endregion

    public override void InitValues()
    {
        base.AddValue("id", this.id.ToString());
        base.AddValue("name", this.name);
        base.AddValue(namePic_技能名称图, this.namePic);
        base.AddValue(describe_技能描述, this.describe);
        base.AddValue(icon_技能Logo, this.icon.ToString());
        base.AddValue(cd_技能CD, this.cd.ToString());
        base.AddValue(triggerRatio_triggerRatio, this.triggerRatio.ToString());
        base.AddValue(hurtRate_hurtRate, this.hurtRate.ToString());
        base.AddValue(addHp_添加血量, this.addHp.ToString());
        // buffId is stored only as an int here; this class does not look up the buff row it names.
        base.AddValue(buffId_BuffID, this.buffId.ToString());
        base.AddValue(buffTarget_buffTarget, this.buffTarget.ToString());
        base.AddValue(bufferRound_bufferRound, this.bufferRound.ToString());
        base.AddValue(buffRatio_buffRatio, this.buffRatio.ToString());
    }
}
