/*
 * Holds one buff table row as typed properties. InitValues passes every property to the base
 * AddValue as a string under its key constant, and each constant's value is the matching property
 * name. id and name come from the base members and are stored under literal keys.
 */
using UnityEngine;

public class UDataBuff : UDataBase
{
    #region 常量定义
    public const string memo_memo = "memo";
    public const string ani_ani = "ani";
    public const string status_status = "status";
    public const string triggerRate_触发概率 = "triggerRate";
    public const string attackAdd_攻击加成 = "attackAdd";
    public const string defenceAdd_防御加成 = "defenceAdd";
    public const string speedAdd_速度加成 = "speedAdd";
    public const string dodgeAdd_闪避加成 = "dodgeAdd";
    public const string critRate_必杀概率 = "critRate";
    public const string isRemove_isRemove = "isRemove";
    public const string cdTime_CD时间 = "cdTime";
    /// <summary>
    /// These bounds are not read in this class; the 3000–3999 block lies between UDataSkill's
    /// 2000–2999 and UDataEquip's 4000–4999.
    /// </summary>
    public const int MIN_ID = 3000;
    public const int MAX_ID = 3999;
    #endregion
    #region 表格属性
    public int memo
    {
        get;
        set;
    }
    public int ani
    {
        get;
        set;
    }
    public int status
    {
        get;
        set;
    }
    public int triggerRate
    {
        get;
        set;
    }
    public int attackAdd
    {
        get;
        set;
    }
    public int defenceAdd
    {
        get;
        set;
    }
    public int speedAdd
    {
        get;
        set;
    }
    public int dodgeAdd
    {
        get;
        set;
    }
    public int critRate
    {
        get;
        set;
    }
    public bool isRemove
    {
        get;
        set;
    }
    public int cdTime
    {
        get;
        set;
    }
    #endregion

    /// <summary>
    /// Each call adds every key again, in the same order the properties are declared.
    /// </summary>
    public override void InitValues()
    {
        base.AddValue("id", this.id.ToString());
        base.AddValue("name", this.name);
        base.AddValue(memo_memo, this.memo.ToString());
        base.AddValue(ani_ani, this.ani.ToString());
        base.AddValue(status_status, this.status.ToString());
        base.AddValue(triggerRate_触发概率, this.triggerRate.ToString());
        base.AddValue(attackAdd_攻击加成, this.attackAdd.ToString());
        base.AddValue(defenceAdd_防御加成, this.defenceAdd.ToString());
        base.AddValue(speedAdd_速度加成, this.speedAdd.ToString());
        base.AddValue(dodgeAdd_闪避加成, this.dodgeAdd.ToString());
        base.AddValue(critRate_必杀概率, this.critRate.ToString());
        // bool.ToString writes True or False, not 1 or 0.
        base.AddValue(isRemove_isRemove, this.isRemove.ToString());
        base.AddValue(cdTime_CD时间, this.cdTime.ToString());
    }
}
