/// <summary>
/// 客户端内界面Id（在AdPage中配置）
/// </summary>
public enum PageID {
    商店 = 1
}
