/// <summary>
/// 解锁方法
/// </summary>
public enum UnlockType {
    /// <summary>
    /// 分享
    /// </summary>
    分享 = 0,
    /// <summary>
    /// 评论
    /// </summary>
    评论 = 1,
    /// <summary>
    /// 购买
    /// </summary>
    购买 = 2
}
