/// <summary>
/// 计费原因: dealByBuy and dealByLevel are the same purchases as KNIFE and UPGRADE under other names.
/// </summary>
public enum UDealPayReason {
    KNIFE = 0,
    UPGRADE = 1,
    QUICK_UPGRADE = 2,
    dealByBuy = KNIFE,
    dealByLevel = UPGRADE
}
