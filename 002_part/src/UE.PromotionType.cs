/// <summary>
/// 推广数据类型
/// </summary>
public enum PromotionType {
	/// <summary>
	/// 普通约定
	/// </summary>
	ICON=0,
	/// <summary>
	/// BANNER广告
	/// </summary>
	BANNER=1
}
