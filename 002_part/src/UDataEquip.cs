/*
 * Holds one equipment table row as typed properties; InitValues passes each one to the base
 * AddValue as a string under its key constant, with id and name from the base members. Every
 * constant's value equals the property name, so, for example, attack_攻击力 stores the key "attack".
 */
using UnityEngine;

public class UDataEquip : UDataBase
{
    #region 常量定义
    public const string icon_装备Logo = "icon";
    public const string parts_parts = "parts";
    public const string quality_装备品质 = "quality";
    public const string level_装备等级 = "level";
    public const string describe_装备描述 = "describe";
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
    /// <summary>
    /// Not read in this class; the 4000–4999 block sits between UDataBuff's and UDataShop's ranges.
    /// </summary>
    public const int MIN_ID = 4000;
    public const int MAX_ID = 4999;
    #endregion
    #region 表格属性
    public string icon
    {
        get;
        set;
    }
    public int parts
    {
        get;
        set;
    }
    public int quality
    {
        get;
        set;
    }
    public int level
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
    /// attack, defence, dodge, critChance and their Inc values are floats, while hp and hpInc are
    /// ints.
    /// </summary>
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

    /// <summary>
    /// Float values go through float.ToString, which follows the current culture, so the decimal
    /// separator can differ between locales; for example, attack 12.5 may be stored as "12.5" or
    /// "12,5".
    /// </summary>
    public override void InitValues()
    {
        base.AddValue("id", this.id.ToString());
        base.AddValue("name", this.name);
        // icon and describe are strings and are passed as they are, so an unset value reaches
        // AddValue as null.
        base.AddValue(icon_装备Logo, this.icon);
        base.AddValue(parts_parts, this.parts.ToString());
        base.AddValue(quality_装备品质, this.quality.ToString());
        base.AddValue(level_装备等级, this.level.ToString());
        base.AddValue(describe_装备描述, this.describe);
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
