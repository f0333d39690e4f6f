/*
 * Holds one role table row as typed properties; InitValues passes each one to the base AddValue as
 * a string under its key constant. skillBox is the exception: only its raw text is stored, and the
 * int array is rebuilt from that text in the same call.
 */
using UnityEngine;

public class UDataRole : UDataBase
{
    #region 常量定义
    public const string icon_角色Logo = "icon";
    public const string roleModel_模型名称 = "roleModel";
    public const string speed_移动速度 = "speed";
    public const string skillBox_角色技能 = "skillBox";
    public const string describe_角色描述 = "describe";
    public const string attack_攻击力 = "attack";
    public const string attackInc_攻击力成长值 = "attackInc";
    public const string hp_血量 = "hp";
    public const string hpInc_血量成长值 = "hpInc";
    public const string defence_防御力 = "defence";
    public const string defenceInc_防御力成长值 = "defenceInc";
    public const string dodge_闪避能力 = "dodge";
    public const string dodgeInc_闪避能力成长值 = "dodgeInc";
    public const string critChance_致命一击 = "critChance";
    public const string critChanceInc_致命一击成长值 = "critChanceInc";
    public const int MIN_ID = 1000;
    /// <summary>
    /// The 1000–1999 block sits between UDataItem's upper bound of 999 and UDataSkill's 2000.
    /// </summary>
    public const int MAX_ID = 1999;
    #endregion
    #region 表格属性
    public string icon
    {
        get;
        set;
    }
    public string roleModel
    {
        get;
        set;
    }
    public float speed
    {
        get;
        set;
    }
    /// <summary>
    /// Holds skillBox as raw text. It has no key constant; InitValues stores it under the literal
    /// key "_s_skillBox".
    /// </summary>
    private string _s_skillBox
    {
        get;
        set;
    }
    /// <summary>
    /// Filled only by InitValues through ParseToIntArray; it is never passed to AddValue.
    /// </summary>
    public int[] skillBox
    {
        get;
        set;
    }
    public string describe
    {
        get;
        set;
    }
    public float attack
    {
        get;
        set;
    }
    public float attackInc
    {
        get;
        set;
    }
    public int hp
    {
        get;
        set;
    }
    public int hpInc
    {
        get;
        set;
    }
    public float defence
    {
        get;
        set;
    }
    public float defenceInc
    {
        get;
        set;
    }
    public float dodge
    {
        get;
        set;
    }
    public float dodgeInc
    {
        get;
        set;
    }
    public float critChance
    {
        get;
        set;
    }
    public float critChanceInc
    {
        get;
        set;
    }
    #endregion

    public override void InitValues()
    {
        base.AddValue("id", this.id.ToString());
        base.AddValue("name", this.name);
        base.AddValue(icon_角色Logo, this.icon);
        base.AddValue(roleModel_模型名称, this.roleModel);
        // speed and the other float stats are written with float.ToString, whose decimal separator
        // follows the current culture.
        base.AddValue(speed_移动速度, this.speed.ToString());
        base.AddValue("_s_skillBox", this._s_skillBox);
        // The array is rebuilt from the raw text on every InitValues call, so any earlier contents
        // of skillBox are replaced.
        this.skillBox = base.ParseToIntArray(this._s_skillBox);
        base.AddValue(describe_角色描述, this.describe);
        base.AddValue(attack_攻击力, this.attack.ToString());
        base.AddValue(attackInc_攻击力成长值, this.attackInc.ToString());
        base.AddValue(hp_血量, this.hp.ToString());
        base.AddValue(hpInc_血量成长值, this.hpInc.ToString());
        base.AddValue(defence_防御力, this.defence.ToString());
        base.AddValue(defenceInc_防御力成长值, this.defenceInc.ToString());
        base.AddValue(dodge_闪避能力, this.dodge.ToString());
        base.AddValue(dodgeInc_闪避能力成长值, this.dodgeInc.ToString());
        base.AddValue(critChance_致命一击, this.critChance.ToString());
        base.AddValue(critChanceInc_致命一击成长值, this.critChanceInc.ToString());
    }
}
