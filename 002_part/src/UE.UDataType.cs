//key需要按类型自动计算建立 实际和rdf文件编号是一致的
public enum UDataType {
    /// <summary>
    /// Zero is the default of any unset UDataType field, so it marks an undefined type.
    /// </summary>
    未定义          = 0,
    UDataItem       = 1,
    UDataRole       = 2,
    UDataSkill      = 3,
    UDataBuff       = 4,
    UDataEquip      = 5,
    UDataShop       = 6,
    UDatapayConfig  = 7,
    UDataKnifeConfig= 8
}
