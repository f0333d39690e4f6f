/// <summary>
/// 客户端自定义ItemId，与服务端关联
/// </summary>
public enum CustomItemId {
    钻石 = 1,
    体力 = 4,
    补满体力 = 5004
}
