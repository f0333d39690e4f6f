public enum PromotionPos {
    /// <summary>
    /// 占位符，请勿使用
    /// </summary>
    NONE=0,
    /// <summary>
    /// 角色已锁住的提示界面
    /// </summary>
    选人界面=1,
    /// <summary>
    /// 下一次推广位图片
    /// </summary>
    关卡选择顶部=2,
    /// <summary>
    /// 下一次推广位按钮
    /// </summary>
    关卡选择按钮=3,
    /// <summary>
    /// 失败界面，注意接入代码与显示条件
    /// </summary>
    复活界面=4,
    /// <summary>
    /// 未收集完的角色进度界面
    /// </summary>
    结算界面=5
}
